// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, through .NET's HttpClient with its default proxy, so
// that HTTP_PROXY (or HttpClient.DefaultProxy) points the scripts' fixed score hosts at this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		public string text;
		/// <summary>Null when the request worked, else what failed.</summary>
		public string error;

		/// <summary>A GET, or a POST of the form's fields url-encoded; the answer is in once it is made.</summary>
		public WWW(string url, WWWForm form = null)
		{
			try
			{
				using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				var answer = (form == null ? http.GetAsync(url) : http.PostAsync(url, new FormUrlEncodedContent(form.fields)))
					.GetAwaiter().GetResult();
				text = answer.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!answer.IsSuccessStatusCode)
					error = $"{(int)answer.StatusCode} {answer.ReasonPhrase}";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}
}
