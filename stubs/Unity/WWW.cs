// Stand-in for Unity's UnityEngine.WWW and WWWForm: a real HTTP request through HttpClient (which honours http_proxy), polled by coroutines.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Form fields, sent as application/x-www-form-urlencoded.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>
    /// An HTTP POST of a form, started at construction; yield it to wait for it.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly Task<HttpResponseMessage> request;
        private string errorText;
        private byte[] body;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public bool isDone
        {
            get
            {
                if (body == null && errorText == null && request.IsCompleted)
                {
                    try
                    {
                        HttpResponseMessage response = request.GetAwaiter().GetResult();
                        body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!response.IsSuccessStatusCode)
                        {
                            errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                    catch (Exception e)
                    {
                        errorText = (e.InnerException ?? e).Message;
                        body = new byte[0];
                    }
                }
                return body != null;
            }
        }

        public string error
        {
            get { return isDone ? errorText : null; }
        }

        public byte[] bytes
        {
            get { return isDone ? body : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>
        /// Waits for the reply (at most the client's timeout), so a request takes no game time.
        /// </summary>
        public override bool keepWaiting
        {
            get { return !((IAsyncResult)request).AsyncWaitHandle.WaitOne() || !isDone; }
        }
    }
}
