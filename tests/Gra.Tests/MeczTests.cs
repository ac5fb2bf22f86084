/*
 * Plays the match scene Prototyp.0.2 through TestGry's helpers: Scena loads it, K sends clicks,
 * taps, swipes, waits and ad outcomes, and Engine.Frame steps a single frame. The run tests watch
 * the Generator's rows frame by frame and destroy opponents as they go, so nothing ends the run
 * before the goal. The shooting tests reach the goal panel through DoStrzalu, then check the
 * score, sounds, stars and popups. Defeats come from Porazka, which sends an AtakujeDoPrzodu into
 * the player's lane. Points left by a match are read back on the Ranking scene, pointed at a
 * loopback port where no server listens.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test inherits TestGry's reset: level 0, ZakresRuchu 4, LiczbaPrzeciwnikow 11 and random
/// seed 7, unless the test changes a value before loading the scene.
/// </summary>
public class MeczTests : TestGry
{
    [Fact]
    public void BiegKreciBoiskoIBramkeSekcjePrzeciwnikowIGwiazdek()
    {
        // Set before Scena, so this run uses a range of 2 instead of TestGry's 4; the lane check
        // below accepts only -2, 0 and 2.
        GameKontroler.ZakresRuchu = 2;
        Scena("Prototyp.0.2");
        var kamera = O("Main Camera").transform;
        K("click Panel Start");
        Assert.True(O("Muzyka").GetComponent<AudioSource>().isPlaying);

        // Each new one as the Generator placed it, in order.
        var widziane = new HashSet<Przeciwnik>();
        var rzedy = new List<(string nazwa, float z)>();
        // Runs at most 900 frames and stops on the first frame that has a Bramka, so a run that
        // never reaches the goal cannot hang the test.
        for (int i = 0; i < 900 && O("Bramka") == null; i++)
        {
            // HashSet.Add returns true only for an opponent not seen before, so each one is
            // recorded once, with the z it had on its first frame, in order of appearance.
            foreach (var p in Object.FindObjectsOfType<Przeciwnik>().Where(widziane.Add))
                rzedy.Add((p.name, p.transform.position.z));
            // Destroyed objects compare equal to null under Unity's overloaded ==, so the null
            // check skips those already removed; stars are left in place, so they can still be
            // collected.
            foreach (var p in widziane.Where(p => p != null && !(p is StarOnBoisko))) Object.Destroy(p.gameObject);
            // A tap on the left side (x 100) at frame 30 moves the player one lane, from 0 to -2;
            // the camera is expected to have followed to z -2 by the end.
            if (i == 30) K("tap 100 300");
            Engine.Frame();
        }
        Assert.NotEqual(0f, O("Walec").transform.rotation.eulerAngles.z);
        Assert.Equal(-2f, kamera.position.z, 1);
        Assert.NotEqual(-40f, O("Stadion").transform.position.x);

        // Level 0: four rows of one opponent, three of stars, four more; lanes within ZakresRuchu.
        Assert.Equal(11, rzedy.Count);
        // The Select yields false for indexes 0 to 3, true for 4 to 6 and false for 7 to 10, so
        // exactly the fifth, sixth and seventh rows must be stars.
        Assert.Equal(Enumerable.Range(0, 11).Select(i => i >= 4 && i < 7), rzedy.Select(r => r.nazwa == "gwiazdka"));
        // Oracz rows are skipped; every other z is taken on the frame its opponent appeared and
        // must be a lane within the range of 2.
        Assert.All(rzedy.Where(r => r.nazwa != "Oracz"), r => Assert.Contains(r.z, new[] { -2f, 0f, 2f }));

        // The goal comes round after the last section and turns toward the player.
        float x = O("Bramka").transform.position.x;
        K("wait 0.5");
        Assert.True(O("Bramka").transform.position.x > x);
    }

    [Fact]
    public void RzadMaKolejnegoPrzeciwnikaZSzansaPoziomuIBezPowtorzenOgraniczonych()
    {
        // Level 3: a second opponent joins a row at 35%, two lanes at most, one Biegacz, Stepper or Oracz a row.
        GameKontroler.Level = 3;
        Scena("Prototyp.0.2");
        K("click Panel Start");
        var rzedy = new List<string[]>();
        // Every opponent is destroyed at the end of each frame, so the non-star opponents found on
        // a frame are new, and each non-empty frame counts as one row.
        for (int i = 0; i < 1500 && O("Bramka") == null; i++)
        {
            var nowe = Object.FindObjectsOfType<Przeciwnik>().Where(p => p.name != "gwiazdka").ToArray();
            if (nowe.Length > 0) rzedy.Add(nowe.Select(p => p.name).ToArray());
            foreach (var p in Object.FindObjectsOfType<Przeciwnik>()) Object.Destroy(p.gameObject);
            Engine.Frame();
        }
        Assert.Equal(14, rzedy.Sum(r => r.Length));
        Assert.Contains(rzedy, r => r.Length == 2);
        Assert.True(rzedy.Count(r => r.Length == 1) > 4);
        // For each of these three kinds, no row may hold it twice.
        foreach (var jeden in new[] { "Biegacz", "Stepper", "Oracz" })
            Assert.All(rzedy, r => Assert.True(r.Count(n => n == jeden) <= 1));

        // Level 10: up to four lanes a row, and an opponent joins only where its lanes are free.
        Random.InitState(8);
        GameKontroler.Level = 10;
        Scena("Prototyp.0.2");
        K("click Panel Start");
        for (int i = 0; i < 1500 && O("Bramka") == null; i++)
        {
            // An opponent covers Rozmiar lanes, 2 apart, starting at its own z: Rozmiar 2 at z -2
            // gives -2 and 0. A lane listed twice would mean two opponents overlap.
            var pasy = Object.FindObjectsOfType<Przeciwnik>().Where(p => p.name != "gwiazdka")
                .SelectMany(p => Enumerable.Range(0, p.Rozmiar).Select(k => p.transform.position.z + 2 * k)).ToList();
            Assert.Equal(pasy.Count, pasy.Distinct().Count());
            foreach (var p in Object.FindObjectsOfType<Przeciwnik>()) Object.Destroy(p.gameObject);
            Engine.Frame();
        }
    }

    [Fact]
    public void TapZmieniaPasWZakresieASwipeSkacze()
    {
        GameKontroler.ZakresRuchu = 2;
        Scena("Prototyp.0.2");
        // Taps at x 100 move the player left and taps at x 1000 move it right, one lane of 2 each,
        // with 0.1 s for each move.
        var gracz = O("Gracz").transform;
        K("tap 100 300", "wait 0.1");
        Assert.Equal(-2f, gracz.position.z);
        // The second left tap leaves the player at -2, because a range of 2 allows lanes -2 to 2
        // only.
        K("tap 100 300", "wait 0.1");
        Assert.Equal(-2f, gracz.position.z);
        // Three right taps go from -2 to 0 to 2, and the third is held at the edge.
        K("tap 1000 300", "wait 0.1", "tap 1000 300", "wait 0.1", "tap 1000 300", "wait 0.1");
        Assert.Equal(2f, gracz.position.z);

        // An upward swipe (y 100 to 400) makes a jump: above 12 after 0.3 s, then back on the
        // ground at 10 after half a second more.
        K("swipe 600 100 640 400", "wait 0.3");
        Assert.True(gracz.position.y > 12);
        K("wait 0.5");
        Assert.Equal(10f, gracz.position.y, 3);
    }

    [Fact]
    public void PrzeciwnikKonczyBiegAGwiazdkaDodajeGwiazdke()
    {
        Scena("Prototyp.0.2");
        // A copy of the Generator's star prefab is placed at the spawn point, with prototyp set to
        // false as Wypusc does for each opponent it releases.
        var gwiazdka = Object.Instantiate(Object.FindObjectOfType<Generator>().gwiazdka.gameObject);
        gwiazdka.transform.position = O("PunktRespawnu").transform.position;
        gwiazdka.GetComponent<Przeciwnik>().prototyp = false;
        K("wait 2");
        // Within 2 s the star is collected: one star is saved and shown in WalutPremium.
        Assert.Equal(1, Gwiazdki);
        Assert.Equal("1", Tekst("WalutPremium"));

        // An AtakujeDoPrzodu in lane 0, where the player starts, ends the run: defeat reason,
        // losing sound, and the music stopped.
        Wypusc("AtakujeDoPrzodu", 0);
        K("wait 2");
        Assert.Equal("Zabrali Gałe!", Tekst("Powod"));
        Assert.True(O("DzwiekPrzegrana").GetComponent<AudioSource>().isPlaying);
        Assert.False(O("Muzyka").GetComponent<AudioSource>().isPlaying);

        // The end of the run is won, and the continue button is offered even at level 0.
        Scena("Prototyp.0.2");
        // A BoxCollider named KoniecBiegu, placed on the player, stands for the end of the course.
        new GameObject("KoniecBiegu").AddComponent<BoxCollider>().transform.position = O("Gracz").transform.position;
        K("wait 0.1");
        Assert.Equal("ZWYCIESTWO! Uratowałeś świat!", Tekst("Powod"));
        Assert.NotNull(O("Kontynuuj"));
    }

    [Fact]
    public void KazdyRodzajBiegaPoSwojemuWStrojuRywala()
    {
        Scena("Prototyp.0.2");
        // The rival country is read before the run, so its kit colours can be compared with
        // Dlubacz's slots.
        var rywal = Object.FindObjectOfType<GameKontroler>().PodajWrogiKraj();
        Object.Destroy(O("Gracz").GetComponent<BoxCollider>()); // nobody ends the run here
        // One of each kind in lanes 0, 2, -2, 4 and -4, with Oracz sharing lane 0 with the
        // Biegacz.
        var biegacz = Wypusc("Biegacz", 0);
        var naBoki = Wypusc("AtakujeNaBoki", 2);
        var doPrzodu = Wypusc("AtakujeDoPrzodu", -2);
        var dlubacz = Wypusc("Dlubacz", 4);
        var stepper = Wypusc("Stepper", -4);
        var oracz = Wypusc("Oracz", 0);
        var gwiazdka = Object.Instantiate(Object.FindObjectOfType<Generator>().gwiazdka.gameObject);
        gwiazdka.GetComponent<Przeciwnik>().prototyp = false;
        gwiazdka.transform.position = O("PunktRespawnu").transform.position;
        K("wait 0.4");

        // Stepper's first step event leaves only its left box.
        Assert.True(stepper.transform.FindChild("left").gameObject.activeSelf);
        Assert.False(stepper.transform.FindChild("center").gameObject.activeSelf);
        var kolory = dlubacz.GetComponentInChildren<SkeletonAnimation>().skeleton.slots.ToDictionary(s => s.data.name, s => s.color);
        Assert.Equal(rywal.Koszulka, kolory["korpus"]);
        Assert.Equal(rywal.Spodenki, kolory["spodenki"]);
        Assert.Equal(rywal.Skarpetki, kolory["skarpety"]);
        // Oracz plows from one edge to the other, leaving earth behind.
        float brzeg = Mathf.Abs(oracz.transform.position.z) / oracz.transform.position.z * 4;

        K("wait 1");
        Assert.NotEqual(0f, biegacz.transform.position.z);
        Assert.NotEmpty(Object.FindObjectsOfType<Ziemia>());
        K("wait 3");
        Assert.NotEqual(2f, naBoki.transform.position.z);
        Assert.Equal(-brzeg, oracz.transform.position.z);

        // Past the player and below the axis each leaves the field.
        K("wait 1");
        // Unity's == treats destroyed objects as null, so both the AtakujeDoPrzodu and the star
        // must have been destroyed.
        Assert.True(doPrzodu == null && gwiazdka == null);
    }

    [Fact]
    public void BiegaczBiegaOdBrzeguDoBrzeguSzybciejNaSzybszymPoziomie()
    {
        // Level 10 runs at twice the speed; a lane's width takes a Biegacz 0.25 s.
        GameKontroler.Level = 10;
        Scena("Prototyp.0.2");
        Object.Destroy(O("Gracz").GetComponent<BoxCollider>());
        var biegacz = Wypusc("Biegacz", 2).transform;
        var z = new List<float>();
        // 30 samples 0.034 s apart span about 1 s. At 0.25 s per lane, a Biegacz starting at 2
        // reaches 4 in 0.25 s or -4 in 0.75 s, so one sample must hit an edge exactly.
        for (int i = 0; i < 30; i++)
        {
            K("wait 0.034");
            z.Add(biegacz.position.z);
        }
        Assert.All(z, v => Assert.InRange(v, -4f, 4f));
        Assert.Contains(z, v => Mathf.Abs(v) == 4f);
    }

    [Fact]
    public void WszystkiePrzyciskiNaCzasDajaGola()
    {
        Scena("Prototyp.0.2");
        DoStrzalu();
        var przycisk = O("Przycisk 5").GetComponent<SzybkiPrzycisk>();
        // At level 0 the goal panel holds a single button, Przycisk 5.
        Assert.Single(O("Panel Bramki").GetComponentsInChildren<SzybkiPrzycisk>());
        K("wait 0.6");
        // After 0.6 s the button's normal colour must have switched to its color2.
        Assert.Equal(przycisk.color2, przycisk.GetComponent<Button>().colors.normalColor);

        // A click in time gives 1x1 with the goal popup and the winning sound; 3.5 s later the
        // final score is 1x1, and the first game's bonus brings the stars to 200.
        K("click Przycisk 5", "wait 2.5");
        Assert.Equal("1x1", Tekst("Wynik"));
        Assert.NotNull(O("GoalPopup(Clone)"));
        Assert.True(O("DzwiekWygrana").GetComponent<AudioSource>().isPlaying);
        K("wait 3.5");
        Assert.Equal("1x1", Tekst("WynikKoncowy"));
        Assert.Equal(200, Gwiazdki);
        // The goal popup makes way for the first-game bonus, and goes once it has shrunk.
        Assert.Equal("+200", Popup("StarPopup"));
        K("wait 1");
        Assert.Null(O("GoalPopup(Clone)"));
    }

    [Fact]
    public void ZaPoznoToPudlo()
    {
        GameKontroler.Level = 6;
        Scena("Prototyp.0.2");
        DoStrzalu();
        // Level 6: three buttons, one of them off until another is pressed, all running away.
        var przyciski = O("Panel Bramki").GetComponentsInChildren<SzybkiPrzycisk>();
        Assert.Equal(3, przyciski.Length);
        Assert.Single(przyciski, p => !p.IsEnabled());
        // The first button's position is taken before the wait, to show that it moves.
        var miejsce = przyciski[0].transform.position;
        K("wait 0.5");
        Assert.NotEqual(miejsce, przyciski[0].transform.position);

        // Only one enabled button is clicked and the others are left, so after 3 s the shot counts
        // as too late.
        K("click " + przyciski.First(p => p.IsEnabled()).name, "wait 3");
        Assert.Equal("Pudło! Za późno!", Tekst("Powod"));
    }

    [Fact]
    public void PoGoluNastepnyPoziomAlboWynikDoRankingu()
    {
        Scena("Prototyp.0.2");
        DoStrzalu();
        // Going on after a 1x1 at level 0 sets Level to 1 and keeps the score of 1x1.
        K("click Przycisk 5", "wait 6", "click Nastepny Poziom");
        Assert.Equal(1, GameKontroler.Level);
        Assert.Equal("1x1", Tekst("Wynik"));

        DoStrzalu();
        K("click Przycisk 5", "wait 6");
        Assert.Equal("2x2", Tekst("WynikKoncowy"));
        // Taking the 2x2 result goes to MainMenu with a best result of 4.
        K("click Biore To Co Jest");
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.Equal(4, GameKontroler.PodajNeajlepszyWynik());

        // The points wait for the ranking screen, which shows them as it sends them.
        System.Environment.SetEnvironmentVariable("RANKING_URL", $"http://127.0.0.1:{WolnyPort()}/");
        Scena("Ranking");
        Assert.Equal("+4", Popup("PointsPopup"));
    }

    [Fact]
    public void PorazkaOddajeSamePunktyANajlepszyWynikTylkoWyzszy()
    {
        // A best result of 9 is saved before the scene loads; the later, lower result must not
        // replace it.
        PlayerPrefs.SetInt("KLUCZ_SCORE", 9);
        Scena("Prototyp.0.2");
        for (int gole = 0; gole < 2; gole++)
        {
            DoStrzalu();
            K("click Przycisk 5", "wait 6", "click Nastepny Poziom");
        }
        // A defeat after two goals; the ranking popup then shows only +2.
        Porazka();
        K("click Menu");
        System.Environment.SetEnvironmentVariable("RANKING_URL", $"http://127.0.0.1:{WolnyPort()}/");
        Scena("Ranking");
        Assert.Equal("+2", Popup("PointsPopup"));

        Scena("Prototyp.0.2");
        for (int gole = 0; gole < 2; gole++)
        {
            DoStrzalu();
            // The first pass goes on to the next level and the second takes the result, which is
            // lower than the saved 9.
            K("click Przycisk 5", "wait 6", gole == 0 ? "click Nastepny Poziom" : "click Biore To Co Jest");
        }
        Assert.Equal(9, GameKontroler.PodajNeajlepszyWynik());
    }

    [Fact]
    public void PoPorazceOdNowaKontynuacjaZaGwiazdkiAlboReklameIMenu()
    {
        Scena("Prototyp.0.2");
        Porazka();
        // At level 0 a defeat offers no Kontynuuj, and Jeszcze Raz restarts at level 0.
        Assert.Null(O("Kontynuuj"));
        K("click Jeszcze Raz");
        Assert.Null(O("Panel Porazki"));
        Assert.Equal(0, GameKontroler.Level);

        GameKontroler.Level = 1;
        Scena("Prototyp.0.2");
        Porazka();
        Assert.Null(O("Jeszcze Raz"));
        // From level 1 on, Kontynuuj costs stars: with 0 it fails, and with 60 it leaves 10, so
        // continuing costs 50.
        K("click Kontynuuj");
        Assert.Equal("You don't have enough Stars.", Popup("InfoPopup"));
        GameKontroler.DodajWalutePremium(60);
        K("click Kontynuuj");
        Assert.Equal(10, Gwiazdki);
        Assert.Null(O("Panel Porazki"));

        Porazka();
        // Each ad outcome command is given before the click: a skipped ad keeps the panel, and a
        // finished ad continues at level 1.
        K("ad skipped", "click Pokaz Add");
        Assert.NotNull(O("Panel Porazki"));
        K("ad finished", "click Pokaz Add");
        Assert.Null(O("Panel Porazki"));
        Assert.Equal(1, GameKontroler.Level);

        Porazka();
        K("click Menu");
        Assert.Equal("MainMenu", Engine.SceneName);
    }
}
