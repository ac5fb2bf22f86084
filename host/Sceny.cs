// The scenes, as Unity's scene files would hold them: objects, names, components, values and button wiring that
// the scripts look up, with blank placeholder art (a Sprite is a name). Prefabs are made once and kept out of scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using Assets;

public static class Sceny
{
    const float PROMIEN = 10f; // radius of the field

    static List<Kraj> kraje;
    static GameObject infoPopup, goalPopup, starPopup, pointsPopup, loadingBar, wpisRankingu;
    static List<Level> poziomy;
    static Przeciwnik gwiazdka;

    public static void Zarejestruj()
    {
        if (kraje != null) return;
        kraje = new List<Kraj>();
        Engine.AddScene("Tytul", Tytul);
        Engine.AddScene("Prototyp.0.2", Mecz);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Sklep", Sklep);
        Engine.AddScene("Ranking", Ranking);
        Engine.AddScene("WyborKraju", WyborKraju);
        Engine.AddScene("TestingRigidbody", TestingRigidbody);
    }

    static void Tytul()
    {
        var tytul = new GameObject("TytulKontroler").AddComponent<TytulKontroler>();
        var c = Canvas();
        Tekst("Napis", c, "Tap to start");
        Przycisk("Start", c, tytul.MainMenu);
    }

    static void MainMenu()
    {
        var gk = Kontroler();
        var ads = gk.gameObject.AddComponent<UnityAdsKontroler>();
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        var c = Canvas();
        Tekst("WalutPremium", c, "0");
        Przycisk("WybierzFlage", c, gk.WybierzeFlage).gameObject.AddComponent<Image>();
        Przycisk("NowaGra", c, gk.NowaGra);
        Przycisk("Testuj", c, gk.Testuj);
        Przycisk("Sklep", c, gk.Sklep);
        Przycisk("Ranking", c, gk.Ranking);
        Przycisk("TestowaKasa", c, gk.TestowaKasa);
        Przycisk("Facebook", c, global::MainMenu.OpenFacebook);
        Przycisk("KoniecGry", c, gk.KoniecGry);
        Przycisk("Reklama", c, ads.ShowAdAndEarn);
        var lista = Ui("ListaPoziomow", c).AddComponent<Dropdown>();
        Przycisk("Graj", lista.transform, menu.UstawPoziomGryIGraj);
        Suwak("Szybkosc", c, GameKontroler.Szybkosc, menu.UstawSzybkosc);
        Suwak("LiczbaPrzeciwnikow", c, GameKontroler.LiczbaPrzeciwnikow, menu.UstawLiczbePrzeciwnikow);
        Suwak("ZakresRuchu", c, GameKontroler.ZakresRuchu, menu.UstawZakresRuchu);
    }

    static void WyborKraju()
    {
        Kontroler();
        new GameObject("WyborKrajuKontroler").AddComponent<WyborKrajuKontroler>();
        var c = Canvas();
        foreach (var k in kraje)
        {
            var g = Ui(k.Nazwa, c);
            g.AddComponent<Image>();
            g.AddComponent<SelectorKraju>().przypisanyKraj = k;
            Tekst("Nazwa", g.transform, string.Empty);
        }
    }

    static void TestingRigidbody()
    {
        var kula = new GameObject("Sphere1");
        kula.AddComponent<BoxCollider>();
        kula.AddComponent<Rigidbody>();
        new GameObject("TestingRigidbody").AddComponent<TestingRigidbodyCS>();
    }

