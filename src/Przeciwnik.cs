using System;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Base of every opponent: orbits with the field toward the player, starts its kind's own Atak and
/// wears the rival country's kit.
/// </summary>
public class Przeciwnik : MonoBehaviour {

	/// <summary>
	/// Lanes the opponent covers.
	/// </summary>
	public int Rozmiar = 1;
	public bool ZaczynaZBrzegu;
	/// <summary>
	/// 0 means no limit.
	/// </summary>
	public int MaxLiczbaWLini;
	/// <summary>
	/// True on a prefab and while the match is paused: the opponent does not act.
	/// </summary>
	public bool prototyp = true;

	protected float degreesPerSecond = Stale.DEF_DEGREES_PER_SECONDS;
	protected SkeletonAnimation spineAnim;

	Transform boisko;

	public virtual void Start()
	{
		spineAnim = GetComponentInChildren<SkeletonAnimation>();
		boisko = FindObjectOfType<Boisko>().transform;
		degreesPerSecond = degreesPerSecond * GameKontroler.Szybkosc;

		if(!prototyp)
			Poczatek();
	}

	/// <summary>
	/// Starts from where the Generator put it; Atak is invoked by name so each kind's own runs.
	/// </summary>
	public virtual void Poczatek()
	{
		Invoke("Atak", 0);
	}

	public virtual void Atak()
	{
	}

	public virtual void Update()
	{
		if(prototyp)
			return;

		// Orbits about the field's z axis like Bramka, keeping its own z.
		Vector3 srodek = boisko.position;
		Vector3 v = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * (transform.position - srodek);
		Vector3 pos = srodek + v;
		pos.z = transform.position.z;
		transform.position = pos;

		// Past the player and below the axis on the far side.
		if(pos.x > srodek.x && pos.y < srodek.y)
			Destroy(gameObject);
	}

	protected void UstawKolorKoszulki(string[] sloty)
	{
		UstawKolor(sloty, PodajWrogiKraj().Koszulka);
	}

	protected void UstawKolorSpodenek(string[] sloty)
	{
		UstawKolor(sloty, PodajWrogiKraj().Spodenki);
	}

	protected void UstawKolorSkarpet(string[] sloty)
	{
		UstawKolor(sloty, PodajWrogiKraj().Skarpetki);
	}

	Kraj PodajWrogiKraj()
	{
		return FindObjectOfType<GameKontroler>().PodajWrogiKraj();
	}

	void UstawKolor(string[] sloty, Color kolor)
	{
		foreach(var slot in spineAnim.skeleton.slots)
		{
			if(Array.IndexOf(sloty, slot.data.name) != -1)
				slot.SetColor(kolor);
		}
	}

	/// <summary>
	/// Faces the skeleton toward the sign of the move along z.
	/// </summary>
	protected void ObrucWKierunu(float kierunek)
	{
		spineAnim.skeleton.FlipX = kierunek < 0;
	}
}
