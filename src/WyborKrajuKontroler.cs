/*
 * Country selection screen: Start gives each SelectorKraju the GameKontroler country whose Nazwa
 * matches the button's assigned one, and Escape returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class WyborKrajuKontroler : MonoBehaviour {

	private GameKontroler gameKon;
	
	// Use this for initialization
	private void Start () 
	{
		SelectorKraju[] guziki = FindObjectsOfType<SelectorKraju>();
		gameKon = FindObjectOfType<GameKontroler>();		

		foreach (var gi in guziki) 
		{
			foreach (var k in gameKon.Kraje) 
			{
				if(k.Nazwa == gi.przypisanyKraj.Nazwa)
				{
					gi.UstawKraj(k);
				}
			}
		}

		GameAnalytics.NewDesignEvent ("Wybor Kraju");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape)) 
		{
			gameKon.MainMenu();
		}
	}
}
