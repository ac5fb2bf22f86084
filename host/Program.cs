// The start: plays the Unity player's part. It opens the first scene, runs the frames and takes a person's input
// as typed commands, one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using Spine.Unity;

public static class Program
{
    public static void Main(string[] args)
    {
        Uruchom(args.Length > 0 ? args[0] : "Tytul");
        string linia;
        while (!Engine.QuitRequested && (linia = Console.ReadLine()) != null && Komenda(linia)) { }
        PlayerPrefs.Save();
    }

    public static void Uruchom(string scena)
    {
        Sceny.Zarejestruj();
        Engine.QuitRequested = false;
        Engine.Load(scena);
    }

    /// Runs one command; false when the host should end.
    public static bool Komenda(string linia)
    {
        try { return Wykonaj(linia); }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("Bad command: " + linia);
            return true;
        }
    }

    static bool Wykonaj(string linia)
    {
        var s = linia.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (s.Length == 0) return true;
        string nazwa = linia.Trim().Substring(s[0].Length).Trim();
        switch (s[0])
        {
            case "click": Klik(nazwa); break;
            case "tap": Palec(Liczba(s[1]), Liczba(s[2]), Liczba(s[1]), Liczba(s[2])); break;
            case "swipe": Palec(Liczba(s[1]), Liczba(s[2]), Liczba(s[3]), Liczba(s[4])); break;
            case "key":
                Input.Set(Enum.Parse<KeyCode>(s[1], true), false, false, Vector3.zero);
                Engine.Frame();
                break;
            case "slider":
                var suwak = Znajdz(string.Join(" ", s.Skip(1).SkipLast(1)))?.GetComponent<Slider>();
                if (suwak != null) suwak.value = Liczba(s.Last());
                Engine.Frame();
                break;
            case "dropdown":
                var lista = Znajdz(string.Join(" ", s.Skip(1).SkipLast(1)))?.GetComponent<Dropdown>();
                if (lista != null) lista.value = int.Parse(s.Last());
                Engine.Frame();
                break;
            case "wait":
                for (int i = Mathf.RoundToInt(Liczba(s[1]) / Engine.Step); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
                break;
            case "ad": Advertisement.NextResult = Enum.Parse<ShowResult>(s[1], true); break;
            case "screen": Ekran(); break;
            case "quit": return false;
            default: Console.WriteLine("Unknown command: " + s[0]); break;
        }
        return !Engine.QuitRequested;
    }

    static float Liczba(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Znajdz(string nazwa)
    {
        var g = GameObject.Find(nazwa);
        if (g == null) Console.WriteLine("No active object: " + nazwa);
        return g;
    }

    // Delivered within the next frame, after Start, as Unity's EventSystem does.
    static void Klik(string nazwa)
    {
        var g = Znajdz(nazwa);
        Engine.Frame(() =>
        {
            foreach (var h in g?.GetComponents<IPointerClickHandler>() ?? new IPointerClickHandler[0])
            {
                try { h.OnPointerClick(new PointerEventData(null)); }
                catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
            }
        });
    }

    // Finger down in one frame, up in the next.
    static void Palec(float x1, float y1, float x2, float y2)
    {
        Input.Set(KeyCode.None, true, false, new Vector3(x1, y1, 0));
        Engine.Frame();
        Input.Set(KeyCode.None, false, true, new Vector3(x2, y2, 0));
        Engine.Frame();
    }

    /// The loaded scene, then each active object with a visible or audible part: name, position and state.
    static void Ekran()
    {
        Console.WriteLine("Scene " + Engine.SceneName);
        foreach (var g in Engine.ActiveObjects())
        {
            var stan = g.GetComponents<Component>().Select(Opis).Where(o => o != null).ToList();
            if (stan.Count == 0) continue;
            var t = g.transform;
            if (t.rotation.eulerAngles.magnitude > 0.01f) stan.Add("rot=" + t.rotation.eulerAngles);
            if (t.localScale.x != 1 || t.localScale.y != 1) stan.Add("scale=" + t.localScale);
            Console.WriteLine($"  {g.name} {t.position} {string.Join(" ", stan)}");
        }
    }

    static string Opis(Component c) => c switch
    {
        Text t => $"text=\"{t.text}\"" + Alfa(t.color),
        Image i => $"image={i.sprite?.name}" + (i.fillAmount < 1 ? $" fill={i.fillAmount:F2}" : "") + Alfa(i.color),
        Button b => "button" + (b.interactable ? "" : "(off)") + (b.colors.normalColor != Color.white ? " color=" + Hex(b.colors.normalColor) : ""),
        Scrollbar s => "scrollbar=" + s.value,
        Slider s => "slider=" + s.value,
        Dropdown d => "dropdown=" + d.value,
        AudioSource a => "audio=" + (a.isPlaying ? "playing" : "stopped"),
        SkeletonAnimation s => $"spine={s.state.Current} skin={s.skeleton.Skin}" + (s.skeleton.FlipX ? " flipX" : "") +
            " kit=" + string.Join(",", s.skeleton.slots.Where(l => l.color != Color.white).Select(l => l.data.name + Hex(l.color))),
        BoxCollider _ => "box",
        SpriteRenderer r => "sprite" + Alfa(r.color),
        _ => null,
    };

    static string Alfa(Color c) => c.a < 1 ? $" alpha={c.a:F2}" : "";

    static string Hex(Color c) => $"#{(int)(c.r * 255):X2}{(int)(c.g * 255):X2}{(int)(c.b * 255):X2}";
}
