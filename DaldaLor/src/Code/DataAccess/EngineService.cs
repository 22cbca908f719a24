/*
 * Wraps three synchronous GET calls to a middleware API about the unit's engine, edition and
 * registry, all sent through one HttpClient owned by each instance. The constructor fixes the base
 * address once, and each method gives a path relative to it, built from KeyStrings.MIDDLEWAREROUTE
 * and the given ids. Every call first removes and then re-adds the subscription-key and
 * api-version headers on that shared client. Each async call is blocked on with
 * GetAwaiter().GetResult(). Failures come back as null, false or an empty VerifyUnitModel rather
 * than as exceptions.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using System.Management;
using NLog;
using Newtonsoft.Json;
using DaldaLor.Code.Entities;

namespace DaldaLor.Code.DataAccess
{
    internal class EngineService
    {
        /// <summary>
        /// Shared by every instance for the error log in CheckUnitEdition; GetRegistryInfo does not
        /// use it, because its own dataDog parameter hides this field.
        /// </summary>
        public static DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";

        /// <summary>
        /// An empty or null api falls back to TenantDetailsManager.EnterpriseEndpoint. That value
        /// must be an absolute URI, or new Uri throws here, before any request is made.
        /// </summary>
        public EngineService(string api = "")
        {
            if (!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = TenantDetailsManager.EnterpriseEndpoint;
            }
            // The relative paths built by the methods are resolved against this address by the
            // usual Uri rules, so a base with no trailing slash loses its last segment when
            // combined.
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        /// <summary>
        /// Check Engine By Api
        /// </summary>
        public string CheckEngineByApi(Guid unitId)
        {
            // An empty id skips the request and returns null, the same result as an exception.
            if (unitId != Guid.Empty)
            {
                try
                {
                    // The headers are removed before they are added because
                    // TryAddWithoutValidation would otherwise append a second value on each later
                    // call through this shared client.
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var response = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/unit/engine/{unitId}").GetAwaiter().GetResult();
                    // The status code is not checked, so an error response's body is returned as
                    // if it were a normal result.
                    if (response != null)
                    {
                        var responseString = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        return responseString;
                    }
                    return null;

                }
                catch (Exception e)
                {
                    // The exception is only written to the console, so the caller cannot tell a
                    // failure apart from an empty id.
                    Console.WriteLine(e.Message);
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Check Unit Edition
        /// </summary>
        public bool CheckUnitEdition(Guid tenantId)
        {
            if (tenantId != Guid.Empty)
            {
                try
                {
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var url = $"{KeyStrings.MIDDLEWAREROUTE}/api/units/registration/{tenantId}";
                    var response = httpClient.GetAsync(url).GetAwaiter().GetResult();
                    // True needs both a 200 status and a body that is exactly the text true. For
                    // example, a body of True, or of true wrapped in JSON quotes, gives false.
                    if (response != null && response.StatusCode == HttpStatusCode.OK)
                    {
                        string result = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        return result == "true" ? true : false;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // The id is logged under the UnitId label, although the parameter is a tenant
                    // id.
                    dataDog.LogError($"[ERROR] [CheckUnitEdition] [UnitId: {tenantId}] [MachineName: {Environment.MachineName}] Error validating unit.");
                    return false;
                }
            }
            return false;
        }

        public VerifyUnitModel GetRegistryInfo(Guid tenantId, Logger logger, DataDogLogger dataDog)
        {
            // The unit is identified by the machine name, not by a Guid; tenantId is sent without
            // checking it for Guid.Empty.
            string unitId = Environment.MachineName;
            if (unitId != null)
            {
                try
                {
                    logger.Info($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Fetching registry info from back.");
                    dataDog.LogInfo($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Fetching registry info from back.");
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var url = $"{KeyStrings.MIDDLEWAREROUTE}/api/updates/unit/engine/{unitId}/{tenantId}";
                    var response = httpClient.GetAsync(url).GetAwaiter().GetResult();
                    if (response != null)
                    {
                        // The body is deserialized whatever the status code. A body that
                        // deserializes to null is returned as null, not as an empty model.
                        var custResult = JsonConvert.DeserializeObject<VerifyUnitModel>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                        if (custResult != null)
                        {
                            logger.Info($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Successfully fetched registry info from back.");
                            dataDog.LogInfo($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Successfully fetched registry info from back.");
                        }
                        else
                        {
                            logger.Info($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] No registry info found from back.");
                            dataDog.LogInfo($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] No registry info found from back.");
                        }
                        return custResult;
                    }
                    else
                    {
                        logger.Info($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] No registry info found from back. Status code: {response.StatusCode}");
                        dataDog.LogInfo($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] No registry info found from back. Status code: {{response.StatusCode");
                        // This branch and the catch below return a new, empty VerifyUnitModel, so
                        // the caller gets null only when deserialization yields null.
                        return new VerifyUnitModel();
                    }
                }
                catch (Exception e)
                {
                    logger.Error(e, $"[ERROR] [GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Error fetching registry info from back. ErrorMsg: {e.Message}");
                    dataDog.LogError($"[ERROR] [GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Error fetching registry info from back. ErrorMsg: {e.Message}");
                    return new VerifyUnitModel();
                }
            }
            else
            {
                logger.Info($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Invalid unit name.");
                dataDog.LogInfo($"[GetRegistryInfo] [UnitName: {unitId}] [TenantId: {tenantId}] Invalid unit name.");
                return new VerifyUnitModel();
            }
        }

    }
}
