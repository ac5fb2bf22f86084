/*
 * Runs one match scene. Start caches the scene's objects and UI panels, fills the info panel and
 * hides the defeat and goal panels. A tap on the start panel starts the music and calls
 * ResumeGame, which unpauses the field and goal, starts line generation and the player's run, and
 * clears a flag on every enemy. KoniecGry shows the defeat panel with a reason and pauses
 * everything again. Gol records the goal and logs completion, and PokazPanelGola shows the final
 * score. Pause and resume work through shared flags on Boisko, Bramka and each Przeciwnik.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Assets;
using GameAnalyticsSDK;

public class MeczKontroler : MonoBehaviour {

    private GameObject panelInfo;
    private GameObject panelStart;
    private GameObject panelPorazki;
    private GameObject panelGola;
    private GameObject panelBramkarza;
    private GameObject pokazAd;
    private GameObject przyJeszczeRaz;
    private GameObject przyKontynuuj;

    private Generator generator;
    private Bramka bramka;
    private Boisko boisko;
    private Gracz gracz;    

    private AudioSource muzyka;
    private AudioSource dzwiekWygrana;
    private AudioSource dzwiekPrzegrana;

    private GameKontroler gameKon;    


    void Awake()
    {
        bramka = FindObjectOfType<Bramka>();
    }

	// Use this for initialization
	void Start () {
        boisko = FindObjectOfType<Boisko>();
        gameKon = FindObjectOfType<GameKontroler>();
        generator = FindObjectOfType<Generator>();
        gracz = FindObjectOfType<Gracz>();
        panelInfo = GameObject.Find("Panel Info");

        // The flag, premium currency and score labels are looked up as named children of the info
        // panel, so renaming them in the scene breaks this lookup.
        Image flaga = panelInfo.transform.FindChild("Flaga").GetComponent<Image>();
        flaga.sprite = GameKontroler.PodajFlageKraju();

        Text walutPremium = panelInfo.transform.FindChild("WalutPremium").GetComponent<Text>();
        walutPremium.text = GameKontroler.PodajWaluteprmium().ToString();

        Text wynik = panelInfo.transform.FindChild("Wynik").GetComponent<Text>();
        wynik.text = GameKontroler.PodajPunktyXMnoznik();

        panelStart = GameObject.Find("Panel Start");
        panelPorazki = GameObject.Find("Panel Porazki");

        przyJeszczeRaz = panelPorazki.transform.FindChild("Jeszcze Raz").gameObject;

        przyKontynuuj = panelPorazki.transform.FindChild("Kontynuuj").gameObject;
        pokazAd = panelPorazki.transform.FindChild("Pokaz Add").gameObject;
        // With Level below 1 only the retry button stays visible on the defeat panel; from Level 1
        // up, retry is hidden and continue plus the ad button remain.
        if (GameKontroler.Level < 1) {
            przyKontynuuj.SetActive(false);
            pokazAd.SetActive(false);
        } else {
            przyJeszczeRaz.SetActive(false);
        }
        // GameObject.Find only returns active objects, so both panels are looked up while still
        // active and switched off afterwards; the cached references stay valid.
        panelPorazki.SetActive(false);

        panelGola = GameObject.Find("Panel Gola");
        panelGola.SetActive(false);
        muzyka = GameObject.Find("Muzyka").GetComponent<AudioSource>();
        dzwiekWygrana = GameObject.Find("DzwiekWygrana").GetComponent<AudioSource>();
        dzwiekPrzegrana = GameObject.Find("DzwiekPrzegrana").GetComponent<AudioSource>();

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Mecz", "Level" + GameKontroler.Level, GameKontroler.PodajWynik());
       

    }    

    /// <summary>
    /// Stops generation, pauses field and goal, and sets the prototyp flag on every Przeciwnik
    /// currently in the scene; ResumeGame undoes each step.
    /// </summary>
    public void PauseGame() {
        boisko.Pause = true;
        bramka.Pause = true;
        generator.WstrzymajGeneracje();

        Przeciwnik[] przeciwnicy = FindObjectsOfType<Przeciwnik>();
        foreach (var przec in przeciwnicy) {
            przec.prototyp = true;
        }

    }

    public void ResumeGame() {
        boisko.Pause = false;
        bramka.Pause = false;
        // Nothing in Start begins generation or the run, so the first call here, from the start
        // panel, is what starts play.
        generator.GenerujLinie();
        gracz.ZacznijBieg();
        Przeciwnik[] przeciwnicy = FindObjectsOfType<Przeciwnik>();
        foreach (var przec in przeciwnicy) {
            przec.prototyp = false;
        }

    }

    public void OnPanelStartClick()
    {
        Debug.Log("Start Panel Clicked");
        panelStart.SetActive(false);
        muzyka.Play();        
        ResumeGame();
    }

    public void KoniecGry(string powod)
    {
        muzyka.Stop();
        dzwiekPrzegrana.Play();
        panelPorazki.SetActive(true);
        // Scales the panel to full size over one second from whatever scale it has in the scene.
        LeanTween.scale(panelPorazki, new Vector3(1, 1, 1), 1);
        PauseGame();
        // The reason label is found by name at the moment of defeat, after the panel has been
        // switched on.
        Text powodText = GameObject.Find("Powod").GetComponent<Text>();
        powodText.text = powod;

    }

    public void Gol() {
        dzwiekWygrana.Play();
        GameKontroler.Gol();        
        gameKon.PokazGoalPopup();
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Mecz", "Level" + GameKontroler.Level, GameKontroler.PodajWynik());
    }

    public void PokazPanelGola() {
        panelGola.SetActive(true);
        LeanTween.scale(panelGola, new Vector3(1, 1, 1), 1);
        GameObject.Find("WynikKoncowy").GetComponent<Text>().text = GameKontroler.PodajPunktyXMnoznik().ToString();
        CzyBylBonusZaPierszaSmierc();
    }

    /// <summary>
    /// Stays true until KoniecGry activates the defeat panel, then becomes false.
    /// </summary>
    public bool CzyBiegTrwa() {
        return !panelPorazki.activeSelf;
    }

    /// <summary>
    /// When nothing is stored under the key yet, it stores a marker, saves prefs immediately,
    /// grants 200 premium currency, shows a popup and returns false; every later call returns true.
    /// This gives the bonus once per device.
    /// </summary>
    private bool CzyBylBonusZaPierszaSmierc() {


        if (PlayerPrefs.GetString("BonusZaSmierc", string.Empty) == string.Empty) {
            PlayerPrefs.SetString("BonusZaSmierc", "BonusZaSmierc");
            PlayerPrefs.Save();
            GameKontroler.DodajWalutePremium(200);
            gameKon.PokazStarPopup(200.ToString(),"Bonus for fist game!");
            return false;
        }
        return true;
    }
}
