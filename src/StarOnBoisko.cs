using UnityEngine;

/// <summary>
/// Przeciwnik subclass that adds no members of its own.
/// </summary>
public class StarOnBoisko : Przeciwnik {	
}
