/*
 * Ball that, on StrzelDoBramki, stops its Animation and tweens through the punty objects in list
 * order, calling mecz.Gol once the last one is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pilka : MonoBehaviour {

	public List<GameObject> punty = new List<GameObject>();

	private Animation animacja;
	private MeczKontroler mecz;
	private int index = 0;

	// Use this for initialization
	void Start () 
	{
		animacja = GetComponent<Animation>();
		mecz = FindObjectOfType<MeczKontroler>();
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void EnableRigidbody()
	{
		gameObject.AddComponent<Rigidbody>();
	}

	public void StrzelDoBramki()
	{
		animacja.Stop();
		LeanTween.move( gameObject, punty[index].transform.position, 0.5f).setOnComplete(PilkaLeciDalej);
	}
	
	private void PilkaLeciDalej()
	{
		// Leg index i lasts 0.5 + 0.2i seconds, so legs run 0.5, 0.7, 0.9 seconds and so on.
		index++;
		if(index < punty.Count)
		{
			LeanTween.move( gameObject, punty[index].transform.position, 0.5f + (index*0.2f)).setOnComplete(PilkaLeciDalej);
		}
		else
		{
			mecz.Gol();
		}
	}
}
