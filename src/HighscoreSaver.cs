/*
 * Posts a name and score to the highscore server at url with WWW, in a coroutine on the runner.
 * On success it calls the runner's OnHighscorePosted; on failure it logs the error.
 */
using System.Collections;
using UnityEngine;

public class HighscoreSaver 
{
	/// <summary>
	/// The highscore server, on this machine unless set otherwise.
	/// </summary>
	public static string url = "http://localhost:8080/";
	
	public static void postScore(string name, string score, GameRunner runner)
	{
		runner.StartCoroutine(post(name, score, runner));
	}
	
	static IEnumerator post(string name, string score, GameRunner runner)
	{
		WWWForm form = new WWWForm();
		form.AddField("name", name);
		form.AddField("score", score);
		WWW www = new WWW(url, form);
		yield return www;
		
		if(www.error == null)
		{
			runner.OnHighscorePosted();
		}
		else
		{
			Debug.Log("Posting the highscore failed: " + www.error);
		}
	}
}
