// Stand-in for the game's ranking server: countries' point totals kept in memory, on 127.0.0.1.
// GET /ranking answers "Country;points" a line, best first; POST /points (form: player, country, points) adds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace RankingServer;

public static class Program
{
    public static void Main(string[] args)
    {
        var totals = new Dictionary<string, int>();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{(args.Length > 0 ? args[0] : "5080")}/");
        listener.Start();
        Console.WriteLine("Ranking server on " + listener.Prefixes.First());
        while (true)
        {
            var ctx = listener.GetContext();
            var (status, body) = Handle(ctx.Request, totals);
            Console.WriteLine($"{ctx.Request.HttpMethod} {ctx.Request.Url.AbsolutePath} -> {status}");
            var bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static (int, string) Handle(HttpListenerRequest request, Dictionary<string, int> totals)
    {
        string path = request.Url.AbsolutePath.TrimEnd('/');
        if (request.HttpMethod == "GET" && path == "/ranking")
            return (200, string.Concat(totals.OrderByDescending(p => p.Value).Select(p => p.Key + ";" + p.Value + "\n")));
        if (request.HttpMethod != "POST" || path != "/points")
            return (404, "Not found");

        var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
        foreach (var field in new[] { "player", "country", "points" })
            if (string.IsNullOrEmpty(form[field])) return (400, "Missing field: " + field);
        if (!int.TryParse(form["points"], out int points)) return (400, "Points must be a number");

        totals[form["country"]] = totals.GetValueOrDefault(form["country"]) + points;
        return (200, "OK");
    }
}
