/*
 * Przeciwnik subclass whose overrides only call the base versions.
 */
using UnityEngine;

public class Ziemia : Przeciwnik {
	
	public override void Poczatek()
    {
		base.Poczatek();
    }

	public override void Update()
	{
		base.Update();
	}
}
