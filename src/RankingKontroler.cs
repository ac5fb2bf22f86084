/*
 * Fills the country ranking list and sends points queued for a country. UstawDodanePunkty stores a
 * country and points in static fields, which survive scene loads. Start sends those points,
 * requests the ranking and starts a 5-second timeout. OnRankingLoaded cancels the timeout and
 * builds one row per record, marking the queued country's row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets;
using GameAnalyticsSDK;

public class RankingKontroler : MonoBehaviour {

    public GameObject wpisRankingu;
    public GameObject scrollViewContent;

    /// <summary>
    /// Pending country and points; they are cleared only after being shown, either here in Start or
    /// on the matching ranking row.
    /// </summary>
    private static string NazwaKraju = string.Empty;
    private static int DodanePunkty;
    private RankingClient rankingClient;
    private GameKontroler gameKon;

    // Use this for initialization
    void Start () {

        gameKon = FindObjectOfType<GameKontroler>();
        rankingClient = FindObjectOfType<RankingClient>();

        // If either template or content is unassigned, no request is made, so the timeout below
        // fires after 5 seconds.
        if (wpisRankingu != null && scrollViewContent != null) {
            rankingClient.GetRanking(OnRankingLoaded);
        }

        if (!string.IsNullOrEmpty(NazwaKraju) && DodanePunkty > 0) {
            // The first argument is always the literal "UNKNOWN"; the result only reaches the log
            // through OnPointAdded.
            rankingClient.AddPoints(OnPointAdded, "UNKNOWN", NazwaKraju, DodanePunkty);
            gameKon.PokazPointsPopup(DodanePunkty.ToString(), GameKontroler.PodajKrajGracza());

            GameObject punkty = GameObject.Find("PunktyDlaKraju");
            // Pending values are cleared here only when a PunktyDlaKraju object exists; otherwise
            // they are kept so the ranking row can show them.
            if (punkty != null) {
                NazwaKraju = string.Empty;
                DodanePunkty = 0;
            }

        }

        gameKon.PokazLoadingBar();
        Invoke("loadinTimeout", 5);

        GameAnalytics.NewDesignEvent("Ranking");

    }

    void OnPointAdded(string error) {
        if (string.IsNullOrEmpty(error)) {
            Debug.Log("Udalo sie wyslac wyniki!");
        }
        else {
            Debug.LogError("Blad dodania wyniku: "+error);
        }
    }

    // Update is called once per frame
    void Update () {

        // GetKey is true on every frame the key is held, so MainMenu can be requested repeatedly
        // until the scene changes.
        if (Input.GetKey(KeyCode.Escape))
        {
            gameKon.MainMenu();
            return;
        }
    }

    public static void UstawDodanePunkty (string nazwaKraju,int punkty) {
        NazwaKraju = nazwaKraju;
        DodanePunkty = punkty;
    }

    public void OnRankingLoaded(List<RankingClient.RekordKraju> ranking, string error) {

        // A reply, even one with an error, cancels the timeout, so the failure popup appears only
        // when no reply arrives within 5 seconds.
        CancelInvoke("loadinTimeout");
        gameKon.UkryjLoadingBar();
        
        // The count is only read when error is empty; an error or an empty list leaves the content
        // without rows.
        if (string.IsNullOrEmpty(error) && ranking.Count > 0) {

            Debug.Log("Mamy Ranking");

            for (int i = 0; i < ranking.Count; i++) {

                var rekord = ranking[i];

                GameObject wpis = Instantiate(wpisRankingu);
                if (wpis != null) {
                     wpis.SetActive(true);
                     // Positions come from list order: the record at index 0 shows as "1".
                     wpis.transform.FindChild("Numer").GetComponent<Text>().text = (i + 1).ToString();
                     wpis.transform.FindChild("Nazwa").GetComponent<Text>().text = gameKon.PodajOficjanlaNazweKraju(rekord.NazwaKraju);
                     wpis.transform.FindChild("Punkty").GetComponent<Text>().text = rekord.Punkty.ToString();
                     wpis.transform.FindChild("Flaga").GetComponent<Image>().sprite = gameKon.PodajFlageKraju(rekord.NazwaKraju);

                     Debug.Log((i + 1).ToString() + " : " + rekord.NazwaKraju);

                    // For the queued country, the points column shows the added points, e.g.
                    // "+50", instead of the total. Clearing the values here marks only one row.
                    if (NazwaKraju == rekord.NazwaKraju) {
                        wpis.transform.FindChild("Punkty").GetComponent<Text>().text = "+" + DodanePunkty;
                        NazwaKraju = string.Empty;
                        DodanePunkty = 0;
                    }           
                                     
                     // Passing false keeps the row's local layout values instead of preserving its
                     // world position under the new parent.
                     wpis.transform.SetParent(scrollViewContent.transform,false);
                }
            }
        }
    }

    /// <summary>
    /// Shows a connection message, then returns to the main menu after another 5 seconds.
    /// </summary>
    void loadinTimeout() {
        gameKon.UkryjLoadingBar();
        gameKon.PokazInfoPopup("Could not connect to server. Please make sure you have internet connection and try again later");
        Invoke("wrocDoMenu", 5);
    }

    void wrocDoMenu() {
        gameKon.MainMenu();
    }

    
}
