/*
 * Wraps one HttpClient, bound to the configured server address, for JSON GET and POST calls and
 * for a form-encoded POST. Each method first checks internet access. When offline it shows an
 * alert on the main page and returns null. When online it returns the deserialized body only for
 * 200 OK, and null for any other status or any exception. The two POST methods store the last
 * received status code in statusCode, where callers can read it after the call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ObleRix.Services
{
    public class ServicessClient
    {
        /// <summary>
        /// Holds the integer form of the last POST response status. GetAsync, offline calls and
        /// calls that throw before a response arrives leave it untouched, so it can still hold the
        /// value from an earlier request.
        /// </summary>
        public int statusCode;
        HttpClient httpClient;
        /// <summary>
        /// Evaluated on every access, so each request re-reads the current connectivity.
        /// </summary>
        bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;
        public ServicessClient()
        {
            HttpClientHandler messageHandler = new HttpClientHandler()
            {
            };
            httpClient = new HttpClient(messageHandler);
            // Relative Uri arguments below are resolved against this base, so ServerAddress must
            // parse as an absolute URI or the constructor throws.
            httpClient.BaseAddress = new Uri(Helpers.Settings.ServerAddress);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
        //……………………………………for GET method………………………………………………………………
        public async Task<T> GetAsync<T>(string Uri) where T : class
        {
            if (IsConnected)
            {
                try
                {
                    var response = await httpClient.GetAsync(Uri);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }
                }
                catch (Exception)
                {
                    // Network failures, timeouts and JSON errors all end here, so a null result
                    // does not tell the caller which kind of failure happened.
                    return null;
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", "check your connection", "ok");
            }
            return null;
        }
        //……………………………………for POST method………………………………………………………………
        public async Task<T> PostAsync<T>(string Uri, object param) where T : class
        {

            if (IsConnected)
            {
                try
                {

                    // The whole param object becomes the JSON body, so an anonymous wrapper like
                    // new { model } is sent as {"model": ...}.
                    var content = new StringContent(JsonConvert.SerializeObject(param), Encoding.UTF8, "application/json");

                    var response = await httpClient.PostAsync(Uri, content);
                    statusCode = ((int)response.StatusCode);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());


                    }

                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", "check your connection", "ok");
            }

            return null;
        }

        public async Task<T> PostDictAsync<T>(string Uri, object param) where T : class
        {

            if (IsConnected)
            {
                try
                {
                    // Round-trips param through JSON to get flat name/value pairs: new { name =
                    // "a", id = 3 } becomes the form body name=a&id=3. A nested object or array
                    // property makes this deserialization throw, and the catch below turns that
                    // into null.
                    Dictionary<string, string> values = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(param));
                    var content = new FormUrlEncodedContent(values);

                    var response = await httpClient.PostAsync(Uri, content);
                    statusCode = ((int)response.StatusCode);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());


                    }

                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("", "check your connection", "ok");
            }

            return null;
        }
    }
}
