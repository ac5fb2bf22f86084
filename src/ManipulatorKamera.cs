/*
 * Moves the camera's z toward the follow target every frame, with a step that grows with distance,
 * and snaps to the target once close; x and y are untouched.
 */
using UnityEngine;

public class ManipulatorKamera : MonoBehaviour {
    public GameObject LokacjaKameryZaGraczem;
    public GameObject LokacjaKameryPrzedBramkarzem;
    /// <summary>
    /// Step per frame; it is not scaled by Time.deltaTime.
    /// </summary>
    public float PREDKOSC_PODAZANIA = 0.001f;

    private bool patrzNaGracza = true;
    private bool patrzNaBramkarza = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!patrzNaGracza)
            return;
	    
        float odleglosc = Mathf.Abs(LokacjaKameryZaGraczem.transform.position.z - transform.position.z);
        if (LokacjaKameryZaGraczem.transform.position.z != transform.position.z)
        {
            // Within 0.2 the camera snaps exactly onto the target, so small steps never overshoot
            // back and forth.
            if (odleglosc < 0.2)
            {
                Vector3 pos = transform.position;
                pos.z = LokacjaKameryZaGraczem.transform.position.z;
                transform.position = pos;
            }
            else
            {
                // Example: with 0.001, a distance of 3 gives a step of 0.002 and a distance of 5
                // gives 0.004.
                float skok  = PREDKOSC_PODAZANIA;
                if(odleglosc>2.1f)
                {
                    skok+=PREDKOSC_PODAZANIA;
                }

                if (odleglosc > 4.1f)
                {
                    skok += PREDKOSC_PODAZANIA * 2f;
                }

                Vector3 newPos = transform.position;
                if(transform.position.z > LokacjaKameryZaGraczem.transform.position.z)
                {
                    newPos.z -= skok;
                }
                else
                {
                    newPos.z += skok;
                }
                
                transform.position = newPos;
            }
        }	
	}
}
