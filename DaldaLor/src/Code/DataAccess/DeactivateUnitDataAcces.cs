/*
 * Asks the middleware whether a unit must be deactivated for a tenant, using a blocking GET on an
 * HttpClient built in the constructor. A 401 Unauthorized reply is read as the deactivation
 * signal, and its JSON body becomes the returned DeactivateUnitModel. Every other status, and any
 * exception, gives null.
 */
using System;
using DaldaLor.Utils;
using NLog;
using DaldaLor.Code.NewModels;

namespace DaldaLor.Code.DataAccess
{
    internal class DeactivateUnitDataAcces
    {
        private readonly System.Net.Http.HttpClient httpClient;
        /// <summary>
        /// Static, so one logger is shared by all instances and is reassigned at the start of every
        /// call.
        /// </summary>
        private static Logger logger;
        private readonly string apiUrl = "";

        public DeactivateUnitDataAcces(string api = "")
        {
            if (!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = TenantDetailsManager.EnterpriseEndpoint;
            }
            httpClient = new System.Net.Http.HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        public DeactivateUnitModel CheckStatusCodeMustDeactivateUnit(Guid unitId, Guid tenantId)
        {
            // Assigned before the try so that the catch block can log through it.
            logger = LogManager.GetLogger("MainForm2 logs");
            try
            {

                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v3/disbaleUnit/{1}/{2}", KeyStrings.MIDDLEWAREROUTE, unitId, tenantId));
                var userGetResult = getUserTask.GetAwaiter().GetResult();

                // The body is read before the status check for every reply, but it is only used on
                // 401.
                var responseJson = userGetResult.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                

                //  verify if QUATAVO is deactivated
                if(userGetResult.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // Deserialized with System.Text.Json, whose default property matching is
                    // case-sensitive, unlike the Newtonsoft calls in the other data-access
                    // classes.
                    DeactivateUnitModel responseDeserialized = System.Text.Json.JsonSerializer.Deserialize<DeactivateUnitModel>(responseJson);
                    return responseDeserialized;
                    
                }
            }
            catch(Exception ex)
            {  
                Console.WriteLine(ex.Message);
                // Logs the global unit id from LicenseSettings rather than the unitId argument,
                // and a tenant id that falls back to Guid.Empty when unset.
                logger.Error($"[ERROR] [CheckStatusCodeMustDeactivateUnit] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [TenantId: {TenantDetailsManager.TenantId.GetValueOrDefault()}] Error message: {ex.Message}. inner: {ex.InnerException}");

            }

            // Reached for any status other than 401, including 200, and after any exception; null
            // means there is no deactivation data.
            return null;
        }
    }
}
