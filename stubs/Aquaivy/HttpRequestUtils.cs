// Replacement of the Aquaivy framework's HttpRequestUtils, written from this project's calls.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace Aquaivy.Core.Webs
{
    public static class HttpRequestUtils
    {
        /// <summary>
        /// Posts the body as JSON and waits for the reply's text. A new client each call, so the
        /// proxy setting of the moment applies; no answer throws.
        /// </summary>
        public static string Post(string url, string body)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(body ?? "", Encoding.UTF8, "application/json");
                using (var reply = client.Send(request))
                using (var reader = new StreamReader(reply.Content.ReadAsStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
