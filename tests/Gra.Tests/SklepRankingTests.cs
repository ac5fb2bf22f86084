/*
 * Tests the shop, the ranking screen and rewarded ads. The ranking test runs
 * RankingServer.Program.Main on a background thread and posts points to it over HTTP before
 * loading the scene, then checks both the screen and the server's totals. Ad outcomes are set by
 * commands given before each click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SklepRankingTests : TestGry
{
    [Fact]
    public void SklepKupnoZaGwiazdkiOcenaINowySkin()
    {
        Scena("Sklep");
        Assert.NotNull(O("ShopWybierz"));
        // At scroll 0.25 the shop shows a player priced at 100; with 0 stars the purchase fails
        // and Player 2 stays unbought.
        K("slider Scrollbar 0.25");
        Assert.Equal("100", Tekst("Cena"));
        K("click ShopKup");
        Assert.Equal("You don't have enough Stars.", Popup("InfoPopup"));
        Assert.False(SklepKontroler.CzyZawodnikKupiony("Player 2"));

        GameKontroler.DodajWalutePremium(150);
        K("click ShopKup");
        // 150 stars minus the price of 100 leaves 50.
        Assert.Equal(50, Gwiazdki);
        Assert.True(SklepKontroler.CzyZawodnikKupiony("Player 2"));
        Assert.NotNull(O("ShopWybierz"));

        K("slider Scrollbar 0.5");
        // At 0.5 the shop offers no ShopWybierz until RateUs is clicked; the view is scrolled away
        // and back before choosing, and the match must use the skin Napoleon.
        Assert.Null(O("ShopWybierz"));
        K("click RateUs", "slider Scrollbar 0.25", "slider Scrollbar 0.5", "click ShopWybierz");
        Assert.Equal("Prototyp.0.2", Engine.SceneName);
        Assert.Equal("Napoleon", O("Gracz").GetComponentInChildren<SkeletonAnimation>().skeleton.Skin);
    }

    [Fact]
    public void RankingWysylaPunktyIPokazujeKrajeNajlepszeNajpierw()
    {
        int port = WolnyPort();
        string adres = $"http://127.0.0.1:{port}/";
        // The thread is a background thread, so the server's endless loop does not keep the test
        // process alive.
        new Thread(() => RankingServer.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        var http = new HttpClient();
        foreach (var (kraj, punkty) in new[] { ("France", "20"), ("Poland", "3") })
            for (int i = 0; ; i++)
                try
                {
                    var pola = new Dictionary<string, string> { ["player"] = "t", ["country"] = kraj, ["points"] = punkty };
                    http.PostAsync(adres + "points", new FormUrlEncodedContent(pola)).Result.EnsureSuccessStatusCode();
                    break;
                }
                catch (AggregateException) when (i < 50) { Thread.Sleep(100); }

        Environment.SetEnvironmentVariable("RANKING_URL", adres);
        // Poland has 3 on the server; the 5 sent by the scene makes 8, checked at the end.
        RankingKontroler.UstawDodanePunkty("Poland", 5);
        Scena("Ranking");
        Assert.Equal("+5", Popup("PointsPopup"));
        // The popup is expected to show Germany's flag, though the points are added for Poland.
        Assert.Equal("flaga_Germany", O("PointsPopup(Clone)").GetComponent<Image>().sprite.name);
        K("wait 1");
        Assert.Null(O("LoadingBar(Clone)"));
        var wiersze = O("Content").GetComponentsInChildren<Text>().Select(t => t.text);
        // Each row gives place, long name and points: France with 20 first, then Poland with its
        // points shown as +5.
        Assert.Equal(new[] { "1", "French Republic", "20", "2", "Republic of Poland", "+5" }, wiersze);
        Assert.Equal("flaga_France", O("Content").GetComponentInChildren<Image>().sprite.name);
        Assert.EndsWith("Poland;8\n", http.GetStringAsync(adres + "ranking").Result);

        // No server: the error is handled and Escape still leads back.
        Environment.SetEnvironmentVariable("RANKING_URL", $"http://127.0.0.1:{WolnyPort()}/");
        Scena("Ranking");
        K("wait 1");
        Assert.Null(O("LoadingBar(Clone)"));
        Assert.Empty(O("Content").GetComponentsInChildren<Text>());
        K("key Escape");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void ReklamaDajeStoGwiazdekAPominietaMowiOTym()
    {
        Scena("MainMenu");
        K("click Reklama");
        Assert.Equal(100, Gwiazdki);
        Assert.Equal("+100", Popup("StarPopup"));
        // Skipped and failed ads each give a message and no stars, so the total stays at 100.
        K("wait 5", "ad skipped", "click Reklama");
        Assert.Equal("Oh Now! The ad was skipped before reaching the end.", Popup("InfoPopup"));
        K("wait 5", "ad failed", "click Reklama");
        Assert.Equal("The ad failed to be shown.", Popup("InfoPopup"));
        Assert.Equal(100, Gwiazdki);
    }
}
