/*
 * Generates enemy lines for the current level. Awake picks the Level by GameKontroler.Level and
 * loads the first section's enemy count, and Start sums the spawn weights. Each GenerujLinie call
 * spawns enemies through GenerujPrzeciwnika until it returns false, then clears the per-line
 * lists. It then either reschedules itself after a random delay or moves to the next section;
 * after the last section it shows the goal through PokazBramke. The Level is kept in a static
 * field so other components can read it through PodajAktualnyLevel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour 
{
	public int TestowyPoziom;
	public Przeciwnik testowyPrzeciwnik;
	public int testowaLiczbaPrzeciwnikwNaSekcje;
	public Przeciwnik gwiazdka;


	public List<Level> tablicaPoziomow = new List<Level>();
	/// <summary>
	/// Static, so every Generator shares it and PodajAktualnyLevel works without an instance; it is
	/// set in Awake.
	/// </summary>
	static Level level;

	/// <summary>
	/// Sum of all Szansa weights, computed once in Start; it is the range of the weighted roll in
	/// losowyPrzeciwnik.
	/// </summary>
	int losowaSuma;

	/// <summary>
	/// Lane z values taken in the current line, one entry per 2-unit slot; every free-slot check
	/// compares against these.
	/// </summary>
	private List<Vector3> miejscaWLini = new List<Vector3>();
	/// <summary>
	/// Spawned copies in the current line; CzyJestZbytWieluWLini counts them by name.
	/// </summary>
	private List<GameObject> przeciwnicyWLini = new List<GameObject>();
	/// <summary>
	/// Enemies still to spawn in the current section; GenerujPrzeciwnika decrements it once per
	/// spawn.
	/// </summary>
	int licznik;
	int indexSekcji;
	Sekcja sekcja;

	bool poczatek;

	GameObject bramka;
	GameObject punktRespawnu;
	MeczKontroler mecz;


	void Awake()
	{
		if(Application.isEditor)
		{
			if(GameKontroler.Level == 0)
				GameKontroler.Level = TestowyPoziom;
		}
		indexSekcji = 0;
		// GameKontroler.Level is used directly as the list index; in the editor a level of 0 is
		// first replaced by TestowyPoziom.
		level = tablicaPoziomow[GameKontroler.Level];
		sekcja = level.sekcje[indexSekcji];
		licznik = sekcja.Liczba; 

		if(testowaLiczbaPrzeciwnikwNaSekcje > 0)
			if(Application.isEditor)
				licznik = testowaLiczbaPrzeciwnikwNaSekcje;

		GameKontroler.Szybkosc = level.Szybkosc;

	
	}

	//Postep od 0 do 1
	public float PodajPostep()
	{
		// Example: licznik 5 with GameKontroler.LiczbaPrzeciwnikow 20 gives 1 - 0.25 = 0.75.
		return 1f - ((float)licznik / GameKontroler.LiczbaPrzeciwnikow);
	}

	void Start() 
	{
		mecz = FindObjectOfType<MeczKontroler>();
	
		punktRespawnu = GameObject.Find ("PunktRespawnu");
	
		bramka = GameObject.Find ("Bramka");
		// The goal stays hidden until PokazBramke activates it after the last section.
		if(bramka != null)
			bramka.SetActive (false);
	
		foreach(Level.LosowyPrzeciwnik l in level.tablicaPrzeciwnikow)
		{
			losowaSuma += l.Szansa;
		}

	}


	public void GenerujLinie()
	{
		if(poczatek)
		{
			poczatek = false;
			Invoke ("GenerujLinie",2f);
		}
		
		bool powtorz = true;
		// Each pass spawns one enemy, and a true result asks for another enemy in the same line.
		while(powtorz)
		{
			powtorz = GenerujPrzeciwnika();
		}
		
		debugLinie();
		
		// Clearing here means slot and per-type checks only ever look at the line being built.
		przeciwnicyWLini.Clear();
		miejscaWLini.Clear();
		
		
		if(licznik > 0)
		{
			// The delay to the next line is a random number of seconds between the level's two
			// bounds.
			float invokeTime = UnityEngine.Random.Range(level.MinOdleglosc,level.MaxOdleglosc);
			Debug.Log("Invoke GenerujLinie: " + invokeTime);
			Invoke ("GenerujLinie",invokeTime);
		}
		else
		{

			indexSekcji++;
			// When no section is left, no further line is scheduled, and the goal appears 2
			// seconds later.
			if(level.sekcje.Count == indexSekcji)
			{
				Invoke("PokazBramke",2);
			}
			else
			{
				sekcja = level.sekcje[indexSekcji];
				licznik = sekcja.Liczba;

				if(testowaLiczbaPrzeciwnikwNaSekcje > 0)
					if(Application.isEditor)
						licznik = testowaLiczbaPrzeciwnikwNaSekcje;


				// The next section starts after a 2 second pause; GraczCzekaNaKolejnaSekcje only
				// calls GenerujLinie.
				Invoke("GraczCzekaNaKolejnaSekcje",2f);
			}

		}
	}
	
	public bool GenerujPrzeciwnika ()
	{
		
		// The counter drops before spawning, so the check below already excludes this enemy.
		licznik--;
		
		Przeciwnik przeciwnik = null;
		
		if (Application.isEditor && (testowyPrzeciwnik != null))
		{
			//Debug test
			przeciwnik = testowyPrzeciwnik;
		}
		else
		{
			przeciwnik = losowyPrzeciwnik();
		}
		
				
		GameObject tempOb = Instantiate(przeciwnik.gameObject);
		przeciwnicyWLini.Add (tempOb);
		
		tempOb.transform.position = losujPozycje(przeciwnik.Rozmiar, przeciwnik.ZaczynaZBrzegu);
		
		Przeciwnik p = tempOb.GetComponent<Przeciwnik>();

		p.name = przeciwnik.name;	//Nadaje nazwe orygialu (do zliczania)

		p.prototyp = false;	//kopie przeciwnika

		
		//Dodaj do miejsc w linii ruchy przeciwnika
		Vector3 tempV = tempOb.transform.position;
		float zetka = tempOb.transform.position.z;
		// The enemy takes Rozmiar consecutive slots upward in z. Example: z = -2 and Rozmiar 2 add
		// -2 and 0.
		while(zetka < tempOb.transform.position.z + (przeciwnik.Rozmiar*2))
		{
			tempV.z = zetka;
			miejscaWLini.Add(tempV);
			
			zetka = zetka + 2;
		}
		
		
		// Another enemy needs some left in the section, under 5 slots taken and under the level's
		// per-line cap. The roll then passes with a chance of Szansa percent; for example, 30
		// passes when r < 30000 out of 100000.
		if(licznik > 0 && miejscaWLini.Count < 5 && miejscaWLini.Count < level.LiczbaPrzeciwnikowWLini)
		{
			int r = UnityEngine.Random.Range(0, 100000);
			
			if(r < 1000*level.SzansaNakolejnegoPrzeciwnika)
			{
				return(true);
			}
			
		}
		
		return(false);
	}
	
	
	Przeciwnik losowyPrzeciwnik()
	{
		Przeciwnik p = null;

		// Star sections return the gwiazdka prefab straight away, skipping the weights and the
		// slot checks.
		if(sekcja.rodzaj == Sekcja.Rodzaj.Gwiazdki)
			return gwiazdka;


		int pr = 0;

		// The roll repeats until the enemy fits a free run of slots and is under its per-line
		// limit.
		do 
		{

			//Wybierz losowy przeciwnik
			
			int index = 0;
			int licz = 0;
			// Example: weights 3 and 1 give a sum of 4. Rolls 0 to 2 stop at index 0, and a roll
			// of 3 stops at index 1, because 3 > 3 is false but 4 > 3 is true.
			int losoweMiejsce  = UnityEngine.Random.Range(0,losowaSuma);
			
			foreach(Level.LosowyPrzeciwnik l in level.tablicaPrzeciwnikow)
			{
				licz = licz + l.Szansa;
				
				if(licz > losoweMiejsce)
				{
					break;
				}
				index++;
			}
			
			p = level.tablicaPrzeciwnikow[index].Przeciwnik;
			
			
			pr++;
			// After 101 rolls the loop stops and returns the last roll, even if it does not fit.
			if(pr > 100)
			{
				Debug.LogError("NIE MOZNA WYLOSOWAC PRZECIWNIKA");
				break;
			}

		}
		while(!CzyJestWolneMiejsce(p.Rozmiar, p.ZaczynaZBrzegu) || CzyJestZbytWieluWLini(p));
		
		return p;
	}

	//Czy jest w lini takie przeciwnika
	bool CzyJestZbytWieluWLini(Przeciwnik przeciwnik)
	{
		// A MaxLiczbaWLini of 0 means there is no limit for this type.
		if(przeciwnik.MaxLiczbaWLini == 0)
			return false;

		int licznik = 0;

		foreach(GameObject o in przeciwnicyWLini)
		{
			if(o == null)
				Debug.Log("KURWA");
			// Copies are renamed to the prefab name in GenerujPrzeciwnika, so a name match counts
			// this type.
			if(o.name == przeciwnik.gameObject.name)
			{
				licznik ++;
			}
		}


		if(licznik >= przeciwnik.MaxLiczbaWLini)
			return true;

		return false;
	}
	
	/// <summary>
	/// Scans the five lanes -4..4 in steps of 2 for rozmiar consecutive free slots; licz resets to
	/// 0 on any taken slot. Edge enemies are checked only from -4 upward and from 4 downward.
	/// Example: with rozmiar 2 and -4 taken, the first scan fails but 4 and 2 succeed.
	/// </summary>
	bool CzyJestWolneMiejsce(int rozmiar, bool naBrzegu)
	{
		int licz = 0;
		
		if(naBrzegu)
		{
			
			for(float i = -4f; i < -4 + rozmiar*2; i+= 2f)
			{
				licz++; //Dodaj tam przeciwnika
				foreach(Vector3 v in miejscaWLini)
				{
					if(v.z == i)
					{
						licz = 0;
						break;
					}
				}
				
				if(licz == rozmiar)
				{
					return true;
				}
			}
			
			licz = 0;
			for(float i = 4f; i > 4 - rozmiar*2; i-= 2f)
			{
				licz++; //Dodaj tam przeciwnika
				foreach(Vector3 v in miejscaWLini)
				{
					if(v.z == i)
					{
						licz = 0;
						break;
					}
				}
				
				if(licz == rozmiar)
				{
					return true;
				}
			}
			
		}
		else
		{
			
			for(float i = -4f; i <= 4f; i+= 2f)
			{
				if(naBrzegu)
				{
					if(i == -2f || i == 0 || i == 2f)
					{
						licz = 0;
						continue;
					}
				}
				
				licz++; //Dodaj tam przeciwnika
				foreach(Vector3 v in miejscaWLini)
				{
					if(v.z == i)
					{
						licz = 0;
						break;
					}
				}
				
				if(licz == rozmiar)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	
	Vector3 losujPozycje(int rozmiar, bool naBrzegu)
	{
		
		// Only z is randomized; x and y come from the respawn point.
		Vector3 pos = punktRespawnu.transform.position;
		
		bool powtorz = false;
		int warnning = 0;
		do
		{		
			warnning++;
			// After 100 tries it stops and returns the last position, which may overlap.
			if(warnning > 100)
			{
				Debug.LogError("BRAK WOLNYCH MIEJSC");
				break;
			}
			
			// This yields an integer 0..ZakresRuchu, which is then doubled and shifted. For
			// ZakresRuchu 4, the values 0..4 become -4, -2, 0, 2 and 4.
			float tempZ = UnityEngine.Random.Range(0, GameKontroler.ZakresRuchu * 1000000);
			tempZ = Mathf.RoundToInt(tempZ / 1000000f);
			
			tempZ = (tempZ*2) - GameKontroler.ZakresRuchu; //Losuj brzegi
			
			
			pos.z = tempZ;
			
			// Edge enemies reroll if they land on an inner lane.
			if(naBrzegu && (tempZ == -2f || tempZ == 0 || tempZ == 2f))
			{
				continue;
			}

			// Here true means the position is accepted; any taken slot in the enemy's span sets it
			// back to false, which forces another try.
			powtorz = true;
			
			for(; tempZ < pos.z + (rozmiar*2); tempZ+=2)
			{
				foreach(Vector3 v in miejscaWLini)
				{
					if(v.z == tempZ)
					{
						powtorz = false;
						break;
					}
				}
			}
			
		}
		while(!powtorz);
		
		return pos;
	}
	
	/// <summary>
	/// Logs each enemy's name and position, then the taken slots, then a separator with the time.
	/// </summary>
	public void debugLinie()
	{
		
		string wypisz = string.Empty;
		
		foreach(GameObject o in przeciwnicyWLini)
		{
			if(o != null)
			wypisz = wypisz + o.name + o.gameObject.transform.position + "|";
		}
		
		Debug.Log(wypisz);
		
		
		wypisz = string.Empty;
		
		
		foreach(Vector3 t in miejscaWLini)
		{
			wypisz = wypisz + t + "|";
		}
		
		
		Debug.Log(wypisz);
		
		Debug.Log ("==============================================" + Time.time);
		
	}

	/// <summary>
	/// Stops a pending line and a pending section start; a scheduled PokazBramke is not cancelled.
	/// </summary>
	public void WstrzymajGeneracje()
	{
		CancelInvoke("GenerujLinie");
		CancelInvoke("GraczCzekaNaKolejnaSekcje");
	}
	
	void PokazBramke()
	{
		Debug.Log("POKAZ BRAMKE");

		// The goal appears only while the run continues, and clearing Pause lets the goal
		// component act.
		if(mecz.CzyBiegTrwa())
		{
			bramka.SetActive(true);
			bramka.GetComponent<Bramka>().Pause = false;
		}
	}

	public void GraczCzekaNaKolejnaSekcje()
	{
		GenerujLinie();
	}

	public static Level PodajAktualnyLevel()
	{
		return level;
	}
}
