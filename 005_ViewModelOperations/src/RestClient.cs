/*
 * Sends JSON requests over HTTP and turns the replies into objects of type T. Each instance owns
 * one HttpClient, set up in the constructor with a base address and a JSON Accept header. Each
 * method sends a relative URL against that base. The GET methods only fetch, and the POST methods
 * serialize a T as a UTF-8 JSON body. All four check the status, then parse the reply as a single
 * T or as a List<T>.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ViewModelOperations
{
    public class RestClient<T> where T : class
    {
        private HttpClient _currentClient;

        public RestClient()
        {
            _currentClient = new HttpClient();
            // Relative apiUrl values resolve against this base. For example, "items/3" is appended
            // when the base ends in a slash.
            _currentClient.BaseAddress = new Uri(ServerAddress.Resolve("http://service-host.example/"));
            // Clearing first leaves application/json as the only Accept value.
            _currentClient.DefaultRequestHeaders.Accept.Clear();
            _currentClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        public async Task<T> GetSingleItemRequest(string apiUrl)
        {
            HttpResponseMessage response = await _currentClient.GetAsync(apiUrl).ConfigureAwait(continueOnCapturedContext: false);
            // A non-success status throws HttpRequestException here, before any body is read.
            response.EnsureSuccessStatusCode();

            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }

        public async Task<List<T>> GetMultipleItemsRequest(string apiUrl)
        {
            HttpResponseMessage response = await _currentClient.GetAsync(apiUrl).ConfigureAwait(continueOnCapturedContext: false);
            response.EnsureSuccessStatusCode();

            // A JSON array body fills the list, and a JSON null body yields null.
            return JsonConvert.DeserializeObject<List<T>>(response.Content.ReadAsStringAsync().Result);
        }

        public async Task<T> PostRequestWithSingleResponse(string apiUrl, T postObject)
        {
            var content = new StringContent(JsonConvert.SerializeObject(postObject), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await _currentClient.PostAsync(apiUrl, content);
            response.EnsureSuccessStatusCode();

            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
        }

        public async Task<List<T>> PostRequestWithListResponse(string apiUrl, T postObject)
        {
            var content = new StringContent(JsonConvert.SerializeObject(postObject), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await _currentClient.PostAsync(apiUrl, content);
            response.EnsureSuccessStatusCode();

            return JsonConvert.DeserializeObject<List<T>>(response.Content.ReadAsStringAsync().Result);
        }
    }
}
