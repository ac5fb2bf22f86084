/*
 * Enemy whose Atak re-invokes itself after one or two seconds, and one time in eight doubles
 * degreesPerSecond, halving it a second later.
 */
using UnityEngine;

public class AtakujeDoPrzodu : Przeciwnik {
	
	public override void Atak()
	{
		int ilosc = 1;
		int rand = Random.Range(0, 10000);
		if(rand < 5000)
		{
			ilosc++;
			float nowa = transform.position.x + 1;
			if(rand < 1250)
			{
				nowa = -nowa;
				degreesPerSecond += degreesPerSecond;
				Invoke("zwolnij", 1);
			}
		}
		if(ilosc > 0)
		{
			Invoke("Atak", ilosc);
		}
	}

	void zwolnij()
	{
		degreesPerSecond *= 0.5f;
	}
}