    static void Sklep()
    {
        var gk = Kontroler();
        var sklep = new GameObject("SklepKontroler").AddComponent<SklepKontroler>();
        var c = Canvas();
        Tekst("WalutPremium", c, "0");
        var scroll = Ui("ScrollView", c).AddComponent<ScrollRect>();
        var pasek = scroll.horizontalScrollbar = Ui("Scrollbar", scroll.transform).AddComponent<Scrollbar>();
        var gracze = new[] { ("Player 1", 0), ("Player 2", 100), ("Napoleon", 1000), ("Player 3", 250), ("Player 4", 500) };
        pasek.numberOfSteps = gracze.Length;
        pasek.onValueChanged.AddListener(v => sklep.OnScrollValueChange());
        foreach (var (imie, cena) in gracze)
        {
            var karta = Przycisk(imie, scroll.transform, null);
            karta.interactable = false;
            var z = karta.gameObject.AddComponent<Zawodnik>();
            z.Imie = imie;
            z.cena = cena;
            sklep.zawodnicy.Add(z);
            Tekst("Imie", karta.transform, imie);
        }
        Przycisk("ShopKup", c, sklep.KupZawodnika);
        Przycisk("ShopWybierz", c, sklep.UstawSkinGracza);
        Przycisk("RateUs", c, sklep.OcenGre);
        Tekst("Cena", c, string.Empty);
        Przycisk("Menu", c, gk.MainMenu);
    }

    static void Ranking()
    {
        var gk = Kontroler();
        var c = Canvas();
        var ranking = new GameObject("RankingKontroler").AddComponent<RankingKontroler>();
        new GameObject("RankingClient").AddComponent<RankingClient>().AdresSerwera =
            Environment.GetEnvironmentVariable("RANKING_URL") ?? "http://127.0.0.1:5080/";
        if (wpisRankingu == null)
        {
            wpisRankingu = Ui("Wpis", null);
            foreach (var pole in new[] { "Numer", "Nazwa", "Punkty" }) Tekst(pole, wpisRankingu.transform, string.Empty);
            Ui("Flaga", wpisRankingu.transform).AddComponent<Image>();
            wpisRankingu.SetActive(false);
            Engine.Prefab(wpisRankingu);
        }
        ranking.wpisRankingu = wpisRankingu;
        ranking.scrollViewContent = Ui("Content", Ui("ScrollView", c).transform);
        Przycisk("Menu", c, gk.MainMenu);
    }

