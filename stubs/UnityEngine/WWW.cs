// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient (the proxy from
// http_proxy, which takes the https addresses too). The request completes before the constructor
// returns, so a coroutine that yields it resumes on the next frame with the answer in hand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string>> m_Files = new List<Tuple<string, byte[], string>>();

        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            m_Files.Add(Tuple.Create(fieldName, contents, fileName));
        }

        /// <summary>The urlencoded body.</summary>
        public byte[] data
        {
            get
            {
                return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
            }
        }

        internal HttpContent Content()
        {
            if (m_Files.Count == 0) return new FormUrlEncodedContent(m_Fields);
            var multi = new MultipartFormDataContent();
            foreach (var f in m_Fields) multi.Add(new StringContent(f.Value ?? ""), f.Key);
            foreach (var f in m_Files) multi.Add(new ByteArrayContent(f.Item2), f.Item1, f.Item3);
            return multi;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, form.Content()) { }

        public WWW(string url, byte[] postData) : this(url, Raw(postData)) { }

        static HttpContent Raw(byte[] postData)
        {
            var content = new ByteArrayContent(postData ?? new byte[0]);
            content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            return content;
        }

        WWW(string url, HttpContent content)
        {
            this.url = url;
            // With a proxy set, https addresses go to it as plain http too: nothing leaves the machine.
            if (url.StartsWith("https://") && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
                url = "http://" + url.Substring(8);
            try
            {
                var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
                using (var response = s_Client.Send(request))
                {
                    using (var body = new MemoryStream())
                    {
                        response.Content.ReadAsStream().CopyTo(body);
                        bytes = body.ToArray();
                    }
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
                if (string.IsNullOrEmpty(error)) error = e.GetType().Name;
            }
            isDone = true;
        }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>Percent-encodes as a form does, a space as '+'.</summary>
        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        /// <summary>
        /// The encoding argument is ignored here, and WebUtility.UrlEncode always works on UTF-8
        /// bytes. Unity's EscapeURL encodes with the encoding it is given.
        /// </summary>
        public static string EscapeURL(string s, Encoding e) { return WebUtility.UrlEncode(s); }

        public void Dispose() { }
    }
}
