// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: WWW posts its form over real
// HTTP with HttpClient, which honours the standard http_proxy setting.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWWForm {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => files.Add(new KeyValuePair<string, byte[]>(fieldName, contents));

        internal HttpContent Content() {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (var f in fields) content.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files) content.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
            return content;
        }
    }

    public class WWW {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;
        byte[] body;
        string failure;

        public WWW(string url, WWWForm form) => request = Post(url, form);

        async Task Post(string url, WWWForm form) {
            try {
                HttpResponseMessage response = await client.PostAsync(url, form.Content());
                body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            } catch (Exception e) {
                failure = e.Message;
            }
        }

        public bool isDone => request.IsCompleted;
        public string error => isDone ? failure : null;
        public string text => isDone && body != null ? Encoding.UTF8.GetString(body) : "";
        // The reply as a texture when it is a PNG image, else null.
        public Texture2D texture {
            get {
                // On data that is not an image, Unity returns a small question-mark texture
                // instead of null.
                Texture2D t = new Texture2D(0, 0);
                LoadImageIntoTexture(t);
                return t.data == null ? null : t;
            }
        }
        public void LoadImageIntoTexture(Texture2D tex) {
            // Only a PNG signature is recognised, and the pixels are never decoded: width and
            // height come from the header and the raw bytes are kept. Unity also loads JPG images.
            if (!isDone || body == null || body.Length < 24 || body[1] != 'P' || body[2] != 'N' || body[3] != 'G') return;
            tex.width = ReadInt(16);
            tex.height = ReadInt(20);
            tex.data = body;
        }
        int ReadInt(int at) => body[at] << 24 | body[at + 1] << 16 | body[at + 2] << 8 | body[at + 3];
    }
}
