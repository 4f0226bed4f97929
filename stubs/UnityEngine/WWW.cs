// Stand-in for the Unity engine's WWW and WWWForm (UnityEngine, 4.x API): posts the form's fields
// URL-encoded over HTTP and reports isDone, error (null on success) and text.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();

		public string error;
		public string text;
		public volatile bool isDone;

		public WWW(string url, WWWForm form) { post(url, form); }

		async void post(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}
}