    static void Mecz()
    {
        var gk = Kontroler();
        var generator = gk.gameObject.AddComponent<Generator>();
        generator.tablicaPoziomow = Poziomy();
        generator.gwiazdka = gwiazdka;
        gk.gameObject.AddComponent<KontrolerBramki>();
        var ads = gk.gameObject.AddComponent<UnityAdsKontroler>();
        var mecz = new GameObject("MeczKontroler").AddComponent<MeczKontroler>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        foreach (var dzwiek in new[] { "Muzyka", "DzwiekWygrana", "DzwiekPrzegrana" }) new GameObject(dzwiek).AddComponent<AudioSource>();

        // The field turns about the z axis; opponents come round from the respawn point to the player on top.
        new GameObject("Walec").AddComponent<Boisko>().gameObject.AddComponent<SpriteRenderer>();
        Obiekt("PunktRespawnu", null, NaObwodzie(150));
        var gracz = Obiekt("Gracz", null, new Vector3(0, PROMIEN, 0));
        gracz.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        gracz.AddComponent<Rigidbody>();
        gracz.AddComponent<Gracz>();
        Spine(gracz.transform, "korpus gracz rekaw_R rekaw_L L_spodenki R_spodenki nogawka_L nogawka_R R_skarpeta L_skarpeta", "stoi", "bieg", "koniec");
        var zaGraczem = Obiekt("KameraZaGraczem", gracz.transform, new Vector3(-8, 4, 0));
        var pilka = Obiekt("Pilka", gracz.transform, new Vector3(-0.9f, -0.7f, 0));
        pilka.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        pilka.AddComponent<Animation>();

        // The goal comes round like the opponents; its box starts the shooting phase.
        var bramka = Obiekt("Bramka", null, NaObwodzie(150));
        bramka.AddComponent<Bramka>();
        Obiekt("CzasNaStrzal", bramka.transform).AddComponent<BoxCollider>().size = new Vector3(1, 2, 12);
        var bramkarz = Obiekt("Bramkarz", bramka.transform, new Vector3(-0.5f, 0, 0));
        var spineBramkarza = bramkarz.AddComponent<SkeletonAnimation>();
        spineBramkarza.animations = Animacje("stoi", "akcja");
        spineBramkarza.startingAnimation = "stoi";
        var punkty = pilka.AddComponent<Pilka>().punty;
        for (int i = 0; i < 3; i++) punkty.Add(Obiekt("PunktPilki" + i, bramka.transform, new Vector3(0, 1.5f - i * 0.5f, 1 - i)));

        var kamera = Obiekt("Main Camera", null, new Vector3(-8, PROMIEN + 4, 0)).AddComponent<ManipulatorKamera>();
        kamera.LokacjaKameryZaGraczem = zaGraczem;
        kamera.LokacjaKameryPrzedBramkarzem = bramkarz;
        kamera.PREDKOSC_PODAZANIA = 0.05f;
        var stadion = Obiekt("Stadion", null, new Vector3(-40, 0, 0));
        stadion.AddComponent<SpriteRenderer>();
        stadion.AddComponent<Stadion>().konPozycja = new Vector3(-15, 0, 0);

        var c = Canvas();
        var info = Ui("Panel Info", c).transform;
        Ui("Flaga", info).AddComponent<Image>();
        Tekst("WalutPremium", info, "0");
        Tekst("Wynik", info, string.Empty);
        Tekst("Napis", Przycisk("Panel Start", c, mecz.OnPanelStartClick).transform, "Tap to start");
        var porazka = Ui("Panel Porazki", c).transform;
        Przycisk("Jeszcze Raz", porazka, gk.NowaGra);
        gk.przyKontuuj = Przycisk("Kontynuuj", porazka, gk.PoziomOdNowaZaKase).gameObject;
        Przycisk("Pokaz Add", porazka, ads.ShowAdAndContinue);
        Przycisk("Menu", porazka, gk.Porazka);
        Tekst("Powod", porazka, string.Empty);
        var gol = Ui("Panel Gola", c).transform;
        Tekst("WynikKoncowy", gol, string.Empty);
        Przycisk("Nastepny Poziom", gol, gk.Kontynuuj);
        Przycisk("Biore To Co Jest", gol, gk.BioreToCoJest);

        // Five quick buttons and eight points they can run away to.
        var panelBramki = Ui("Panel Bramki", c).transform;
        for (int i = 0; i < 5; i++)
        {
            var b = Przycisk("Przycisk " + (i + 1), panelBramki, null);
            b.transform.localPosition = new Vector3(i * 200 - 400, 0, 0);
            Ui("Image", b.transform).AddComponent<Image>();
            var sp = b.gameObject.AddComponent<SzybkiPrzycisk>();
            sp.color1 = Color.white;
            sp.color2 = new Color(1, 0, 0);
        }
        for (int i = 0; i < 8; i++)
            Ui("Ucieczka " + (i + 1), panelBramki).AddComponent<PunktUcieczki>().transform.localPosition =
                new Vector3(i % 4 * 250 - 375, i < 4 ? 200 : -200, 0);
    }

    static Vector3 NaObwodzie(float kat) =>
        new Vector3(PROMIEN * MathF.Cos(kat * Mathf.Deg2Rad), PROMIEN * MathF.Sin(kat * Mathf.Deg2Rad), 0);

