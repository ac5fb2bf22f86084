/*
 * Holds a country's language, names, flag and kit colors; Gracz reads the kit colors to tint the
 * player.
 */
using UnityEngine;

public class Kraj : MonoBehaviour {
	public SystemLanguage language;
	public string Nazwa;
	public string NazwaOficjalna;
	public Sprite Flaga;
	public Color Koszulka;
	public Color Spodenki;
	public Color Skarpetki;

}
