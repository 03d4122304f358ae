using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace BRADADEX.App.Services
{
    /// <summary>
    /// Sends the app's requests to its server. Each call waits for the answer, as every caller
    /// expects; bodies go as JSON, and the token of the last login goes with every request.
    /// </summary>
    public static class ApiHelper
    {
        private static readonly HttpClient client = new HttpClient();

        public static string BaseAddress { get; set; } = "http://localhost:5000/";

        public static string AuthToken { get; set; }

        /// <summary>
        /// Answers the body text of the reply, whatever its status.
        /// </summary>
        public static string Get(string path)
        {
            return Send(HttpMethod.Get, path, null).Content.ReadAsStringAsync().Result;
        }

        public static string Get(string path, Dictionary<string, string> query)
        {
            return Get(path + "?" + string.Join("&", query.Select(x => x.Key + "=" + WebUtility.UrlEncode(x.Value))));
        }

        public static HttpResponseMessage Post(string path, object body)
        {
            return Send(HttpMethod.Post, path, body);
        }

        public static HttpResponseMessage Put(string path, object body)
        {
            return Send(HttpMethod.Put, path, body);
        }

        private static HttpResponseMessage Send(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, new Uri(new Uri(BaseAddress), path));

            if (!string.IsNullOrEmpty(AuthToken))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AuthToken);
            }

            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }

            return client.SendAsync(request).Result;
        }
    }
}
