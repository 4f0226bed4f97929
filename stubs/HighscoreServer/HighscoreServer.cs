// Stand-in for the game's highscore server, which is not rebuilt here: it listens on this machine,
// prints and keeps each posted name and score, and answers OK. Its one argument is the prefix to
// listen on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class HighscoreServer
{
	public static List<string> scores = new List<string>();

	static void Main(string[] args)
	{
		serve(args.Length > 0 ? args[0] : "http://localhost:8080/").Join();
	}

	/// <summary>Listens from now on, answering on a background thread.</summary>
	public static Thread serve(string prefix)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("highscore server stand-in listening on " + prefix);
		Thread answering = new Thread(() =>
		{
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				Dictionary<string, string> form = new Dictionary<string, string>();
				foreach (string field in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
				{
					string[] pair = field.Split('=');
					form[WebUtility.UrlDecode(pair[0])] = pair.Length > 1 ? WebUtility.UrlDecode(pair[1]) : "";
				}
				string score = form.GetValueOrDefault("name") + ": " + form.GetValueOrDefault("score");
				lock (scores) scores.Add(score);
				Console.WriteLine("highscore #" + scores.Count + " " + score);
				byte[] answer = Encoding.UTF8.GetBytes("OK");
				context.Response.OutputStream.Write(answer, 0, answer.Length);
				context.Response.Close();
			}
		}) { IsBackground = true };
		answering.Start();
		return answering;
	}
}
