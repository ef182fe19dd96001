// Plain stand-in for the Unity engine: WWW and WWWForm. HTTP GET and form POST run with HttpClient
// off the main thread; file:// URLs are read at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url)
        {
            this.url = url;
            Begin(null);
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Begin(form);
        }

        public string url { get; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public string text
        {
            get { return m_Done ? Resources.DecodeText(m_Bytes) : ""; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        public void Dispose()
        {
            m_Bytes = null;
        }

        private void Begin(WWWForm form)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = null;
                try
                {
                    path = new Uri(url).LocalPath;
                    m_Bytes = File.ReadAllBytes(path);
                }
                catch (Exception)
                {
                    m_Error = "Couldn't open file " + (path ?? url);
                }
                m_Done = true;
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response;
                    if (form == null)
                    {
                        response = await s_Http.GetAsync(url);
                    }
                    else
                    {
                        var content = new ByteArrayContent(form.data);
                        content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        response = await s_Http.PostAsync(url, content);
                    }
                    m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                finally
                {
                    m_Done = true;
                }
            });
        }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        // application/x-www-form-urlencoded body.
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
