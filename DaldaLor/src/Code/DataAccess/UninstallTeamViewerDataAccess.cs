/*
 * Asks the server, by a GET for a unit id, whether that unit is allowed, and returns the answer as
 * a bool. The default is allowed: only a 401 Unauthorized response returns false, while a default
 * unit id, any other status and any request failure all return true.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using DaldaLor.Code;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using AssureTec.AssureID.Engine.AAMVA6;
using AssureTec.AssureID.SDK.Common;
using Document = AssureTec.AssureID.SDK.TransactionDocument.Document;
using DocumentProcessingResult = AssureTec.AssureID.SDK.TransactionDocument.DocumentProcessingResult;
using DocumentReading = AssureTec.AssureID.SDK.TransactionDocument.DocumentReading;
using AssureTec.AssureID.Common.Net;
using DaldaLor.Code.DocEngines;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.DataAccess
{
    class UninstallTeamViewerDataAccess
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";

        public UninstallTeamViewerDataAccess(string api = "")
        {
            // With no api argument the tenant's enterprise endpoint is used as the base address.
            apiUrl = string.IsNullOrEmpty(api) ? TenantDetailsManager.EnterpriseEndpoint : api;
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }


        /// <summary>
        /// A default (empty) Guid skips the request entirely. Status codes other than 401,
        /// including other error codes, count as allowed.
        /// </summary>
        public bool CheckIfTeamViewerIsAllowed(Guid unitId)
        {
            if (unitId != default)
            {
                try
                {
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<SUBSCRIPTION_KEY>");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");

                    var response = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/disableTeamViewer/{unitId}").GetAwaiter().GetResult();
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // A failed request, such as a network error, is treated as allowed after the
                    // message is written to the console.
                    Console.WriteLine(ex.Message);
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
    }
}