    /// Levels 0 to 10: faster, longer and with more buttons to press as they go.
    static List<Level> Poziomy()
    {
        if (poziomy != null) return poziomy;
        var rodzaje = new List<Przeciwnik>
        {
            Przeciwnik<Biegacz>("Biegacz", 1, false, 1, "korpus spodenki"),
            Przeciwnik<AtakujeNaBoki>("AtakujeNaBoki", 1, false, 0, "korpus spodenki"),
            Przeciwnik<AtakujeDoPrzodu>("AtakujeDoPrzodu", 1, false, 0, "korpus spodenki"),
            Przeciwnik<Dlubacz>("Dlubacz", 1, false, 2, "korpus rekaw spodenki korpus_kolnierz skarpety"),
            Stepper(),
            Oracz(),
        };
        foreach (var p in rodzaje) Engine.Prefab(p.gameObject);
        var star = Obiekt("gwiazdka", null);
        star.tag = "Star";
        gwiazdka = star.AddComponent<StarOnBoisko>();
        star.AddComponent<BoxCollider>();
        Obiekt("Sprite", star.transform).AddComponent<SpriteRenderer>();
        Engine.Prefab(star);

        poziomy = new List<Level>();
        for (int i = 0; i <= 10; i++)
        {
            var l = Obiekt("Level " + i, null).AddComponent<Level>();
            l.Szybkosc = 1 + i * 0.1f;
            l.MinOdleglosc = 1.2f - i * 0.04f;
            l.MaxOdleglosc = 2f - i * 0.06f;
            l.LiczbaPrzeciwnikow = 8 + 2 * i;
            l.sekcje = new List<Sekcja>
            {
                new Sekcja { Liczba = 4 + i },
                new Sekcja { Liczba = 3, rodzaj = Sekcja.Rodzaj.Gwiazdki },
                new Sekcja { Liczba = 4 + i },
            };
            l.LiczbaPrzeciwnikowWLini = 1 + i / 3;
            l.SzansaNakolejnegoPrzeciwnika = 20 + 5 * i;
            // Every kind at every level; the harder kinds weigh more as the levels go up.
            int[] szanse = { 6, 4, 3, 2 + i / 3, 1 + i / 3, 1 + i / 4 };
            l.tablicaPrzeciwnikow = rodzaje.Select((p, k) => new Level.LosowyPrzeciwnik { Przeciwnik = p, Szansa = szanse[k] }).ToList();
            l.CzasNaStrzal = 4 - i * 0.2f;
            l.LiczbaPrzyciskow = 1 + i * 2 / 5;
            l.LiczbaAktywnychPrzciskow = i < 4 ? l.LiczbaPrzyciskow : l.LiczbaPrzyciskow - 1;
            l.ZakresPoruszania = 300;
            l.SzybkoscRuchu = i < 3 ? 0 : 40 * i;
            poziomy.Add(l);
            Engine.Prefab(l.gameObject);
        }
        return poziomy;
    }

