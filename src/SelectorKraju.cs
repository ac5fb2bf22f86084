/*
 * A clickable country tile. UstawKraj stores the country and shows its official name and flag. A
 * click saves the country's name in GameKontroler and loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GameAnalyticsSDK;

public class SelectorKraju : MonoBehaviour, IPointerClickHandler {

    public Kraj przypisanyKraj;

    private Text nazwa;
    private Image flaga;

    public void OnPointerClick(PointerEventData eventData) {
        
        Debug.Log("Wybrano Kraj:" + przypisanyKraj.Nazwa);
        GameKontroler.UstawKraj(przypisanyKraj.Nazwa);
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Takes the name label from the child "Nazwa" and uses this object's own Image as the flag, so
    /// the tile needs both.
    /// </summary>
    public void UstawKraj(Kraj kraj) {
        przypisanyKraj = kraj;
        nazwa = transform.FindChild("Nazwa").GetComponent<Text>();
        nazwa.text = przypisanyKraj.NazwaOficjalna;
        flaga = GetComponent<Image>();
        flaga.sprite = przypisanyKraj.Flaga;
        GameAnalytics.NewDesignEvent("Wybrano " +przypisanyKraj.NazwaOficjalna);
    }

}
