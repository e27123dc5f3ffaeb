/*
 * Sends JSON requests over one shared HttpClient and deserializes responses into the caller's
 * type. Each request method parses the url, rebuilds the default headers, sends, and returns the
 * deserialized body on success. A non-success status or HttpRequestException yields default(T)
 * instead of an exception. After Dispose the instance can't send.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;

using MobileApp.Core.DataLayer.Abstraction;

namespace MobileApp.Core.DataLayer
{
    public class RestService : IRestService, IDisposable
    {
        /// <summary>
        /// Reused by every call on this instance and released only by Dispose.
        /// </summary>
        HttpClient client;

        public RestService()
        {
            client = new HttpClient(new HttpClientHandler
            {
                ClientCertificateOptions = ClientCertificateOption.Automatic

            });
            // HttpClient cancels requests over 45 seconds with TaskCanceledException, which none
            // of the catch blocks below handle, so it reaches the caller.
            client.Timeout = TimeSpan.FromSeconds(45);

        }

        /// <summary>
        /// Runs at the start of each request, after the url is parsed, so every call sends the same
        /// default headers.
        /// </summary>
        void SetupHttpClient()
        {

            // Clear runs first, so the JSON Accept header stays with the subscription key and
            // no-cache headers.
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", "{YOUR_SUBSCRIPTION_KEY}");
            client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
        }

        public async Task<T> GetAsync<T>(string url)
        {
            try
            {

                // new Uri throws UriFormatException on a malformed or relative url before any
                // network call, and that exception reaches the caller.
                var stringToUri = new Uri(url);
                SetupHttpClient();

                var response = await client.GetAsync(stringToUri);

                if (response.IsSuccessStatusCode)
                {

                    var responseBody = await response.Content.ReadAsStringAsync();
                    var responseResult = JsonConvert.DeserializeObject<T>(responseBody);

                    return responseResult;

                }

                // A non-success status gives default(T), null for reference types, the same result
                // as a JSON body of null.
                return default(T);

            }
            catch (HttpRequestException e)
            {
                return default(T);
            }
        }


        public async Task<T> GetAsyncWithParameter<T>(string url, Dictionary<string, string> parameters)
        {
            try
            {

                var stringToUri = new Uri(url);
                SetupHttpClient();

                // Starts an empty collection whose ToString URL-encodes its pairs as key=value
                // joined by &; a null dictionary throws at the foreach.
                var queryStrings = HttpUtility.ParseQueryString(string.Empty);
                foreach (KeyValuePair<string, string> item in parameters)
                {
                    queryStrings.Add(item.Key, item.Value);

                }



                var builder = new UriBuilder(url);

                // Appends the encoded pairs after the url's existing query, separated by &; e.g.
                // {a:"1", b:"2"} adds a=1&b=2.
                builder.Query = builder.Query + "&" + queryStrings.ToString();

                // The parameters travel in the query string only; a GET carries no body.
                var req = new HttpRequestMessage(HttpMethod.Get, builder.ToString());



                var response = await client.SendAsync(req);

                if (response.IsSuccessStatusCode)
                {

                    var responseBody = await response.Content.ReadAsStringAsync();
                    var responseResult = JsonConvert.DeserializeObject<T>(responseBody);

                    return responseResult;

                }

                return default(T);

            }
            catch (HttpRequestException e)
            {
                return default(T);
            }
        }



        public async Task<T> PostAsync<T>(string url, object requestData)
        {

            try
            {
                var stringToUri = new Uri(url);
                SetupHttpClient();

                // Serializes with Json.NET defaults; a null requestData is sent as the literal
                // null.
                string requestString = JsonConvert.SerializeObject(requestData);
                var stringContent = new StringContent(requestString);
                // Replaces StringContent's default text/plain type so the body is declared as
                // JSON.
                stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                var response = await client.PostAsync(stringToUri, stringContent);
                // Throws HttpRequestException on a non-success status, which the catch below turns
                // into default(T).
                response.EnsureSuccessStatusCode();


                if (response.IsSuccessStatusCode)
                {

                    string responseBody = await response.Content.ReadAsStringAsync();

                    T responseResult = JsonConvert.DeserializeObject<T>(responseBody);
                    return responseResult;

                }

                return default(T);

            }
            catch (TimeoutException te)
            {
                return default(T);
            }
            catch (HttpRequestException e)
            {

                return default(T);
            }


        }


        public void Dispose()
        {
            // With the field null, any later request fails with NullReferenceException in
            // SetupHttpClient.
            client.Dispose();
            client = null;
            GC.Collect();
        }
    }
}
