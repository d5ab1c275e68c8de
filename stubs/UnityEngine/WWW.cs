// Stand-in for the Unity engine's WWW: a real HTTP GET in the background.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        private readonly Task<(byte[] body, string error)> m_request;

        public WWW(string url) { m_request = Get(url); }

        /// <summary>A client of its own, so it takes the proxy setting in force now.</summary>
        private static async Task<(byte[], string)> Get(string url)
        {
            try
            {
                using var client = new HttpClient();
                using var response = await client.GetAsync(url);
                var body = await response.Content.ReadAsByteArrayAsync();
                return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (new byte[0], e.Message);
            }
        }

        public bool isDone { get { return m_request.IsCompleted; } }
        public string error { get { return m_request.Result.error; } }
        public string text { get { return Encoding.UTF8.GetString(m_request.Result.body); } }
        public Texture2D texture { get { return new Texture2D(m_request.Result.body); } }
    }
}
