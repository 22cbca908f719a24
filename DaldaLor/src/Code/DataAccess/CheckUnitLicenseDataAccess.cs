/*
 * Fetches the license validation text for a unit from the middleware, keyed by unit and current
 * tenant. The constructor resolves the base address, and CheckUnitLicense makes a blocking GET. A
 * 200 reply returns the raw response body. An empty unit id, any other status or any exception
 * returns an empty string. Failures are logged to both the NLog "file" logger and Datadog.
 */
using System;
using System.Net.Http;
using NLog;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
    public class CheckUnitLicenseDataAccess
    {
        private readonly HttpClient httpClient;
        private Logger logger { get; set; }
        private readonly string apiUrl = "";
        /// <summary>
        /// Each instance creates its own Datadog logger under the same fixed service name the other
        /// data-access classes use.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");
        /// <summary>
        /// An empty or omitted api uses TenantDetailsManager.EnterpriseEndpoint as BaseAddress.
        /// </summary>
        public CheckUnitLicenseDataAccess(string api= "")
        {
            logger = LogManager.GetLogger("file");
            if (!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = TenantDetailsManager.EnterpriseEndpoint;
            }
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }
        /// <summary>
        /// Consulta los unitFeatureCodes de una unidad para decirle que opciones se debe mostrar al usaurio
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public string CheckUnitLicense(Guid unitId)
        {
            // Guid.Empty skips the request and falls through to the final empty-string return.
            if (unitId != Guid.Empty)
            {
                try
                {
                    // A null TenantId formats as an empty string, so the route then ends in an
                    // empty segment, as in ".../validation/{unitId}/".
                    Guid? TenantId = TenantDetailsManager.TenantId;
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var getUserTask = httpClient.GetAsync(string.Format("{0}/api/units/license/validation/{1}/{2}", KeyStrings.MIDDLEWAREROUTE, unitId, TenantId));
                    // GetAwaiter().GetResult() blocks the calling thread until the response has
                    // arrived.
                    var userGetResult = getUserTask.GetAwaiter().GetResult();
                    if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        // The body is returned unparsed; its content is interpreted by the caller.
                        var response = userGetResult.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        logger.Info($"[CheckUnitLicense] [unitId: {unitId}] Ok response: {response}.");
                        return response;
                    }
                    else
                    {
                        logger.Warn($"[CheckUnitLicense] [unitId: {unitId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        dataDog.LogWarning($"[CheckUnitLicense] [unitId: {unitId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        // An empty string is the failure value for every status other than 200,
                        // the same value returned for Guid.Empty and for exceptions.
                        return "";
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn($"[CheckUnitLicense] [unitId: {unitId}] There was an error while getting the information: " + ex.Message);
                    dataDog.LogWarning($"[CheckUnitLicense] [unitId: {unitId}] There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    return "";
                }
            }
            return "";
        }
    }
}
