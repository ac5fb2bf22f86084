/*
 * Enemy that colours its kit at Start and listens to Spine animation events, where events named
 * left, center and right each activate the matching child and deactivate the other two. Atak and
 * KoniecRuchu do nothing.
 */
using UnityEngine;
using Spine;

public class Stepper : Przeciwnik 
{
	private Vector3 pozycja;
	private GameObject leftColider;
	private GameObject centerColider;
	private GameObject rightColider;
	private float ruch = 1f;
	private float czas = 0.5f;

	public override void Start()
	{
		base.Start();

		czas = czas * GameKontroler.Szybkosc;
		// FindChild needs children named left, center and right; if one is missing, reading
		// gameObject throws.
		leftColider = transform.FindChild("left").gameObject;
		centerColider = transform.FindChild("center").gameObject;
		rightColider = transform.FindChild("right").gameObject;
		
		spineAnim.state.Event += OnSpineEvent;

		string[] koszulka = { "tulow", "lewy_rekaw", "prawy_rekaw"};
		UstawKolorKoszulki(koszulka);

		string[] skarpety = { "lewa_noga_dol", "prawa_noga_dol"};
		UstawKolorSkarpet(skarpety);

		string[] spodenki = { "lewa_nego_gora_spodenki", "prawa_noga_gora_spodenki", "kolnierzyk_i_spodenki", "prawy_buty", "lewy_but"};
		UstawKolorSpodenek(spodenki);
	}

	/// <summary>
	/// Events with any other name leave all three children as they were.
	/// </summary>
	public void OnSpineEvent(Spine.AnimationState state, int trackIndex, Spine.Event e) 
	{
		if(e.Data.name == "left")
		{
			leftColider.SetActive(true);
			centerColider.SetActive(false);
			rightColider.SetActive(false);
		}
		
		if(e.Data.name == "center")
		{
			leftColider.SetActive(false);
			centerColider.SetActive(true);
			rightColider.SetActive(false);
		}

		if(e.Data.name == "right")
		{
			leftColider.SetActive(false);
			centerColider.SetActive(false);
			rightColider.SetActive(true);
		}
	}

	public override void Poczatek()
	{
		base.Poczatek();
		// pozycja records where base.Poczatek left the enemy.
		pozycja = transform.position;
	}

	public override void Atak()
	{
	}

	void KoniecRuchu()
	{
	}
}
