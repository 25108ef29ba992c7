using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ViewModelOperations;

namespace App5.ViewModelOperations
{
    /// <summary>
    /// JSON client of the social app's REST API at RestClient's service address. Bodies and answers
    /// are JSON, scalars too. With throwOnError false a failed request (no answer, a non-2xx
    /// status, an unreadable body) gives default(T) instead of an exception.
    /// </summary>
    public class LanberaApiClient
    {
        const string ServiceAddress = "http://service-host.example/";
        static readonly HttpClient Client = new HttpClient();

        public static LanberaApiClient Instance { get; } = new LanberaApiClient();

        public Task<T> GetRequest<T>(string url, bool throwOnError = true)
        {
            return GetRequestByUrl<T>(ServiceAddress, url, throwOnError);
        }

        public async Task<T> GetRequestByUrl<T>(string baseUrl, string url, bool throwOnError = true)
        {
            try
            {
                return await Read<T>(await Client.GetAsync(Address(baseUrl, url)));
            }
            catch (Exception) when (!throwOnError)
            {
                return default;
            }
        }

        public async Task<TOut> PostRequest<TIn, TOut>(string url, TIn body, bool throwOnError = true)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                return await Read<TOut>(await Client.PostAsync(Address(ServiceAddress, url), content));
            }
            catch (Exception) when (!throwOnError)
            {
                return default;
            }
        }

        /// <summary>
        /// Resolved on every request, so a changed APP5_SERVER_URL takes effect at once.
        /// </summary>
        static Uri Address(string baseUrl, string url)
        {
            return new Uri(new Uri(ServerAddress.Resolve(baseUrl)), url);
        }

        static async Task<T> Read<T>(HttpResponseMessage response)
        {
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }
    }
}
