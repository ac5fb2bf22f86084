/*
 * Runner enemy: Atak sends it to a randomly chosen edge of the ±ZakresRuchu z range, then
 * KoniecRuchu keeps tweening it between the two edges with no end, passing ObrucWKierunu the sign
 * of each move.
 */
using UnityEngine;

public class Biegacz : Przeciwnik {

	private float ruch = 2f;
	private float czas = 0.5f;

	public override void Start()
	{
		base.Start();

		// czas is the time to cover ruch units, shorter as Szybkosc grows.
		czas = czas / GameKontroler.Szybkosc;
	}

	public override void Atak()
	{
		int rand = Random.Range(0, 10000);
		float rotacja;
		if(rand > 5000)
		{
			rotacja = GameKontroler.ZakresRuchu - transform.position.z;
		}
		else
		{
			rotacja = -GameKontroler.ZakresRuchu - transform.position.z;
		}

		// Abs keeps the time positive for moves toward negative z; at Szybkosc 1 (czas 0.5) a
		// 4-unit move takes 4 * 0.5 / 2 = 1 second.
		float czasRuchu = Mathf.Abs(rotacja * czas / ruch);
		LeanTween.moveLocalZ( gameObject, transform.position.z + rotacja, czasRuchu).setOnComplete(KoniecRuchu);
		ObrucWKierunu(rotacja);
	}

	void KoniecRuchu()
	{
		if(transform.position.z > 0)
		{
			LeanTween.moveLocalZ( gameObject, -GameKontroler.ZakresRuchu, czas * GameKontroler.ZakresRuchu).setOnComplete(KoniecRuchu);
			ObrucWKierunu(-1);
		}
		else
		{
			LeanTween.moveLocalZ( gameObject, GameKontroler.ZakresRuchu, czas * GameKontroler.ZakresRuchu).setOnComplete(KoniecRuchu);
			ObrucWKierunu(1);
		}
	}
}
