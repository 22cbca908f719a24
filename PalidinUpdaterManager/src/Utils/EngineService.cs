/*
 * Queries the update service about one unit over a single HttpClient, blocking on each
 * asynchronous call. The constructor picks the base address, using a built-in default when none is
 * given. Both methods remove and re-add the subscription-key and api-version default headers
 * before each request, because those headers stay on the shared client between calls.
 * CheckEngineByApi returns a unit's engine response as raw text, and GetStringList returns a JSON
 * list of strings. Both methods return null on failure.
 */
using Newtonsoft.Json;
using PalidinResources.Utils;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace PalidinUpdaterManager.Utils
{
    internal class EngineService
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";
        private DataDogLogger logger = new DataDogLogger("PALIDIN-UpdateManager");

        /// <summary>
        /// A null or empty api selects the default base address instead.
        /// </summary>
        public EngineService(string api = "")
        {
            if (!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = "https://updates-api.example";
            }
            // new Uri throws on a non-absolute address, so a bad api fails construction.
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        /// <summary>
        /// Returns the raw response body on success. It returns null for a default Guid, a
        /// non-success status, a null response or any exception. writer is used on every path,
        /// including the catch block, so it must not be null.
        /// </summary>
        public string CheckEngineByApi(Guid unitId, LogWriter writer)
        {
            // A default Guid is rejected without sending any request.
            if (unitId != default)
            {
                try
                {
                    // TryAddWithoutValidation appends rather than replaces, so any earlier copy of
                    // these headers is removed first to keep a single value on later requests.
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR-APIM-SUBSCRIPTION-KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    // GetAwaiter().GetResult() blocks the calling thread and rethrows the task's
                    // original exception, which the catch below turns into null.
                    var response = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/unit/engine/{unitId}").GetAwaiter().GetResult();
                    if (response != null)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseString = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            // ValidateEngine only shapes the log text; the caller gets the
                            // unmodified responseString.
                            writer.LogWrite($"[CheckEngineByApi] [INFO Updater] response from API: [{DownloaderHelper.ValidateEngine(responseString)}]");
                            return responseString;
                        }
                        else
                        {
                            writer.LogWrite($"[CheckEngineByApi] [ERROR] Error on API response [{response.StatusCode}] to [{httpClient.BaseAddress}] ");
                            logger.LogError($"[CheckEngineByApi] Error on API response [{response.StatusCode}] to [{httpClient.BaseAddress}]");
                            return null;
                        }
                    }
                    else
                    {
                        // This branch returns nothing itself and falls through to the final return
                        // null.
                        writer.LogWrite($"[CheckEngineByApi] [ERROR Updater] No response on API call to [{httpClient.BaseAddress}]");
                        logger.LogError($"[CheckEngineByApi] No response on API call to [{httpClient.BaseAddress}]");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    writer.LogWrite($"[ERROR Updater] Exception calling API [{ex.Message}]");
                    return null;
                }
            }
            else
            {
                writer.LogWrite($"[Error Updater] Invalid unitId");
                return null;
            }
            // Reached only from the null-response branch above.
            return null;
        }

        /// <summary>
        /// The status code is not checked: the body is deserialized whatever it is, and if it is
        /// not a JSON array of strings, the exception is caught and null is returned. Failures are
        /// written only to the console, not to any logger.
        /// </summary>
        public List<string> GetStringList(Guid unit_id)
        {
            try
            {
                httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                httpClient.DefaultRequestHeaders.Remove("api-version");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR-APIM-SUBSCRIPTION-KEY");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                var response = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/units/msi/{unit_id}").GetAwaiter().GetResult();

                if (response != null)
                {
                    // Result wraps failures in AggregateException, which the general catch still
                    // handles.
                    return JsonConvert.DeserializeObject<List<string>>(response.Content.ReadAsStringAsync().Result);
                    
                }
                else
                {
                    return null;
                    
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

    }
}
