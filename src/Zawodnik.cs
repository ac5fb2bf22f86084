/*
 * Shop entry: a player's Imie, also its PlayerPrefs key, and price.
 */
using UnityEngine;

public class Zawodnik : MonoBehaviour {

	public string Imie;
	public int cena;
}
