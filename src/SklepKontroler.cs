/*
 * Shop screen where the horizontal scrollbar picks a Zawodnik and OnScrollValueChange shows
 * exactly one of the choose, rate or buy buttons for it. Ownership is kept in PlayerPrefs as a key
 * holding its own Imie, and Napoleon unlocks by rating the game instead. KupZawodnika spends Stars
 * then refreshes the view, and UstawSkinGracza activates an unlocked skin and starts a new game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GameAnalyticsSDK;

public class SklepKontroler : MonoBehaviour {

	public List<Zawodnik> zawodnicy = new List<Zawodnik>();
	private ScrollRect scrollView;
	private Button kupZawodnika;
	private Button wybierzZawodnika;
	private Button ocenApke;
	private Text cena;
	private Zawodnik zawodnik;
	private Button karta;
	private Text labelNazwa;

	private GameKontroler gameKon;

	// Use this for initialization
	void Start () {
		kupZawodnika = GameObject.Find("ShopKup").GetComponent<Button>();
		wybierzZawodnika = GameObject.Find("ShopWybierz").GetComponent<Button>();
		ocenApke = GameObject.Find("RateUs").GetComponent<Button>();
		cena = GameObject.Find("Cena").GetComponent<Text>();
		
		scrollView = FindObjectOfType<ScrollRect>();
		gameKon = FindObjectOfType<GameKontroler>();

		// Runs once so the buttons match the initial scroll position before any scroll event
		// arrives.
		OnScrollValueChange();

		GameAnalytics.NewDesignEvent ("Sklep");
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape)) 
		{
			gameKon.MainMenu();
		}
	}

	public void OcenGre()
	{
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.euro.runner");
		PlayerPrefs.SetString("GraOceniona", "GraOceniona");
	}

	public bool CzyGraOceniona()
	{
		// The flag is set in OcenGre as soon as the store page is opened.
		return PlayerPrefs.GetString("GraOceniona", string.Empty) == "GraOceniona";
	}

	public void OnScrollValueChange()
	{
		// Restores the previously selected card's black label and greyed disabled colour before
		// the new card is looked up.
		if(karta != null)
		{
			labelNazwa.color = Color.black;
			ColorBlock cb = karta.colors;
			cb.disabledColor = new Color(0.4f, 0.4f, 0.4f, 0.4f);
			karta.colors = cb;
		}
		// Maps the 0..1 value to a step: with numberOfSteps 5, value 0.5 / 0.2 gives 2, and value
		// 1 gives 5, which the clamp pulls back to the last index.
		int zawodnikIndex = (int)(scrollView.horizontalScrollbar.value / (1.0f / scrollView.horizontalScrollbar.numberOfSteps));
		if(zawodnikIndex >= zawodnicy.Count)
		{
			zawodnikIndex = zawodnicy.Count-1;
		}
		zawodnik = zawodnicy[zawodnikIndex];
		// The card is the scene object named after the player's Imie.
		karta = GameObject.Find(zawodnik.Imie).GetComponent<Button>();
		labelNazwa = karta.transform.FindChild("Imie").GetComponent<Text>();
		labelNazwa.text = zawodnik.Imie;
		Debug.Log("Wybrano zawodnika: "+zawodnik.Imie+" value: "+scrollView.horizontalScrollbar.value);
		// Free, bought, or Napoleon after rating shows choose with a white disabled colour;
		// unrated Napoleon shows rate; anything else shows buy with its price.
		if(CzyZawodnikKupiony(zawodnik.Imie) || zawodnik.cena == 0 || (zawodnik.Imie == "Napoleon" && CzyGraOceniona()))
		{
			wybierzZawodnika.gameObject.SetActive(true);
			ocenApke.gameObject.SetActive(false);
			kupZawodnika.gameObject.SetActive(false);
			ColorBlock cb = karta.colors;
			cb.disabledColor = Color.white;
			karta.colors = cb;
		}
		else if(zawodnik.Imie == "Napoleon")
		{
			wybierzZawodnika.gameObject.SetActive(false);
			ocenApke.gameObject.SetActive(true);
			kupZawodnika.gameObject.SetActive(false);
		}
		else
		{
			wybierzZawodnika.gameObject.SetActive(false);
			ocenApke.gameObject.SetActive(false);
			kupZawodnika.gameObject.SetActive(true);
			cena.text = zawodnik.cena.ToString();
		}
	}

	public static bool CzyZawodnikKupiony(string imie)
	{
		if(PlayerPrefs.GetString(imie, "nie") == imie)
		{
			return true;
		}
		return false;
	}

	public void KupZawodnika()
	{
		if(zawodnik != null && !CzyZawodnikKupiony(zawodnik.name))
		{
			if(GameKontroler.PobierzWalutePremium(zawodnik.cena))
			{
				GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Stars", zawodnik.cena, "Skin", zawodnik.Imie);
				PlayerPrefs.SetString(zawodnik.Imie, zawodnik.Imie);
				PlayerPrefs.Save();

				// Refreshes so a just-bought card switches to the choose button.
				OnScrollValueChange();
			}
			else
			{
				gameKon.PokazInfoPopup("You don't have enough Stars.");
			}
		}
	}

	public void UstawSkinGracza()
	{
		if(zawodnik != null)
		{
			if(zawodnik.cena == 0 || CzyZawodnikKupiony(zawodnik.Imie) || (zawodnik.Imie == "Napoleon" && CzyGraOceniona()))
			{
				GameKontroler.UstawAktywnySkinGracza(zawodnik.Imie);

				GameAnalytics.NewDesignEvent("Skin "+zawodnik.Imie);
				gameKon.NowaGra();
			}
		}
	}
}
