/*
 * Runs the shot-at-goal minigame. CzasNaStrzal, started by the player's collision, runs once per
 * instance. It stops the player, shows and scales the panel, pauses the match and trims the
 * buttons to the level's count. It can also send buttons moving between escape points, disable
 * some, and schedule KoniecCzasu. OnGolPress counts presses and enables another button, and
 * sprawdzWynik shoots when every button is pressed or ends the game on timeout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;



public class KontrolerBramki : MonoBehaviour 
{
	Bramka bramka;
	Boisko boisko;
	GameObject panelBramki;
	MeczKontroler mecz;
	Pilka pilka;
	GameObject bramkarz;
	Gracz gracz;

	SzybkiPrzycisk[] przyciski;

	/// <summary>
	/// Escape points no moving button is heading to; each button holds its target in punkDocelowy,
	/// and the swaps keep the two sets apart.
	/// </summary>
	List<PunktUcieczki> wolnePunktyUcieczki = new List<PunktUcieczki>();
	PunktUcieczki[] punktyUcieczki;

	 int wcisnietePrzyciski = 0;


	Level level;


	/// <summary>
	/// Once set, later "CzasNaStrzal" collisions do nothing.
	/// </summary>
	bool poStrzale;
	public const float CZAS_NA_STRZAL = 4f;


	void Awake()
	{
		bramkarz = GameObject.Find("Bramkarz");
	}
	
	void Start()
	{

		gracz = FindObjectOfType<Gracz>();
		pilka =  FindObjectOfType<Pilka>();
		mecz = FindObjectOfType<MeczKontroler>();
		boisko = FindObjectOfType<Boisko>();
		bramka = FindObjectOfType<Bramka>();
		panelBramki = GameObject.Find("Panel Bramki");
		level = Generator.PodajAktualnyLevel();
		przyciski = panelBramki.GetComponentsInChildren<SzybkiPrzycisk>();

		punktyUcieczki = panelBramki.transform.GetComponentsInChildren<PunktUcieczki>();

		wolnePunktyUcieczki.AddRange(punktyUcieczki);

		panelBramki.SetActive (false);
	}	

	public void CzasNaStrzal()
	{
		Debug.Log("CZAS NA STRZAL !!");

		if(poStrzale)
			return;

		poStrzale = true;

		gracz.ZatrzymajBieg();
        
		panelBramki.SetActive (true);
		
		LeanTween.scale(panelBramki, new Vector3(1,1,1), 0.1f);

		mecz.PauseGame ();

		// Deactivates random buttons until the count matches; GetComponentsInChildren skips
		// inactive objects, so re-querying shrinks the array.
		if(level.LiczbaPrzyciskow != przyciski.Length)
		{
			while(level.LiczbaPrzyciskow != przyciski.Length)
			{
				var przy =  przyciski[UnityEngine.Random.Range(0, przyciski.Length-1)];

				przy.gameObject.SetActive(false);
				przyciski = panelBramki.GetComponentsInChildren<SzybkiPrzycisk>();
			}

		}

		foreach(var p in przyciski)
		{
			p.SetCzasNaStrzal(level.CzasNaStrzal);
		}


		//Przyciski poruszaja sie
		if(level.SzybkoscRuchu > 1)
		{
			foreach(var p in przyciski)
			{
				int losowyPunkt = UnityEngine.Random.Range(0, wolnePunktyUcieczki.Count);
				Debug.Log("Dupa: " + losowyPunkt);
				
				var punkt = wolnePunktyUcieczki[losowyPunkt];
				
				p.punkDocelowy = punkt;

				wolnePunktyUcieczki.Remove(punkt);
				
				float d = Vector3.Distance(p.gameObject.transform.position, punkt.transform.position);

				// The button is passed to the completion callback, so PoruszajDalej keeps chaining
				// moves for that button.
				LeanTween.move(p.gameObject, punkt.transform.position,d/level.SzybkoscRuchu).setOnComplete( (object value) =>
             		{
            				PoruszajDalej(value);
           			}, p);
			}


		}

		//Przyciski wylaczaja sie

		if(level.LiczbaAktywnychPrzciskow < level.LiczbaPrzyciskow)
		{
			// Random indexes can repeat, so the number disabled can be below the difference.
			for(int i=0; i < level.LiczbaPrzyciskow - level.LiczbaAktywnychPrzciskow;i++)
			{
				var index = UnityEngine.Random.Range(0, przyciski.Length);
				przyciski[index].SetEnabled(false);
			}
		}

		foreach(var p in przyciski)
		{
			if(p.IsEnabled())
				p.SetEnabled(true);
		}

		Invoke("KoniecCzasu",level.CzasNaStrzal);
	}

	public void PoruszajDalej(object p)
	{
		SzybkiPrzycisk przycisk = p as SzybkiPrzycisk;
		if(przycisk != null)
		{
			Debug.Log("Punkty Ucieczki: " + wolnePunktyUcieczki.Count);

			int losowyPunkt = UnityEngine.Random.Range(0, wolnePunktyUcieczki.Count);
			var punkt = wolnePunktyUcieczki[losowyPunkt];
			
			// Takes a free point and returns the button's old target, so the free list keeps its
			// size.
			wolnePunktyUcieczki.Remove(punkt);
			wolnePunktyUcieczki.Add(przycisk.punkDocelowy);
			
			
			przycisk.punkDocelowy = punkt;
			
			float d = Vector3.Distance(przycisk.gameObject.transform.position, punkt.transform.position);
			
			
			LeanTween.move(przycisk.gameObject, punkt.transform.position,d/level.SzybkoscRuchu).setOnComplete( (object v) =>
           		{
          				PoruszajDalej(v);
         			}, p);
		}
	}
	
	void SchowajPanelBramki()
	{
		LeanTween.scale(panelBramki, new Vector3(0,0,0), 0.1f);
		panelBramki.SetActive(false);
	}
	
	public void KoniecCzasu()
	{
		sprawdzWynik(true);
	}

	public void OnGolPress()
	{
		
		wcisnietePrzyciski++;

		//Odpal nowy przycisk

		foreach(var p in przyciski)
		{
			// Enables the first active but disabled button, so one more target opens after each
			// press.
			if(p.gameObject.activeSelf && !p.IsEnabled())
			{
				p.SetEnabled(true);
				break;
			}
		}

		sprawdzWynik(false);	
	}

	void sprawdzWynik(bool PoCzasie)
	{
		// Success needs presses equal to the number of active buttons; cancelling KoniecCzasu
		// keeps a late timeout from also failing the shot.
		if(wcisnietePrzyciski == przyciski.Length)
		{
			//Wszystkie przyciski wcisniete
			CancelInvoke("KoniecCzasu");
			
			SchowajPanelBramki();
			
			pilka.StrzelDoBramki();
			
			SkeletonAnimation skeletonAnimation = bramkarz.GetComponent<SkeletonAnimation>();
			
			skeletonAnimation.state.SetAnimation(0, "akcja",false);
		}
		else if(PoCzasie)
		{
			SchowajPanelBramki();
			mecz.KoniecGry("Pudło! Za późno!");

			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent
				(GameAnalyticsSDK.GAProgressionStatus.Fail, "Mecz", "Level" + GameKontroler.Level, "Bramkarz Obronil!", GameKontroler.PodajWynik());
			
		}
	}

	void Kontynuacja()
	{
		FindObjectOfType<GameKontroler>().Kontynuuj();
	}
}
