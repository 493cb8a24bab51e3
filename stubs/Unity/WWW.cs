// Stand-in for Unity's WWW: sends real HTTP. The setting UNITY_WWW_BASE (or WWW.baseAddress) points every request
// at that scheme and host, keeping the path; without it no request leaves the machine and the WWW reports an error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly MultipartFormDataContent content = new MultipartFormDataContent();
        public void AddField(string fieldName, string value) { content.Add(new StringContent(value), fieldName); }
        /// <summary>
        /// This stub ignores mimeType and sets no Content-Type on the part, unlike Unity, which
        /// labels the data with it.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat", string mimeType = "application/octet-stream")
        {
            content.Add(new ByteArrayContent(contents), fieldName, fileName);
        }
    }

    public class WWW : CustomYieldInstruction
    {
        public static string baseAddress = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;

        public bool isDone => task.IsCompleted;
        public float uploadProgress { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public override bool keepWaiting => !isDone;

        public WWW(string url, WWWForm form)
        {
            task = Send(url, form);
        }

        async Task Send(string url, WWWForm form)
        {
            if (string.IsNullOrEmpty(baseAddress))
            {
                error = "No network: UNITY_WWW_BASE is not set";
                return;
            }
            try
            {
                var target = new Uri(new Uri(baseAddress), new Uri(url).PathAndQuery);
                HttpResponseMessage response = await client.PostAsync(target, form.content).ConfigureAwait(false);
                // Progress jumps from 0 to 1 only after the response arrives, unlike Unity, which
                // reports partial upload progress.
                uploadProgress = 1f;
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
