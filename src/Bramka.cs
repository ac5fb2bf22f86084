/*
 * Moves its object in a circle around center in the XY plane while keeping its own z, at a fixed
 * negative angle per second, except while Pause is set.
 */
using UnityEngine;

public class Bramka : MonoBehaviour {

    private const float DEF_DEGREES_PER_SECONDS = -45;
    private GameObject walec;
    private Vector3 v;
    public Vector3 center;
    float degreesPerSecond = DEF_DEGREES_PER_SECONDS;

    public bool Pause = true;

    // Use this for initialization
    void Start () {
        // The offset from center is captured once here, so center must be set before Start runs.
        v = this.transform.position - center;
        degreesPerSecond = DEF_DEGREES_PER_SECONDS;
    }
	
	// Update is called once per frame
	void Update () {
        if (Pause) return;

        // Rotating the offset keeps its length, so the radius stays fixed as the object orbits.
        v = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * v;

        var newPos = center +v;
        newPos.z = transform.position.z;
        transform.position = newPos;
	}

    public void StartBramka()
    {
        // Only activates the object; Pause keeps its current value.
        gameObject.SetActive(true);

    }



 
}
