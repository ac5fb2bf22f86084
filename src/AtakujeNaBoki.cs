/*
 * Enemy that, on half its Atak calls, tweens one unit along z, either way equally often, then
 * re-invokes Atak after two seconds instead of one.
 */
using UnityEngine;

public class AtakujeNaBoki : Przeciwnik {

	public override void Atak()
	{
		int ilosc = 1;
		int rand = Random.Range(0, 10000);
		if(rand < 5000)
		{
			ilosc++;
			float nowa = transform.position.z + 1;
			if(rand < 2500)
			{
				nowa = transform.position.z - 1;
			}

			LeanTween.moveZ( gameObject, nowa, 1.0f / GameKontroler.Szybkosc);
			Debug.Log("TWEEN");
		}
		if(ilosc > 0)
		{
			Invoke("Atak", ilosc);
		}
	}
}
