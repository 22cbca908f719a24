/*
 * Asks the middleware whether a scanner serial number is known, and reports the answer as a bool.
 * The constructor fixes the base address once. CheckForWis1000 then makes a blocking GET on that
 * instance's HttpClient and treats only a 200 reply as a match.
 */
using System;
using System.Net.Http;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
    public class CheckForWis1000DataAcces
    {
        /// <summary>
        /// Created once per instance and reused by every call, so default headers set on it stay
        /// between calls.
        /// </summary>
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";

        /// <summary>
        /// An empty or omitted api falls back to TenantDetailsManager.EnterpriseEndpoint; if that
        /// is empty as well, new Uri throws here in the constructor rather than on the first
        /// request.
        /// </summary>
        public CheckForWis1000DataAcces(string api = "")
        {
            if(!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = TenantDetailsManager.EnterpriseEndpoint;
            }
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        public bool CheckForWis1000(string serialNo)
        {
                // A null or empty serial number skips the network entirely and returns false.
                if (serialNo != null && !string.IsNullOrEmpty(serialNo))
                {
                    try
                    {
                        // TryAddWithoutValidation appends to an existing header, so any earlier
                        // value is removed first and repeat calls on this instance send a single value.
                        httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                        httpClient.DefaultRequestHeaders.Remove("api-version");
                        httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                        httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                        // The serial number becomes the last path segment as given, resolved
                        // against BaseAddress.
                        var getUserTask = httpClient.GetAsync(KeyStrings.MIDDLEWAREROUTE + "/api/checkScannerName/" + serialNo);
                        var userGetResult = getUserTask.GetAwaiter().GetResult();
                        // Only an exact 200 counts; any other status, including other 2xx codes
                        // such as 204, yields false.
                        if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Network, timeout and URI errors all end here and are reported as false,
                        // the same answer as an unknown serial.
                        Console.WriteLine(ex.Message);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
        }
    }
}
