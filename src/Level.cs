/*
 * Holds per-level tuning that Generator reads for spawning and KontrolerBramki reads for the shot
 * minigame.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class Level : MonoBehaviour
{
	public float Szybkosc;

	/// <summary>
	/// Delay range, in seconds, that Generator draws from between lines.
	/// </summary>
	public float MinOdleglosc;
	public float MaxOdleglosc;

	public int LiczbaPrzeciwnikow;




	public List<Sekcja> sekcje;

	/// <summary>
	/// Per-line cap on taken lane slots; Generator also stops adding enemies at 5 slots.
	/// </summary>
	public int LiczbaPrzeciwnikowWLini;

	/// <summary>
	/// Generator passes a roll of 0..99999 below 1000 times this value, so the value acts as a
	/// percentage.
	/// </summary>
	[Tooltip("Pomiedzy 0 a 100")]
	public int SzansaNakolejnegoPrzeciwnika;


	[System.Serializable]
	public class LosowyPrzeciwnik
	{
		public Przeciwnik Przeciwnik;
		/// <summary>
		/// Weight relative to the sum of all weights; for example, 3 out of 4 gives 75%.
		/// </summary>
		public int Szansa;
	}

	public List<LosowyPrzeciwnik> tablicaPrzeciwnikow;

	public float CzasNaStrzal;

	/// <summary>
	/// Number of buttons kept active; KontrolerBramki deactivates random extras until it matches.
	/// </summary>
	public int LiczbaPrzyciskow;

	public int LiczbaAktywnychPrzciskow;
	public float ZakresPoruszania;
	/// <summary>
	/// Values above 1 make the buttons move, at this many units per second.
	/// </summary>
	public float SzybkoscRuchu;



}
