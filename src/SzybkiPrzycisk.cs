/*
 * Timed shot button: SetCzasNaStrzal starts a countdown that Update drains into the child Image's
 * fill, SetEnabled(true) starts a blink swapping color1 and color2 faster as time runs low, and
 * the first accepted click calls OnGolPress and hides the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SzybkiPrzycisk : MonoBehaviour, IPointerClickHandler {
    
    public bool Pressed = false;

    public Color color1, color2;
    public PunktUcieczki punkDocelowy;
    private bool isEnabled = true;

    private Image image;
    private Button button;
    private KontrolerBramki kontrolerBramki;
    private float PelnyCzasNaStrzal;
    private float CzasNaStrzal;

    void Awake()
    {
        image = transform.FindChild("Image").GetComponent<Image>();
        button = GetComponent<Button>();
    }

    // Use this for initialization
    void Start ()
    {
        kontrolerBramki = FindObjectOfType<KontrolerBramki>();
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        // This script never clears Pressed, so after one forwarded click later clicks are ignored.
        if (Pressed || !isEnabled)
        {
            return;
        }
        else
        {
            Pressed = true;
            button.enabled = false;
            kontrolerBramki.OnGolPress();
            gameObject.SetActive(false);
        }
    }

    public bool IsEnabled()
    {
        return isEnabled;
    }

    public void SetEnabled(bool e)
    {
        isEnabled = e;
        button.interactable = isEnabled;
        if(IsEnabled())
        {
            WystartujMigniecie();
        }
        
        Debug.Log("Szybki przycisk Enabled: " + e);
    }

    public void SetCzasNaStrzal(float CzasNaStrzal)
    {
        this.CzasNaStrzal = CzasNaStrzal;
        PelnyCzasNaStrzal = CzasNaStrzal;
    }

    void Update()
    {
        CzasNaStrzal -= Time.deltaTime;
        // Fill falls from 1 toward 0 and goes negative once time runs out.
        image.fillAmount = CzasNaStrzal / PelnyCzasNaStrzal;
    }

    public void WystartujMigniecie()
    {
        // Delay before the next swap: under 1 s left 0.1 s, under 2 s 0.25 s, otherwise 0.5 s.
        if (CzasNaStrzal < 1)
        {
            Invoke("ZmienKolor", 0.1f);
        }
        else if (CzasNaStrzal < 2)
        {
            Invoke("ZmienKolor", 0.25f);
        }
        else if(CzasNaStrzal < 3)
        {
            Invoke("ZmienKolor", 0.5f);
        }
        else
        {
            Invoke("ZmienKolor", 0.5f);
        }
    }

    public void ZmienKolor()
    {
        ColorBlock cb = button.colors;
        if (cb.normalColor == color1)
        {
            cb.normalColor = color2;
        }
        else
        {
            cb.normalColor = color1;
        }
        button.colors = cb;
        // Each swap schedules the next, so the blink repeats with no stop condition here, and
        // every SetEnabled(true) call starts another chain.
        WystartujMigniecie();
        
    }
}
