// Stand-in for the Unity engine: WWW. file:// URLs and local paths read the file; http(s) URLs do a
// real request (GET, or POST with data) on a background task. A coroutine may yield it to wait until
// it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();
        private readonly Task m_Task;
        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_Task = Task.Run(delegate { Fetch(url, postData); });
                return;
            }
            try
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        private void Fetch(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = postData == null
                    ? s_Client.GetAsync(url).GetAwaiter().GetResult()
                    : s_Client.PostAsync(url, new ByteArrayContent(postData)).GetAwaiter().GetResult();
                m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Done; }
        }

        public override bool keepWaiting
        {
            get { return !m_Done; }
        }

        public float progress
        {
            // Unity reports fractional progress while loading; this stub gives only 0 until done,
            // then 1.
            get { return m_Done ? 1f : 0f; }
        }

        public float uploadProgress
        {
            get { return m_Done ? 1f : 0f; }
        }

        public int bytesDownloaded
        {
            get { return m_Done && m_Bytes != null ? m_Bytes.Length : 0; }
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
            get
            {
                byte[] b = bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return System.Text.Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return System.Text.Encoding.UTF8.GetString(b);
            }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s);
        }

        /// <summary>
        /// Unity's Dispose aborts a running download; this body is empty, so an http task runs on
        /// to its end.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
