// Stand-in for the Unity engine (not the engine): WWW does a real HTTP GET, or a form POST; it
// waits for the reply when it is made, so a coroutine that yields it goes on at the next frame.
// error is null, or tells why no good reply came (no server, or an HTTP error status).
// JsonUtility fills the public fields of a [Serializable] class.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> isian = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => isian.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW
    {
        static readonly HttpClient klien = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public string text { get; } = "";
        public string error { get; }
        public bool isDone => true;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage balasan = form == null
                    ? klien.GetAsync(url).GetAwaiter().GetResult()
                    : klien.PostAsync(url, new FormUrlEncodedContent(form.isian)).GetAwaiter().GetResult();
                text = balasan.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!balasan.IsSuccessStatusCode)
                {
                    error = (int)balasan.StatusCode + " " + balasan.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                // As in Unity, a request that reaches no server ends with an empty text.
                error = e.Message;
                Console.Error.WriteLine(url + ": " + e.Message);
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions pilihan = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, pilihan);
    }
}
