using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets
{
	/// <summary>
	/// Talks to the ranking server: the countries' totals, best first, and points added to a
	/// country. A failed request reaches the callback as an error.
	/// </summary>
	public class RankingClient : MonoBehaviour
	{
		public string AdresSerwera = "http://127.0.0.1:5080/";

		public class RekordKraju
		{
			public string NazwaKraju;
			public int Punkty;
		}

		public void GetRanking(Action<List<RekordKraju>, string> callback)
		{
			StartCoroutine(PobierzRanking(callback));
		}

		public void AddPoints(Action<string> callback, string gracz, string kraj, int punkty)
		{
			WWWForm form = new WWWForm();
			form.AddField("player", gracz);
			form.AddField("country", kraj);
			form.AddField("points", punkty);
			StartCoroutine(WyslijPunkty(callback, form));
		}

		IEnumerator PobierzRanking(Action<List<RekordKraju>, string> callback)
		{
			WWW www = new WWW(AdresSerwera + "ranking");
			yield return www;

			List<RekordKraju> ranking = new List<RekordKraju>();
			if(string.IsNullOrEmpty(www.error))
			{
				// One "Country;points" a line.
				foreach(string linia in www.text.Split(new[] {'\n'}, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] pola = linia.Trim().Split(';');
					ranking.Add(new RekordKraju { NazwaKraju = pola[0], Punkty = int.Parse(pola[1]) });
				}
			}
			callback(ranking, www.error);
		}

		IEnumerator WyslijPunkty(Action<string> callback, WWWForm form)
		{
			WWW www = new WWW(AdresSerwera + "points", form);
			yield return www;
			callback(www.error);
		}
	}
}
