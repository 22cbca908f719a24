/*
 * Posts a scanned document as JSON to a dmvscan route and returns the list of DMVModel entries the
 * server sends back. The constructor puts the whole route, ending in a slash, into the client's
 * base address, so ValidateId posts only the document id as a relative path. Every failure ends in
 * null rather than an exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using AssureTec.AssureID.Engine.AAMVA6;
using AssureTec.AssureID.SDK.Common;
using Document = AssureTec.AssureID.SDK.TransactionDocument.Document;
using DocumentProcessingResult = AssureTec.AssureID.SDK.TransactionDocument.DocumentProcessingResult;
using DocumentReading = AssureTec.AssureID.SDK.TransactionDocument.DocumentReading;
using AssureTec.AssureID.Common.Net;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.DataAccess
{
    class DMV_Service
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";

        public DMV_Service(string api = "")
        {
            // With no api argument the tenant's enterprise endpoint is used. The trailing slash
            // keeps the last segment: against "…/api/dmvscan/" a relative "abc" resolves to
            // "…/api/dmvscan/abc", while without the slash "abc" would replace "dmvscan".
            apiUrl = string.IsNullOrEmpty(api) ? $"{TenantDetailsManager.EnterpriseEndpoint}/{KeyStrings.MIDDLEWAREROUTE}/api/dmvscan/" : $"{api}/{KeyStrings.MIDDLEWAREROUTE}/api/dmvscan/";
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        /// <summary>
        /// Returns null for a non-success status, for a body that does not parse as a DMVModel
        /// list, and for any exception while sending; only the exception message is written to the
        /// console.
        /// </summary>
        public List<DMVModel> ValidateId(string documentId, HistoryDocument document)
        {
            try
            {
                // Set on the client's default headers, so they go with this request and any later
                // one from this instance.
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<SUBSCRIPTION_KEY>");
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");

                var content = new StringContent(JsonConvert.SerializeObject(document), System.Text.Encoding.UTF8, "application/json");

                // Send the request
                var response = httpClient.PostAsync(documentId, content).GetAwaiter().GetResult();

                if (response.IsSuccessStatusCode)
                {
                    var jsonContent = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();

                    try
                    {
                        return JsonConvert.DeserializeObject<List<DMVModel>>(jsonContent);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        return null;
                    }


                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }


    }
}
