/*
 * Runs the main menu. Start shows the player's flag, sends a design event and hides the debug
 * controls outside debug builds, and Escape quits. The slider handlers write values into
 * GameKontroler statics and rewrite their labels, and the play handler sets the level from a
 * dropdown and restarts it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;


public class MainMenu : MonoBehaviour {

	GameKontroler gameKon;

	void Start()
	{

		GameObject.Find ("WybierzFlage").GetComponent<Image> ().sprite = GameKontroler.PodajFlageKraju ();

		gameKon = FindObjectOfType<GameKontroler>();

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("MainMenu");

		// Outside debug builds, the level list and test button are hidden; their handlers then
		// can't be reached from these controls.
		if(!Debug.isDebugBuild)
		{
			//Usun przyciski debugowe
			
			GameObject p = GameObject.Find("ListaPoziomow");
			if(p != null)
				p.SetActive(false);
			
			p = GameObject.Find("Testuj");
			if(p != null)
				p.SetActive(false);
		}

	}

	// Update is called once per frame
	void Update () {
		// On Android the back button reports as Escape.
		if(Input.GetKey(KeyCode.Escape))
		{
			//App close on back butto 
			Application.Quit();
			return;
		}

	}



	public void UstawSzybkosc()
	{
		GameKontroler.Szybkosc = pobierzWartosc ("Szybkosc");

		ustawWartosc ("SzybkoscLabel", GameKontroler.Szybkosc);
	}

	public void UstawLiczbePrzeciwnikow()
	{
		// The cast drops the fraction, so a slider value of 7.9 becomes 7.
		GameKontroler.LiczbaPrzeciwnikow = (int)pobierzWartosc ("LiczbaPrzeciwnikow");

		ustawWartosc ("LiczbaPrzeciwnikowLabel", GameKontroler.LiczbaPrzeciwnikow);
	}


	public void UstawZakresRuchu()
	{
		GameKontroler.ZakresRuchu = (int)pobierzWartosc ("ZakresRuchu");

		ustawWartosc ("ZakresRuchuLabel", GameKontroler.ZakresRuchu);
	}

	public void UstawPoziomGryIGraj()
	{

		// The dropdown index becomes the index that Generator uses into tablicaPoziomow.
		GameKontroler.Level = GameObject.Find ("ListaPoziomow").GetComponent<Dropdown> ().value;

		gameKon.PoziomOdNowa ();
	}

	float pobierzWartosc(string s)
	{
		return GameObject.Find (s).GetComponent<Slider> ().value;
	}

	void ustawWartosc(string s, float value)
	{
		Text t = GameObject.Find (s).GetComponent<Text> ();
		// Keeps the text up to and including the first colon. For example, "Szybkosc: 1" with
		// value 2 becomes "Szybkosc: 2"; with no colon the prefix is empty.
		string oldText = t.text.Substring (0, t.text.IndexOf (':')+1);

		t.text = oldText + " " + value.ToString ();
	}



	public static void OpenFacebook()
	{
		Application.OpenURL("https://www.facebook.com");
	}

}
