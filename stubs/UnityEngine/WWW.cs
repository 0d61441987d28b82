// Stand-in for the Unity engine: WWW and WWWForm. There is no network: a request is done at once with an empty
// body and a blank texture, so the caller's own error path runs.
using System;
using System.Collections;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public string text { get { return ""; } }

        // Unity gives an 8 x 8 texture when the answer is no image.
        public Texture2D texture { get { Texture2D t = new Texture2D(8, 8); t.name = url; return t; } }

        public WWW(string url) { this.url = url; }
        public WWW(string url, byte[] postData, Hashtable headers) { this.url = url; }

        public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.Resize(8, 8); }
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly StringBuilder m_data = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (m_data.Length > 0) m_data.Append('&');
            m_data.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value ?? ""));
        }

        // A new table each time, as in Unity.
        public Hashtable headers
        {
            get { Hashtable h = new Hashtable(); h["Content-Type"] = "application/x-www-form-urlencoded"; return h; }
        }
        public byte[] data { get { return Encoding.UTF8.GetBytes(m_data.ToString()); } }
    }
}
