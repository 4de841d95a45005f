// Stand-in for Unity's WWW: a real HTTP GET through HttpClient that a coroutine can wait for.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IAsyncWait
    {
        /// <summary>
        /// A request here fails with an error after 10 seconds, while Unity's WWW sets no timeout
        /// of its own.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<string[]> _request;

        public WWW(string url)
        {
            _request = Get(url);
        }

        private static async Task<string[]> Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(url))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    return new[] { body, error };
                }
            }
            catch (Exception e)
            {
                return new[] { "", e.Message };
            }
        }

        public bool isDone { get { return _request.IsCompleted; } }
        public string text { get { return isDone ? _request.Result[0] : ""; } }
        public string error { get { return isDone ? _request.Result[1] : null; } }
    }
}
