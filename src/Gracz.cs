/*
 * Controls the player. Start applies the Spine skin and tints kit slots with the player's country
 * colors. Update passes mouse presses and releases outside the UI to EkranPuszczony, which treats
 * short moves as taps and longer ones as swipes. A tap steps one 2-unit lane sideways, and a
 * mostly vertical swipe jumps through chained tweens; flags block overlapping moves until the
 * tween callbacks clear them. Collisions are sorted by object name or tag into the shot start, run
 * end, loss or star pickup.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using GameAnalyticsSDK;

public class Gracz : MonoBehaviour 
{
	/// <summary>
	/// Distance in screen pixels; below this, a release counts as a tap.
	/// </summary>
	public const float MIN_ZAKRES_SWIPA = 20f;
	GameObject walec;

	KontrolerBramki konBramki;

	SkeletonAnimation spineAnim;

	MeczKontroler mecz;

	bool krokWBok = false;  // Czy pilka ruszyla w bok
	bool krokWPrzod = false;

	bool bylSwipe = false;
	EventSystem eventSystem;

	Vector2 punktDotyku; 

	/// <summary>
	/// Set when a jump starts and cleared by NaZiemi after the landing tween; while it is set,
	/// touches and swipes are ignored.
	/// </summary>
	bool graczWPowietrzu = false;

	/// <summary>
	/// Each tap sets it and each TrzebaKlikac tick consumes it.
	/// </summary>
	bool bylKlik = true;

	void OnEnable()
	{
	}
	
	void OnDisable()
	{		
	}

	void OnDestroy()
	{
	}	
	
	void Awake()
	{
		konBramki = FindObjectOfType<KontrolerBramki>();
	}
	
	void Start()
	{	
		spineAnim = GetComponentInChildren<SkeletonAnimation>();
		eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		walec = GameObject.Find ("Walec");
		mecz = FindObjectOfType<MeczKontroler>(); 

		//Ustaw skin gracza
		string skinGracza = GameKontroler.PodajAktwynySkinGracza();
		if(string.IsNullOrEmpty(skinGracza))
		{
			// Skin used when no active skin is stored.
			skinGracza = "Player 1";
		}

		spineAnim.skeleton.SetSkin(skinGracza);
		// Slot names, matched against slot.data.name, that receive the shirt, shorts and sock
		// colors.
		string[] koszulka = new string[] {"korpus", "gracz",  "rekaw_R", "rekaw_L" };
		string[] spodenki = new string[] {"L_spodenki", "R_spodenki",  "nogawka_L", "nogawka_R" };
		string[] skarpety = new string[] {"R_skarpeta", "L_skarpeta" };

		//Ustaw kolory gracza
		Kraj kraj = GameKontroler.PodajKrajGracza();

		foreach(var slot in spineAnim.skeleton.slots)
		{
			if(Array.IndexOf(koszulka, slot.data.name) != -1)
			{
				slot.SetColor(kraj.Koszulka);
			}
		}

		foreach(var slot in spineAnim.skeleton.slots)
		{
			if(Array.IndexOf(spodenki, slot.data.name) != -1)
			{
				slot.SetColor(kraj.Spodenki);
			}
		}


		foreach(var slot in spineAnim.skeleton.slots)
		{
			if(Array.IndexOf(skarpety, slot.data.name) != -1)
			{
				slot.SetColor(kraj.Skarpetki);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

		//Check if it's over a UI element
		if(eventSystem.IsPointerOverGameObject())
			return;
		
		// Input is also ignored while a UI element is selected.
		if(eventSystem.currentSelectedGameObject != null)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			EkranDotkniety(Input.mousePosition);
		}

		if(Input.GetMouseButtonUp(0))
		{
			EkranPuszczony(Input.mousePosition);
		}
	}
    
	void EkranDotkniety(Vector2 pos)
	{
		if(graczWPowietrzu)
			return;

		// In the air the old start point is kept, so the release is measured from the previous
		// press.
		punktDotyku = pos;
	}

	void EkranPuszczony(Vector2 pos)
	{
		float dystans = Vector2.Distance(pos, punktDotyku);
		Debug.Log("Dystans: " + dystans);
		// Example: a 12 px move is a tap and a 40 px move is a swipe.
		if(dystans < MIN_ZAKRES_SWIPA)
		{
			MyszDown(pos);
		}
		else 
		{
			Swipe(pos);
		}

	}
	
	void Swipe(Vector2 pos)
	{
		if(graczWPowietrzu)
			return;

		float x = Mathf.Abs(pos.x - punktDotyku.x);
		float y = Mathf.Abs(pos.y - punktDotyku.y);
		
		// Only swipes with |dy| >= |dx| jump, whether up or down; more horizontal swipes do
		// nothing.
		if(x <= y)
		{
			//SKOK
			LeanTween.moveLocalY(this.gameObject, this.transform.position.y + 3f, 0.35f).
			setOnComplete(() => {wDol();});

			graczWPowietrzu = true;
		}
	}

	public void PodwojnyTap(Vector2 pos)
	{
		Debug.Log("Podwojny TAP");

		if(krokWPrzod)
			return;

		// A repeat is blocked until KoniecKroku runs after SZYBKOSC_KROKU * Szybkosc seconds.
		Invoke("KoniecKroku", GameKontroler.SZYBKOSC_KROKU * GameKontroler.Szybkosc);
		krokWPrzod = true;
	}

	public void MyszDown(Vector2 pos)
	{
		Debug.Log("TAP");

		if(bylSwipe)
		{
			bylSwipe = false;
			return;
		}

		bylKlik = true;

		if(krokWBok)
			return;

		// The left half of the screen steps toward -z and the right half toward +z. The bound
		// check uses ZakresRuchu: with 4, z = -4 fails -4 > -3, so the player cannot step left.
		if(pos.x < Screen.width * 0.5f)
		{
			if(this.transform.position.z > -GameKontroler.ZakresRuchu + 1)
			{
				LeanTween.move(this.gameObject, this.transform.position + new Vector3(0, 0, -2f), 0.01f / GameKontroler.Szybkosc).
				setOnComplete(() => {KoniecKrokuWBok();});
				krokWBok = true;
			}
		}
		else if(this.transform.position.z < GameKontroler.ZakresRuchu - 1)
		{
			LeanTween.move(this.gameObject, this.transform.position + new Vector3(0, 0, 2f), 0.01f / GameKontroler.Szybkosc).
			setOnComplete(() => {KoniecKrokuWBok();});
			krokWBok = true;
		}
	}
	
	void wDol()
	{
		LeanTween.moveLocalY(this.gameObject, this.transform.position.y - 3f, 0.155f).setOnComplete(() => {NaZiemi();});

	}

	void NaZiemi()
	{
		graczWPowietrzu = false;
	}

	/// <summary>
	/// Reschedules itself every second; if no tap happened since the last tick, the game ends.
	/// </summary>
	void TrzebaKlikac()
	{
		if(bylKlik)
		{
			bylKlik = false;

		}
		else
		{
			mecz.KoniecGry("Nie biegles zakosami, dogonili cie!");
		}

		Invoke ("TrzebaKlikac",1f);
	}


	
	public void KoniecKroku()
	{
		krokWPrzod = false;
	}
	
	public void KoniecKrokuWBok()
	{
		krokWBok = false;
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		Debug.Log("Kolizja: " + collision.gameObject.name);

		// Trigger objects are matched by name, while enemies and stars are matched by tag.
		if(collision.gameObject.name == "CzasNaStrzal")
		{
			konBramki. CzasNaStrzal();
			
		}
		else if (collision.gameObject.name == "KoniecBiegu")
		{
			GameObject.Find("GameKontroler").GetComponent<GameKontroler> ().PrzygotujDoKontynuacji();
			mecz.KoniecGry("ZWYCIESTWO! Uratowałeś świat!");
		}
		else if(collision.gameObject.tag == "Przeciwnik")
		{
			mecz.KoniecGry("Zabrali Gałe!");
			GameAnalytics.NewProgressionEvent
				(GAProgressionStatus.Fail, "Mecz", "Level" + GameKontroler.Level, "Kolizja z " + collision.gameObject.name, GameKontroler.PodajWynik());
			spineAnim.state.SetAnimation(0, "koniec", true);

		}
		else if (collision.gameObject.tag == "Star")
		{
			// The star grows and fades over 0.5 s, and one premium currency is added; the object
			// itself is not removed here.
			LeanTween.scale(collision.gameObject, new Vector3(3,3,3),0.5f);
			LeanTween.alpha(collision.gameObject.transform.FindChild("Sprite").gameObject, 0,0.5f);
			//Dodaj walute
			GameKontroler.DodajWalutePremium(1);
		}

	}

	public void ZacznijBieg()
	{
		spineAnim.state.SetAnimation(0,"bieg",true);
	}
	
	public void ZatrzymajBieg()
	{
		// Sets "bieg" without looping, so the run animation plays out once and stops.
		spineAnim.state.SetAnimation(0, "bieg", false);
	}

}
