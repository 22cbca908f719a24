/*
 * Sends REST requests to the enterprise endpoint, with a typed variant that deserializes into T
 * and two untyped variants. Each call builds a new RestClient on
 * TenantDetailsManager.EnterpriseEndpoint and adds the api-version and subscription-key headers to
 * the caller's request. If anything throws, it logs a warning that names the endpoint, uploads the
 * logs and rethrows.
 */
using NLog;
using RestSharp;
using System;
using DaldaLor.Properties;
using DaldaLor.Utils;

namespace DaldaLor.Code.Enterprise
{
    public  static class FFDataAPIService
    {
        /// <summary>
        /// Builds a client on the current EnterpriseEndpoint, adds the headers and executes the
        /// request, deserializing the body into T. Only exceptions thrown inside the try reach the
        /// catch; a failed response that Execute returns goes back to the caller unchanged.
        /// </summary>
        public static RestResponse<T> SendFFAPIRequest<T>(RestRequest request) where T : new()
        {
            try
            {
                var client = new RestClient(TenantDetailsManager.EnterpriseEndpoint);
                request.AddHeader("api-version", "v1");
                request.AddHeader("Ocp-Apim-Subscription-Key", TenantDetailsManager.SubscriptionKey);
                return client.Execute<T>(request);
            }
            catch(Exception ex)
            {
                // The warning text is fixed whatever the exception was, and it records the
                // endpoint that was in use when the failure happened.
                var logger = LogManager.GetLogger("API call");
                logger.Warn("Base URL was null, EnterpriseEndpoint used: " + TenantDetailsManager.EnterpriseEndpoint);
                LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                throw ex;
            }           
        }

        /// <summary>
        /// Same flow as the generic overload, but it returns the raw response with no
        /// deserialization.
        /// </summary>
        public static RestResponse SendFFAPIRequest(RestRequest request)
        {
            try
            {
                var client = new RestClient(TenantDetailsManager.EnterpriseEndpoint);
                request.AddHeader("api-version", "v1");
                request.AddHeader("Ocp-Apim-Subscription-Key", TenantDetailsManager.SubscriptionKey);
                return client.Execute(request);
            }
            catch (Exception ex)
            {
                var logger = LogManager.GetLogger("API call");
                logger.Warn("Base URL was null, EnterpriseEndpoint used: " + TenantDetailsManager.EnterpriseEndpoint);
                LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                throw ex;
            }
        }

        /// <summary>
        /// Its body matches the untyped SendFFAPIRequest, with the same endpoint, headers and
        /// failure handling.
        /// </summary>
        public static RestResponse SendFFAPIRequestNewPortal(RestRequest request)
        {
            try
            {
                var client = new RestClient(TenantDetailsManager.EnterpriseEndpoint);
                request.AddHeader("api-version", "v1");
                request.AddHeader("Ocp-Apim-Subscription-Key", TenantDetailsManager.SubscriptionKey);
                return client.Execute(request);
            }
            catch (Exception ex)
            {
                var logger = LogManager.GetLogger("API call");
                logger.Warn("Base URL was null, EnterpriseEndpoint used: " + TenantDetailsManager.EnterpriseEndpoint);
                LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                throw ex;
            }
        }
    }
}
