using UnityEngine;

/// <summary>
/// Marks a point of the shooting panel that the quick buttons can run away to.
/// </summary>
public class PunktUcieczki : MonoBehaviour {
}
