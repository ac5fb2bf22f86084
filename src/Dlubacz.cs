/*
 * Enemy whose Start colours its kit slots and whose Poczatek may move it into the z lane of the
 * object named Gracz, and may play a one-off akcja animation.
 */
using UnityEngine;
using Spine;

public class Dlubacz : Przeciwnik {

	public override void Start()
	{
		base.Start();

		string[] koszulka = { "korpus", "rekaw"};
		UstawKolorKoszulki(koszulka);

		string[] spodenki = { "spodenki", "korpus_kolnierz"};
		UstawKolorSpodenek(spodenki);

		string[] skarpety = { "skarpety"};
		UstawKolorSkarpet(skarpety);
	}

    public override void Poczatek()
    {
		int rand = Random.Range(0, 1000);
		if(rand < 450)
		{
			Vector3 pos = transform.position;
			pos.z = GameObject.Find("Gracz").transform.position.z;
			// The box has half extents 1 (a 2-unit cube); if any collider overlaps it the enemy
			// stays put, and base.Poczatek is skipped in that case too.
			if(Physics.CheckBox(pos, new Vector3(1,1,1)))
			{
				Debug.Log("Dlubacz blokowany przez innego przeciwnika w lini.");
			}
			else
			{
				transform.position = pos;
			}
		}
		else
		{
			base.Poczatek();
		}

		int rand2 = Random.Range(0, 1000);
		if(rand2 < 100)
		{
			spineAnim.state.SetAnimation(0, "akcja", false);
			spineAnim.state.AddAnimation(0, "atak", true, 0f);
		}
    }
}
