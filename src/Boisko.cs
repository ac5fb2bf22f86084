/*
 * Spins its object about the local z axis each frame, at a base rate scaled once by the shared
 * game speed, except while Pause is set.
 */
using UnityEngine;

public class Boisko : MonoBehaviour {

   
    public bool Pause = true;

    protected float degreesPerSecond = Stale.DEF_DEGREES_PER_SECONDS;

    // Use this for initialization
    void Start () {

        // Scaled only once, so a later change to GameKontroler.Szybkosc does not affect an object
        // that has already started.
        degreesPerSecond = this.degreesPerSecond * GameKontroler.Szybkosc;
        Debug.Log("Krok Obrotu:"+ degreesPerSecond +
            " Szybkość: "+GameKontroler.Szybkosc);
    }
	
	// Update is called once per frame
	void Update () {
        if (Pause)
        {
            return;
        } 
            transform.Rotate(0, 0, degreesPerSecond * Time.deltaTime);
        
        
    }

   

}
