/*
 * Central game controller that chooses the player's country, keeps the score, stores persistent
 * values and drives scene loads and popups. Awake picks the active country from the saved name,
 * then the system language, then DOM_KRAJ. Score and multiplier live in static fields, so they
 * carry across scenes until they are cleared. Premium currency, best score, country and skin are
 * stored in PlayerPrefs. Scene loads show a loading popup first. Only one popup exists at a time,
 * held in aktywnyPopup, which the hide coroutines animate and then release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using GameAnalyticsSDK;

public class GameKontroler : MonoBehaviour
{








    /// <summary>
    /// PlayerPrefs returns this when nothing has been saved under KLUCZ_KRAJU.
    /// </summary>
    public const string BRAK_KRAJU = "BRAK";
    public const string KLUCZ_KRAJU = "KRAJ";
    public const string DOM_KRAJ = "Germany";
    /// <summary>
    /// The lookups by name fall back to the first entry, so they need this list to be non-empty.
    /// </summary>
    public List<Kraj> Kraje = new List<Kraj>();

    /// <summary>
    /// Static, so the value persists across scene loads and is shared by every instance.
    /// </summary>
    private static Kraj aktywnyKraj;
    private static Kraj wrogiKraj;

    //Dodatkowe obiekty pokazywane na poszczegolnych poziomach
    public GameObject infoPopup;
    /// <summary>
    /// The single popup currently shown; null means a new popup may be created.
    /// </summary>
    GameObject aktywnyPopup;
    public GameObject goalPopup;
    public GameObject starPopup;
    public GameObject pointsPopup;
    public GameObject loadingBar;
    
    /// <summary>
    /// The score is punkty times mnoznik, and each goal raises both by one. For example, three
    /// goals give 3x3 = 9.
    /// </summary>
    private static int punkty =0;
    private static int mnoznik;


    public static int Level = 0;
    public static int ZakresRuchu = 4;
    public static int LiczbaPrzeciwnikow = 11;
    public const float SZYBKOSC_KROKU = 0.33f;
    /// <summary>
    /// Boisko reads this in its Start, so a new value only affects rotators that start afterwards.
    /// </summary>
    public static float Szybkosc = 1;

    public GameObject przyKontuuj;
        
        

    
    /// <summary>
    /// Resolves the country in three stages: the saved name, then the system language, then
    /// DOM_KRAJ. Within each stage, the first match in list order wins.
    /// </summary>
    void Awake()
    {


        
        
        aktywnyKraj =null;
        string kraj = PlayerPrefs.GetString(KLUCZ_KRAJU, BRAK_KRAJU);

        if (aktywnyKraj == null) { 
        foreach (Kraj item in Kraje)
        { 
            if(item.Nazwa == kraj)
                {
                    aktywnyKraj = item;
                    break;
                }
        }
        }
        if (aktywnyKraj == null)
        {
            SystemLanguage jezykSystemu = Application.systemLanguage;
            foreach (Kraj item in Kraje)
            {
                if (item.language == jezykSystemu)
                {
                    aktywnyKraj = item;
                    break;
                }
            }

        }

        if (aktywnyKraj == null)
        {
            foreach (Kraj item in Kraje)
            {
                if (item.Nazwa == DOM_KRAJ)
                {
                    aktywnyKraj = item;
                    break;
                }
            }
        }

        // If nothing matched, aktywnyKraj stays null and only an error is logged.
        if (aktywnyKraj == null)
        {
            Debug.LogError("Bledny domyslny kraj: Germany");
        }

        // Refreshes the premium-currency label, but only when the scene has an object named
        // WalutPremium.
        GameObject obWalut = GameObject.Find("WalutPremium");
        if (obWalut != null)
        {
           Text txtMenu = obWalut.GetComponent<Text>();
           txtMenu.text = PodajWaluteprmium().ToString();
        }
    }
  
    /// <summary>
    /// Clears the level and score before loading the game scene.
    /// </summary>
    public void NowaGra()
    {
        Reset();

        StartCoroutine(LadujPoziomAsynchronicznie("Prototyp.0.2"));

    }

    public void Testuj()
    {
           StartCoroutine(LadujPoziomAsynchronicznie("Prototyp.0.2"));
    }

    public  void Reset()
    {
        GameKontroler.Level = 0;
        GameKontroler.punkty = 0;
        GameKontroler.mnoznik = 0;
    }
    public void Kontynuuj()
    {
       
        // Level is capped at Stale.MAX_LEVEL, so at the cap the same level loads again.
        if (Level < Stale.MAX_LEVEL) { 
            Level++;
        }
        StartCoroutine(LadujPoziomAsynchronicznie("Prototyp.0.2"));

    }

    public void PoziomOdNowa()
    {


       // Reloads build index 1 synchronously and leaves Level and the score untouched.
       SceneManager.LoadScene(1);

    }

    public void PoziomOdNowaZaKase()
    {

        // The 50 stars are deducted inside this call, before the reload, and the spend is reported
        // to analytics as a sink.
        bool czyGraczMaPieniadze = GameKontroler.PobierzWalutePremium(50);
        //pobieste z magazynu

        if (czyGraczMaPieniadze)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Stars", 50f,"Wznowienie", "Wznowienie");
            this.PoziomOdNowa();
           
            
           
        }
        else
        {
            PokazInfoPopup("You don't have enough Stars.");
        }
    }
	 public void Sklep()
	{
        StartCoroutine(LadujPoziomAsynchronicznie("Sklep"));
              
	}
	
	 public  void Ranking()
	{
        StartCoroutine(LadujPoziomAsynchronicznie("Ranking"));
	}
	
	

    public void PrzygotujDoKontynuacji()
    {
        if (przyKontuuj != null)
        {
            przyKontuuj.SetActive(true);
        }

    }

    public void MainMenu()
    {
        // The score is sent to the ranking before WyczyscWynik, because clearing first would send
        // zero.
        RankingKontroler.UstawDodanePunkty(GameKontroler.PodajNazweKraju(), GameKontroler.PodajWynik());
        WyczyscWynik();
        SceneManager.LoadScene("MainMenu");
    }

    public void Porazka()
    {
        // With mnoznik at zero, PodajWynik reports raw punkty. For example, 4 goals give 4 instead
        // of 16.
        GameKontroler.mnoznik = 0;
        this.MainMenu();
    }


    public void KoniecGry()
    {
        Application.Quit();
    }

	
	public void WybierzeFlage()
	{
        StartCoroutine(LadujPoziomAsynchronicznie("WyborKraju"));


    }

    public static void UstawKraj(string nazwa)
    {
        PlayerPrefs.SetString(KLUCZ_KRAJU, nazwa);
        PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Shows the loading popup first. Yielding the AsyncOperation resumes the coroutine after
    /// loading completes, so the loop body normally runs once.
    /// </summary>
    IEnumerator LadujPoziomAsynchronicznie(string levelName)
    {
        PokazLoadingBar();

        AsyncOperation operation = SceneManager.LoadSceneAsync(levelName);

        while (!operation.isDone)
        {
             yield return operation;
             Debug.Log("loading progress: " + operation.progress);
           
        }
        Debug.Log("load done");
    }

    public void BioreToCoJest() {

        // This is the raw product, so it is zero whenever mnoznik is zero, unlike PodajWynik. It
        // is stored as the best score only if it beats the saved one, and MainMenu then sends
        // PodajWynik to the ranking.
        int noweScore = punkty * mnoznik;
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "Gracz Odpuszcza", "Level " + GameKontroler.Level, noweScore);

        if (noweScore > PodajNeajlepszyWynik()) {
            NowyWynik(noweScore);
        }

        this.MainMenu();

    }

    public static void Gol()
    {
        // Both values rise together, so n goals give a score of n*n, and the "Wynik" label shows
        // it as "nxn".
        GameKontroler.punkty += 1;
        GameKontroler.mnoznik += 1;

        GameObject obiektTablicy = GameObject.Find("Wynik");
        if (obiektTablicy != null) {
            Text txtMenu = obiektTablicy.GetComponent<Text>();
            txtMenu.text = PodajPunktyXMnoznik();
        }
    }

    public static string PodajPunktyXMnoznik()
    {

        return GameKontroler.PodajPunkty() +  "x"  + GameKontroler.PodajMnoznik();
        
        
    }

    public static int PodajWynik()
    {

        // A zero multiplier falls back to punkty. For example, 3 and 0 give 3, while 3 and 3 give
        // 9.
        if (GameKontroler.PodajMnoznik() == 0)
        {
            return GameKontroler.PodajPunkty();
        }
        return GameKontroler.PodajPunkty() * GameKontroler.PodajMnoznik();

    }

    public static int PodajPunkty()
    {

        return punkty;
    }

    public static int PodajMnoznik()
    {
        return mnoznik;
    }
    public static void WyczyscWynik()
    {
        GameKontroler.punkty = 0;
        GameKontroler.mnoznik = 0;
    }

    public static string PodajNazweKraju()
    {
        
        return aktywnyKraj.Nazwa;

    }

    public static Kraj PodajKrajGracza()
    {
        return aktywnyKraj;
    }

    /// <summary>
    /// A linear search by name. An unknown name returns the first entry's flag, and an empty list
    /// throws.
    /// </summary>
    public Sprite PodajFlageKraju(string nazwa)
    {
        foreach (Kraj item in Kraje)
        {
            if (item.Nazwa == nazwa)
            {
                return item.Flaga;
            }
        }
        //domyslny Kraj
        return Kraje[0].Flaga;

    }

    public string PodajOficjanlaNazweKraju(string nazwa)
    {
        foreach (Kraj item in Kraje)
        {
            if (item.Nazwa == nazwa)
            {
                return item.NazwaOficjalna;
            }
        }
        //domyslny Kraj
        return Kraje[0].NazwaOficjalna;
    }

    public static Sprite PodajFlageKraju()
    {

        return aktywnyKraj.Flaga;

    }

    public static void UstawAktywnySkinGracza(string nazwa)
    {
        // Stored under its own key; PodajAktwynySkinGracza returns an empty string when it was
        // never set.
        PlayerPrefs.SetString("AKTWNY_SKIN", nazwa);
        PlayerPrefs.Save();
    }

    public static string PodajAktwynySkinGracza()
    {
        return PlayerPrefs.GetString("AKTWNY_SKIN", string.Empty);
    }
    
    
    /// <summary>
    /// Drawn lazily on first use, then kept in a static field until LosujWrogiKraj is called again.
    /// </summary>
    public Kraj PodajWrogiKraj()
    {
        if (wrogiKraj == null)
        {
            LosujWrogiKraj();
        }
        return wrogiKraj;
    }

    /// <summary>
    /// Draws again until the result differs from aktywnyKraj, so Kraje needs at least one other
    /// entry or the loop does not end.
    /// </summary>
    public void LosujWrogiKraj()
    {

        do
        {

            // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
            // Count-1.
            wrogiKraj = Kraje[UnityEngine.Random.Range(0, Kraje.Count)];
        }
        while (wrogiKraj == aktywnyKraj);
    }





    public static bool PobierzWalutePremium(int ile)
    {
        // For example, with a balance of 40 and ile 50, the method returns false and the balance
        // is unchanged.
        if (PodajWaluteprmium() >= ile)
        {
            DodajWalutePremium(-ile);
            return true;
        }
        return false;
        
    }

    public static void DodajWalutePremium(int ile)
    {
        // A negative ile subtracts from the balance, and this method sets no lower bound. It also
        // refreshes the WalutPremium label when one exists.
        PlayerPrefs.SetInt("KLUCZ_PREMIUM", PodajWaluteprmium() + ile);
        
        PlayerPrefs.Save();


        GameObject obWalut = GameObject.Find("WalutPremium");
        if (obWalut != null)
        {
            Text txtMenu = obWalut.GetComponent<Text>();
            txtMenu.text = PodajWaluteprmium().ToString();
        }
    }

    public void TestowaKasa()
    {
        DodajWalutePremium(25);
    }

    public static int PodajWaluteprmium()
    {
        return PlayerPrefs.GetInt("KLUCZ_PREMIUM", 0);
    }

    public static int PodajNeajlepszyWynik()
    {
        return PlayerPrefs.GetInt("KLUCZ_SCORE", 0);
    }

    public static bool NowyWynik(int ile)
    {
        // Writes only when the new score is strictly greater, and returns whether it was saved.
        if (PodajNeajlepszyWynik() < ile)
        {
            PlayerPrefs.SetInt("KLUCZ_SCORE", ile);
            PlayerPrefs.Save();
            return true;
        }
        return false;

    }
    #region ListaTekstow na pooziomach

    public void PokazLoadingBar()
    {
        // Ignored if another popup is still active.
        pokazPopup(loadingBar.gameObject, "Loading ...",string.Empty,null);
    }

    

    public void UkryjLoadingBar()
    {
        UsunPopup();
    }

    public void PokazInfoPopup(string text)
    {
        pokazPopup(infoPopup, text,string.Empty,null);
        // Stays visible for one second, then fades and is removed.
        StartCoroutine(UkryjInfoPopup());
    }

    public void PokazStarPopup(string punkty, string opis)
    {
        pokazPopup(starPopup, "+" + punkty, opis ,null);
        // Starts at zero scale and grows while turning two full turns in one second.
        aktywnyPopup.transform.localScale = new Vector3(0, 0, 0);
        LeanTween.rotate(aktywnyPopup, new Vector3(0, 0, 720), 1f);
        LeanTween.scale(aktywnyPopup, new Vector3(1, 1, 1), 1f);
       
        StartCoroutine(UkryjPointsPopup());
    }



    public void PokazGoalPopup()
    {
        pokazPopup(goalPopup, string.Empty, string.Empty,null);
        aktywnyPopup.transform.localScale = new Vector3(0, 0, 0);
        
        LeanTween.scale(aktywnyPopup, new Vector3(1, 1, 1), 1f);
        LeanTween.rotateLocal(aktywnyPopup, new Vector3(0, 0, 720) , 1f);
        // UkryjGoalsPopup later shrinks this popup and opens the goal panel.
        StartCoroutine(UkryjGoalsPopup());

    }

    public void PokazPointsPopup(string punkty, Kraj kraj)
    {
        // A non-null kraj puts its flag on the popup's root Image.
        pokazPopup(pointsPopup, "+" + punkty, string.Empty, kraj);
        aktywnyPopup.transform.localScale = new Vector3(0, 0, 0);
        LeanTween.rotate(aktywnyPopup, new Vector3(0, 0, 720), 1f);
        LeanTween.scale(aktywnyPopup, new Vector3(1, 1, 1), 1f);
        StartCoroutine(UkryjPointsPopup());
    }


    private void pokazPopup(GameObject popup, string punkty, string opis, Kraj kraj ) {
        GameObject canvas = GameObject.Find("Canvas");
        // Only one popup exists at a time. While aktywnyPopup is set, a new request is ignored and
        // the caller's tweens act on the popup already shown. Without a Canvas, aktywnyPopup stays
        // null and callers that touch it throw.
        if (canvas != null && aktywnyPopup == null)
        {
            aktywnyPopup =
                Instantiate(popup);

            aktywnyPopup.transform.SetParent(canvas.transform, false);

            Transform tp;
            // The "Text" child gets the punkty string and the "Opis" child gets the description; a
            // missing child is skipped.
            tp = aktywnyPopup.transform.FindChild("Text");
            if (tp != null)
            {
                Text txt = tp.GetComponentInChildren<Text>();
                if (txt != null)
                {
                    txt.text = punkty;
                }
            }
            tp = aktywnyPopup.transform.FindChild("Opis");
            if (tp != null)
            {
                Text description = tp.GetComponentInChildren<Text>();
                if (description != null)
                {
                    description.text = opis;
                }
            }

            if (kraj != null)
            {
                Image fp = aktywnyPopup.GetComponent<Image>();
                fp.sprite = kraj.Flaga;
            }

           
        }

    }

    IEnumerator UkryjInfoPopup()
    {
      
        yield return new WaitForSeconds(1);
        // Fades over 3 seconds, then UsunPopup clears aktywnyPopup so the next popup can appear.
        LeanTween.alpha(aktywnyPopup.transform as RectTransform, 0f, 3F).onComplete = UsunPopup;

        // The label's text fades in parallel over the same three seconds.
        Text textComp = aktywnyPopup.GetComponentInChildren<Text>();
        LeanTween.alphaText(textComp.gameObject.transform as RectTransform, 0f, 3F);

    }

    IEnumerator UkryjGoalsPopup()
    {
        yield return new WaitForSeconds(3);
        // Destroy acts on the object passed as a parameter, so it still removes this popup after
        // aktywnyPopup is cleared below.
        LeanTween.scale(aktywnyPopup, new Vector3(0, 0, 0), 1f).setOnComplete(o => Destroy((GameObject)o), aktywnyPopup);
        LeanTween.rotate(aktywnyPopup, new Vector3(0, 0, -720), 1f);
        // Released at once, so the goal panel's popups show while this one shrinks.
        aktywnyPopup = null;
        // Requires a MeczKontroler in the scene.
        MeczKontroler mecz = FindObjectOfType<MeczKontroler>();
        mecz.PokazPanelGola();
    }

    IEnumerator UkryjPointsPopup()
    {
        // Timeline: one second, then a burst of 50 particles, two more seconds, the particles
        // hidden, then a one-second spin and shrink before UsunPopup runs.
        yield return new WaitForSeconds(1);
        ParticleSystem particle = aktywnyPopup.GetComponentInChildren<ParticleSystem>();
        if (particle != null) {
            particle.Emit(50);
        }
        yield return new WaitForSeconds(2);
        if (particle != null)
        {
            particle.gameObject.SetActive(false);
        }

        LeanTween.rotate(aktywnyPopup, new Vector3(0, 0, -720), 1f).onComplete = UsunPopup;
        LeanTween.scale(aktywnyPopup, new Vector3(0, 0, 0), 1f);
    }

    void UsunPopup()
    {
        // Clearing the slot lets pokazPopup create the next popup.
        Destroy(aktywnyPopup);
        aktywnyPopup = null;
    }

    #endregion
}
