/*
 * Fetches redaction coordinates for a unit's document type, and asks the middleware to send an
 * email notification about a redacted document. Both methods clear and re-add the subscription and
 * version headers on the instance's HttpClient before making a blocking GET. The coordinates route
 * uses unit, state code and id type; the email route uses unit, document, tenant and source
 * application. Outcomes go to the static NLog "Engine logs" logger and to Datadog. Failures return
 * an empty CensorImageModel or an empty string rather than null.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
    internal class DocumentRedactedDataAccess
    {
        private readonly System.Net.Http.HttpClient httpClient;
        /// <summary>
        /// Static, so all instances share it; each method reassigns it before first use.
        /// </summary>
        private static Logger logger;
        private readonly string apiUrl = "";
        /// <summary>
        /// Static, so every instance logs through the same Datadog logger.
        /// </summary>
        private static DataDogLogger loggerDog = new DataDogLogger("ZENVILIX-Desktop");
        /// <summary>
        /// An empty or omitted api uses TenantDetailsManager.EnterpriseEndpoint; if that is also
        /// empty, new Uri throws here.
        /// </summary>
        public DocumentRedactedDataAccess(string api = "")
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

        public CensorImageModel GetDocCoordinates(Guid unitId, string stateCode, string engine, string idType)
        {
            // Set before the first log line; the catch below relies on it already being assigned.
            logger = LogManager.GetLogger("Engine logs");
            logger.Info($"[GetDocCoordinates] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [StateCode: {stateCode}] [Engine: {engine}] [idType: {idType}] Get coordinates start");
            loggerDog.LogInfo($"[GetDocCoordinates] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [StateCode: {stateCode}] [Engine: {engine}] [idType: {idType}] Get coordinates start");
            try
            {
                httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                httpClient.DefaultRequestHeaders.Remove("api-version");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                // engine is only logged; the route is built from unitId, stateCode and idType, in
                // that order.
                var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v2/documents/redacted/{1}/{2}/{3}", KeyStrings.MIDDLEWAREROUTE, unitId, stateCode, idType));
                var userGetResult = getUserTask.GetAwaiter().GetResult();
                // The body is read before the status check, so the "end" log line shows it for
                // every status, error replies included.
                var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                logger.Info($"[GetDocCoordinates] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [StateCode: {stateCode}] [Engine: {engine}] [idType: {idType}] Get coordinates end. Response: {userStringReadTask}");
                loggerDog.LogInfo($"[GetDocCoordinates] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [StateCode: {stateCode}] [Engine: {engine}] [idType: {idType}] Get coordinates end. Response: {userStringReadTask}");
                if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // On 200 the body is parsed with Newtonsoft.Json; a parse failure throws into
                    // the catch and gives the empty model.
                    var responseGetContext = JsonConvert.DeserializeObject<CensorImageModel>(userStringReadTask);
                    return responseGetContext;
                }
                else
                {
                    logger.Error($"[ERROR] [GetDocCoordinates] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [idType: {idType}] Error getting response, status code: {userGetResult.StatusCode}");
                    loggerDog.LogError($"[ERROR] [GetDocCoordinates] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [idType: {idType}] Error getting response, status code: {userGetResult.StatusCode}");
                    // Failure is signalled by a new, empty CensorImageModel; callers get a
                    // non-null object whose properties hold their default values.
                    return new CensorImageModel();
                }
            }
            catch (Exception ex)
            {                
                Console.WriteLine(ex.Message);
                logger.Error($"[ERROR] [GetDocCoordinates] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [idType: {idType}] Error message: {ex.Message}. inner: {ex.InnerException}");
                loggerDog.LogError($"[ERROR] [GetDocCoordinates] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [idType: {idType}] Error message: {ex.Message}. inner: {ex.InnerException}");
                return new CensorImageModel();

            }
        }
        /// <summary>
        /// IMPORTANT
        /// Method to send Email
        /// THIS IS AN ENDPOINT, SO THIS IS ONLY AN EXAMPLE OF HOW TO SEND IT, 
        /// THE BEST PRACTICE FOR IMPLEMENTATION IS MAKE THIS MANUALLY IN THE 
        /// CORRESPONDING ENDPOINT
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public string SendEmailNotificationForCoordites(Guid documentId)
        {
            // The unit comes from LicenseSettings, not from a parameter. A missing tenant becomes
            // Guid.Empty, so the route then carries 00000000-0000-0000-0000-000000000000 in the
            // tenant segment.
            Guid unitId = LicenseSettings.GlobalUnitId;
            Guid tenantId = TenantDetailsManager.TenantId.GetValueOrDefault();
            // A separate Datadog logger, used only for the success message; errors go through the
            // static loggerDog.
            DataDogLogger emailLoggerDog = new DataDogLogger("ZENVILIX-Desktop");
            // The last route segment is whatever RedactionHelper.IdTypeString holds at call time.
            string sourceApplication = RedactionHelper.IdTypeString;
            try
            {
                // Assigned at the top of the try so that the catch can log through it.
                logger = LogManager.GetLogger("Engine logs");
                logger.Info($"[SendEmailNotificationForCoordites] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}] Send Email coordinates start");
                loggerDog.LogInfo($"[SendEmailNotificationForCoordites] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}] Send Email coordinates start");

                httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                httpClient.DefaultRequestHeaders.Remove("api-version");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                // The notification is triggered by a GET; the route segments are unit, document,
                // tenant and source application.
                var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v2/documents/redacted/email/{1}/{2}/{3}/{4}", KeyStrings.MIDDLEWAREROUTE, unitId, documentId, tenantId, sourceApplication));
                var userGetResult = getUserTask.GetAwaiter().GetResult();

                if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    logger.Info($"[SendEmailNotificationForCoordites] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [tenantId: {tenantId}] Get coordinates end. Response: {userStringReadTask}");
                    emailLoggerDog.LogInfo($"[INFO] [SendEmailNotificationForCoordites] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}] Email sent successfully.");
                    // On 200 the raw body is returned as is; any other status or an exception
                    // returns an empty string.
                    return userStringReadTask;
                }
                else
                {
                    logger.Error($"[ERROR] [SendEmailNotificationForCoordites] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}]  Error getting response, status code: {userGetResult.StatusCode}");
                    loggerDog.LogError($"[ERROR] [SendEmailNotificationForCoordites] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}]  Error getting response, status code: {userGetResult.StatusCode}");
                    return "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                logger.Error($"[ERROR] [SendEmailNotificationForCoordites] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}]  Error message: {ex.Message}. inner: {ex.InnerException}");
                loggerDog.LogError($"[ERROR] [SendEmailNotificationForCoordites] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] [documentId: {documentId}] [tenantId: {tenantId}]  Error message: {ex.Message}. inner: {ex.InnerException}");
                return "";

            }
        }
    }
}
