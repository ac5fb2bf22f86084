/*
 * Marker component with no behavior beyond an empty constructor.
 */
using UnityEngine;

public class CelStrzalu : MonoBehaviour {

    public CelStrzalu()
    {

    }
	

}
