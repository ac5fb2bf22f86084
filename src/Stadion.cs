using UnityEngine;

public class Stadion : MonoBehaviour {

    public Vector3 konPozycja;
    private Generator generator; // referencja do generatora by pobrać postęp (budowy linii pocz i kon)
    private Vector3 poczPozycja; 

    // Use this for initialization
    private void Start()
    {
        generator = GameObject.Find("GameKontroler").GetComponent<Generator>();        
        poczPozycja = transform.position;
        // From here on konPozycja holds the offset from the start spot, so a progress of 0 leaves
        // the stadium at the start and 1 puts it on the editor target.
        konPozycja = konPozycja - poczPozycja; // ustawiamy pozycję działania skryptu od suwaka w edytorze
    }

    // Update is called once per frame
    void Update () {
        float d = generator.PodajPostep(); // dlugosc budowy linii
        // Recomputed from the start every frame, so the position follows progress both ways
        // without drifting.
        transform.position = poczPozycja + konPozycja * d; // przesuwamy stadion
    }

}
