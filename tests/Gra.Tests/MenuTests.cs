/*
 * Covers the title, main menu, country choice and a physics demo scene. Each test loads a scene
 * through TestGry, sends clicks, keys, slider and dropdown values, and checks GameKontroler's
 * statics, PlayerPrefs and the text on screen.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : TestGry
{
    [Fact]
    public void TytulProwadziDoMenu()
    {
        Scena("Tytul");
        K("click Start");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void MenuPokazujeFlageIGwiazdkiAEscapeKonczy()
    {
        GameKontroler.DodajWalutePremium(7);
        Scena("MainMenu");
        // With no saved country and the invariant UI culture set by TestGry, the flag shown is
        // Germany's.
        Assert.Equal("flaga_Germany", O("WybierzFlage").GetComponent<Image>().sprite.name);
        Assert.Equal("7", Tekst("WalutPremium"));
        Assert.NotNull(O("ListaPoziomow"));
        K("key Escape");
        Assert.True(Engine.QuitRequested);

        Debug.isDebugBuild = false;
        Scena("MainMenu");
        Assert.Null(O("ListaPoziomow"));
        Assert.Null(O("Testuj"));
    }

    [Fact]
    public void SuwakiUstawiajaWartosciIEtykiety()
    {
        Scena("MainMenu");
        K("slider Szybkosc 1.5", "slider LiczbaPrzeciwnikow 20", "slider ZakresRuchu 2");
        Assert.Equal(1.5f, GameKontroler.Szybkosc);
        Assert.Equal(20, GameKontroler.LiczbaPrzeciwnikow);
        Assert.Equal(2, GameKontroler.ZakresRuchu);
        Assert.Equal("Szybkosc: 1.5", Tekst("SzybkoscLabel"));
        Assert.Equal("ZakresRuchu: 2", Tekst("ZakresRuchuLabel"));
    }

    [Fact]
    public void WybranyPoziomJestGrany()
    {
        Scena("MainMenu");
        // Level 3 picked from the dropdown is expected to set Szybkosc to 1.3, not TestGry's 1.
        K("dropdown ListaPoziomow 3", "click Graj");
        Assert.Equal("Prototyp.0.2", Engine.SceneName);
        Assert.Equal(3, GameKontroler.Level);
        Assert.Equal(1.3f, GameKontroler.Szybkosc, 3);
    }

    [Fact]
    public void KrajZWyboruPotemZJezykaSystemuPotemNiemcy()
    {
        // With no saved choice, the system language pl-PL gives Poland.
        CultureInfo.CurrentUICulture = new CultureInfo("pl-PL");
        Scena("MainMenu");
        Assert.Equal("Poland", GameKontroler.PodajNazweKraju());

        // Back to the invariant culture, still with no saved choice, the country falls back to
        // Germany.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        K("click WybierzFlage");
        Assert.Equal("Germany", GameKontroler.PodajNazweKraju());
        // The list labels each country by its long name, but the choice is saved as the short key
        // France.
        Assert.Equal("French Republic", O("France").transform.FindChild("Nazwa").GetComponent<Text>().text);
        K("click France");
        Assert.Equal("France", PlayerPrefs.GetString(GameKontroler.KLUCZ_KRAJU, ""));
        Assert.Equal("flaga_France", O("WybierzFlage").GetComponent<Image>().sprite.name);

        K("click WybierzFlage", "key Escape");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void NowaGraITestowaLadujaMeczZaPaskiem()
    {
        GameKontroler.Level = 5;
        Scena("MainMenu");
        // Invoked directly, with no frame passing, so the loading bar can be read before the next
        // Engine.Frame loads the match.
        O("Testuj").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Loading ...", Popup("LoadingBar"));
        Engine.Frame();
        Assert.Equal("Prototyp.0.2", Engine.SceneName);
        Assert.Equal(5, GameKontroler.Level);

        Scena("MainMenu");
        K("click NowaGra");
        Assert.Equal("Prototyp.0.2", Engine.SceneName);
        // NowaGra resets the Level of 5 set earlier to 0.
        Assert.Equal(0, GameKontroler.Level);
    }

    [Fact]
    public void TestoweGwiazdkiFacebookIKoniec()
    {
        Scena("MainMenu");
        var wyjscie = new StringWriter();
        var stare = Console.Out;
        // Console output is captured because the Facebook button's OpenURL is checked there; the
        // finally block restores the console for later tests.
        Console.SetOut(wyjscie);
        try { K("click TestowaKasa", "click Facebook"); }
        finally { Console.SetOut(stare); }
        // TestowaKasa adds 25 stars to the 0 that TestGry starts from.
        Assert.Equal(25, Gwiazdki);
        Assert.Equal("25", Tekst("WalutPremium"));
        Assert.Contains("OpenURL: https://www.facebook.com", wyjscie.ToString());
        K("click KoniecGry");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void KulaObracaSieIPotemJezdziTamIZPowrotem()
    {
        Scena("TestingRigidbody");
        var kula = O("Sphere1").transform;
        K("wait 1");
        // Sphere1 first turns to 270° about z, then moves along z: 6.5 to 7 at 2 s, 3 to 4 at 2.5
        // s and near 0 at 3 s.
        Assert.Equal(270f, kula.rotation.eulerAngles.z, 1);
        K("wait 1");
        Assert.InRange(kula.position.z, 6.5f, 7f);
        K("wait 0.5");
        Assert.InRange(kula.position.z, 3f, 4f);
        K("wait 0.5");
        Assert.InRange(kula.position.z, 0f, 0.5f);
    }
}
