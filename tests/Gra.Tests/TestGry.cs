using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a fresh install: no saved values, the game's statics at their defaults.
public abstract class TestGry
{
    protected TestGry()
    {
        PlayerPrefs.DeleteAll();
        GameKontroler.Level = 0;
        GameKontroler.Szybkosc = 1;
        GameKontroler.ZakresRuchu = 4;
        GameKontroler.LiczbaPrzeciwnikow = 11;
        GameKontroler.WyczyscWynik();
        RankingKontroler.UstawDodanePunkty(string.Empty, 0);
        Debug.isDebugBuild = true;
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Random.InitState(7);
    }

    protected static void Scena(string nazwa) => Program.Uruchom(nazwa);

    protected static void K(params string[] komendy)
    {
        foreach (var k in komendy) Program.Komenda(k);
    }

    protected static GameObject O(string nazwa) => GameObject.Find(nazwa);
    protected static string Tekst(string nazwa) => O(nazwa)?.GetComponent<Text>().text;
    protected static string Popup(string nazwa) => O(nazwa + "(Clone)")?.transform.FindChild("Text").GetComponent<Text>().text;
    protected static int Gwiazdki => GameKontroler.PodajWaluteprmium();

    /// An opponent of that kind where the Generator puts one, in lane z.
    protected static Przeciwnik Wypusc(string rodzaj, float z)
    {
        var prefab = Generator.PodajAktualnyLevel().tablicaPrzeciwnikow.Select(l => l.Przeciwnik).First(p => p.name == rodzaj);
        var g = Object.Instantiate(prefab.gameObject);
        var pos = O("PunktRespawnu").transform.position;
        g.transform.position = new Vector3(pos.x, pos.y, z);
        var p = g.GetComponent<Przeciwnik>();
        p.prototyp = false;
        return p;
    }

    /// Plays the run to the shooting phase, taking every opponent off the field so that none is hit.
    protected static void DoStrzalu()
    {
        K("click Panel Start");
        for (int i = 0; i < 3000 && O("Panel Bramki") == null; i++)
        {
            foreach (var p in Object.FindObjectsOfType<Przeciwnik>()) Object.Destroy(p.gameObject);
            Engine.Frame();
        }
    }

    /// A loopback port that nothing listens on.
    protected static int WolnyPort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    protected static void Porazka()
    {
        K("click Panel Start");
        Wypusc("AtakujeDoPrzodu", O("Gracz").transform.position.z);
        K("wait 2");
    }
}
