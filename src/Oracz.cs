/*
 * Plough enemy: Start places it at one z edge with celZ at the opposite edge, Atak tweens it
 * across in CZAS_ORANIA seconds, and for non-prototype instances WykopZiemie polls every 0.1
 * seconds, spawning a Ziemia copy at the PunktTworzeniaZiemi child whenever the plough has moved
 * more than 0.1 units since the last spawn.
 */
using UnityEngine;

public class Oracz : Przeciwnik {

	public const float CZAS_ORANIA = 3f;
	public GameObject Ziemia;
	private Transform punktTworzeniaZiemi;
	private float celZ;
	private float ostatniWykop;
	private float krokOrania = 0.033f;

	public override void Start()
	{
		base.Start();

		krokOrania = krokOrania * GameKontroler.Szybkosc;

		punktTworzeniaZiemi = transform.FindChild("PunktTworzeniaZiemi");

		Vector3 pos = transform.position;
		int rand = Random.Range(0, 10000);
		if(rand < 5000)
		{
			pos.z = -GameKontroler.ZakresRuchu;
			celZ = GameKontroler.ZakresRuchu;
		}
		else
		{
			pos.z = GameKontroler.ZakresRuchu;
			celZ = -GameKontroler.ZakresRuchu;
		}
		transform.position = pos;
	
		string[] koszulka = { "cialo", "prawa_reka_rekaw"};
		UstawKolorKoszulki(koszulka);

		string[] skarpeta = { "lewa_noga_dol_skarpeta", "prawa_noga_dol_skarpeta"};
		UstawKolorSkarpet(skarpeta);

		string[] spodenki = { "cialo_spodenki"};
		UstawKolorSpodenek(spodenki);
	}

	public override void Update()
	{
		base.Update();
	}

	public override void Atak()
	{
		ObrucWKierunu(-celZ);
		LeanTween.moveLocalZ( gameObject, celZ, CZAS_ORANIA);

		if(!prototyp)
		{
			WykopZiemie();
		}
	}

	private void WykopZiemie()
	{
		// ostatniWykop starts at 0, so a plough starting at an edge spawns on the first check
		// unless ZakresRuchu is 0.1 or less.
		if(Mathf.Abs(ostatniWykop - transform.position.z) > 0.1f)
		{
			ostatniWykop = transform.position.z;
			Debug.Log("Rotation: "+transform.rotation.ToString());

			GameObject z = (GameObject)Instantiate(Ziemia, punktTworzeniaZiemi.position, transform.rotation);
			Przeciwnik pz = z.GetComponent<Przeciwnik>();
			pz.prototyp = false;
		}

		// The poll reschedules itself whatever happened, so it keeps running after the tween
		// reaches celZ.
		Invoke("WykopZiemie", 0.1f);
	}
}