    static T Przeciwnik<T>(string nazwa, int rozmiar, bool zBrzegu, int max, string sloty, bool pudlo = true) where T : Przeciwnik
    {
        var g = new GameObject(nazwa) { tag = "Przeciwnik" };
        var p = g.AddComponent<T>();
        p.Rozmiar = rozmiar;
        p.ZaczynaZBrzegu = zBrzegu;
        p.MaxLiczbaWLini = max;
        if (pudlo) g.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1.5f);
        Spine(g.transform, sloty, "bieg", "bieg", "akcja", "atak");
        return p;
    }

    // Two lanes wide; its three boxes follow the foot as the step events fire.
    static Przeciwnik Stepper()
    {
        var p = Przeciwnik<Stepper>("Stepper", 2, false, 1, "tulow lewy_rekaw prawy_rekaw lewa_noga_dol prawa_noga_dol " +
            "lewa_nego_gora_spodenki prawa_noga_gora_spodenki kolnierzyk_i_spodenki prawy_buty lewy_but", false);
        var spine = p.GetComponentInChildren<SkeletonAnimation>();
        spine.startingAnimation = "krok";
        spine.animations["krok"] = (1.2f, new[] { ("left", 0.3f), ("center", 0.6f), ("right", 0.9f) });
        string[] strony = { "left", "center", "right" };
        for (int i = 0; i < 3; i++)
        {
            var s = Obiekt(strony[i], p.transform, new Vector3(0, 0, i));
            s.tag = "Przeciwnik";
            s.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1.5f);
            s.SetActive(i == 1);
        }
        return p;
    }

    // Plows from one edge to the other, leaving earth behind.
    static Przeciwnik Oracz()
    {
        var p = Przeciwnik<Oracz>("Oracz", 1, true, 1, "cialo prawa_reka_rekaw lewa_noga_dol_skarpeta prawa_noga_dol_skarpeta cialo_spodenki");
        Obiekt("PunktTworzeniaZiemi", p.transform, new Vector3(0.8f, -0.7f, 0));
        var ziemia = new GameObject("Ziemia") { tag = "Przeciwnik" };
        ziemia.AddComponent<Ziemia>();
        ziemia.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        p.Ziemia = Engine.Prefab(ziemia);
        return p;
    }

    static GameKontroler Kontroler()
    {
        if (kraje.Count == 0)
        {
            kraje.Add(Kraj("Germany", "Federal Republic of Germany", SystemLanguage.German, Color.white, Color.black, Color.white));
            kraje.Add(Kraj("Poland", "Republic of Poland", SystemLanguage.Polish, Color.white, new Color(1, 0, 0), new Color(1, 0, 0)));
            kraje.Add(Kraj("England", "England", SystemLanguage.English, Color.white, new Color(0, 0, 0.5f), Color.white));
            kraje.Add(Kraj("France", "French Republic", SystemLanguage.French, new Color(0, 0, 1), Color.white, new Color(1, 0, 0)));
            infoPopup = Popup("InfoPopup", false, false);
            goalPopup = Popup("GoalPopup", false, false);
            starPopup = Popup("StarPopup", true, true);
            pointsPopup = Popup("PointsPopup", false, true);
            loadingBar = Popup("LoadingBar", false, false);
        }
        var gk = new GameObject("GameKontroler").AddComponent<GameKontroler>();
        gk.Kraje = new List<Kraj>(kraje);
        gk.infoPopup = infoPopup;
        gk.goalPopup = goalPopup;
        gk.starPopup = starPopup;
        gk.pointsPopup = pointsPopup;
        gk.loadingBar = loadingBar;
        return gk;
    }

    static Kraj Kraj(string nazwa, string oficjalna, SystemLanguage jezyk, Color koszulka, Color spodenki, Color skarpetki)
    {
        var k = new GameObject(nazwa).AddComponent<Kraj>();
        k.Nazwa = nazwa;
        k.NazwaOficjalna = oficjalna;
        k.language = jezyk;
        k.Flaga = new Sprite("flaga_" + nazwa);
        k.Koszulka = koszulka;
        k.Spodenki = spodenki;
        k.Skarpetki = skarpetki;
        Engine.Prefab(k.gameObject);
        return k;
    }

    static GameObject Popup(string nazwa, bool opis, bool czasteczki)
    {
        var p = Ui(nazwa, null);
        p.AddComponent<Image>().sprite = new Sprite(nazwa);
        Tekst("Text", p.transform, string.Empty);
        if (opis) Tekst("Opis", p.transform, string.Empty);
        if (czasteczki) Obiekt("Czasteczki", p.transform).AddComponent<ParticleSystem>();
        return Engine.Prefab(p);
    }

    static Dictionary<string, (float, (string, float)[])> Animacje(params string[] nazwy) =>
        nazwy.ToDictionary(n => n, n => (1f, new (string, float)[0]));

    static SkeletonAnimation Spine(Transform rodzic, string sloty, string start, params string[] animacje)
    {
        var s = Obiekt("Spine " + rodzic.name, rodzic).AddComponent<SkeletonAnimation>();
        s.slotNames = sloty.Split(' ');
        s.animations = Animacje(animacje.Append(start).Distinct().ToArray());
        s.startingAnimation = start;
        return s;
    }

    static GameObject Obiekt(string nazwa, Transform rodzic, Vector3 pozycja = default)
    {
        var g = new GameObject(nazwa);
        g.transform.SetParent(rodzic, false);
        g.transform.localPosition = pozycja;
        return g;
    }

    static Transform Canvas() => Ui("Canvas", null).transform;

    static GameObject Ui(string nazwa, Transform rodzic)
    {
        var g = new GameObject(nazwa, typeof(RectTransform));
        g.transform.SetParent(rodzic, false);
        return g;
    }

    static Text Tekst(string nazwa, Transform rodzic, string tekst)
    {
        var t = Ui(nazwa, rodzic).AddComponent<Text>();
        t.text = tekst;
        return t;
    }

    static Button Przycisk(string nazwa, Transform rodzic, Action akcja)
    {
        var b = Ui(nazwa, rodzic).AddComponent<Button>();
        if (akcja != null) b.onClick.AddListener(akcja);
        return b;
    }

    static void Suwak(string nazwa, Transform rodzic, float wartosc, Action akcja)
    {
        var s = Ui(nazwa, rodzic).AddComponent<Slider>();
        s.value = wartosc;
        s.onValueChanged.AddListener(v => akcja());
        Tekst(nazwa + "Label", rodzic, nazwa + ": " + wartosc);
    }
}
