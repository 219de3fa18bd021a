// Stand-in for the Unity engine: WWW and WWWForm, which make a real HTTP POST of the form.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<HttpResponseMessage> request;

        public WWW(string url, WWWForm form)
        {
            request = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        // The request is waited for when the coroutine first asks, so a run does not depend on the clock.
        public override bool keepWaiting
        {
            get
            {
                ((IAsyncResult)request).AsyncWaitHandle.WaitOne(10000);
                return false;
            }
        }

        public string error
        {
            get
            {
                if (!request.IsCompleted)
                {
                    return "timed out";
                }
                if (request.IsFaulted)
                {
                    return request.Exception.GetBaseException().Message;
                }
                return request.Result.IsSuccessStatusCode ? null : (int)request.Result.StatusCode + " " + request.Result.ReasonPhrase;
            }
        }

        public void Dispose()
        {
            if (request.IsCompletedSuccessfully)
            {
                request.Result.Dispose();
            }
        }
    }
}
