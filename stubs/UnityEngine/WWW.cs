// Stand-in for the Unity engine (not rebuilt): WWW, an HTTP GET on a background thread, through the
// proxy named by the http_proxy setting when set (otherwise no proxy at all).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW
    {
        const int TimeoutMilliseconds = 15000;

        readonly string m_Url;
        readonly object m_Lock = new object();
        bool m_Done;
        string m_Text = "";
        string m_Error;
        Texture2D m_Texture;

        static WWW()
        {
            ServicePointManager.DefaultConnectionLimit = 32;
        }

        public WWW(string url)
        {
            m_Url = url;
            Thread thread = new Thread(Fetch);
            thread.IsBackground = true;
            thread.Start();
        }

        public bool isDone
        {
            get { lock (m_Lock) { return m_Done; } }
        }

        /// <summary>The body as UTF-8 text ("" until done); also there on an error status.</summary>
        public string text
        {
            get { lock (m_Lock) { return m_Text; } }
        }

        public string data
        {
            get { return text; }
        }

        /// <summary>null on a 2xx status, else e.g. "404 Not Found" or what went wrong.</summary>
        public string error
        {
            get { lock (m_Lock) { return m_Error; } }
        }

        /// <summary>A placeholder texture named by the URL (no image decoding).</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture is null)
                {
                    m_Texture = new Texture2D(1, 1);
                    m_Texture.name = m_Url;
                }
                return m_Texture;
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }

        void Fetch()
        {
            string body = "";
            string error = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_Url);
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                request.Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy);
                // A request that takes longer than 15 seconds ends with the timeout message in
                // error; Unity's WWW has no timeout of its own.
                request.Timeout = TimeoutMilliseconds;
                request.ReadWriteTimeout = TimeoutMilliseconds;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    body = ReadBody(response);
                    error = Status(response);
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse response)
            {
                using (response)
                {
                    try
                    {
                        body = ReadBody(response);
                    }
                    catch (Exception)
                    {
                    }
                    error = Status(response) ?? e.Message;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            lock (m_Lock)
            {
                m_Text = body;
                m_Error = error;
                m_Done = true;
            }
        }

        static string ReadBody(HttpWebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        static string Status(HttpWebResponse response)
        {
            int code = (int)response.StatusCode;
            return code >= 200 && code < 300 ? null : code + " " + response.StatusDescription;
        }
    }
}
