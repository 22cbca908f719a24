/*
 * Posts a support ticket as JSON to the customer-support route under the API address given to the
 * constructor, and reports the outcome as a bool. The constructor sets the base address and the
 * subscription-key and api-version headers on the client once, so every RegisterTicket call sends
 * them. Results go to the NLog "file" logger, and failures also go to the DataDogLogger.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using DaldaLor.Code;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using DaldaLor.Code.DocEngines;
using AssureTec.AssureID.Engine.AAMVA6;
using AssureTec.AssureID.SDK.Common;
using Document = AssureTec.AssureID.SDK.TransactionDocument.Document;
using DocumentProcessingResult = AssureTec.AssureID.SDK.TransactionDocument.DocumentProcessingResult;
using DocumentReading = AssureTec.AssureID.SDK.TransactionDocument.DocumentReading;
using AssureTec.AssureID.Common.Net;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.DataAccess
{
    class CustomerService
    {
        private readonly HttpClient httpClient;
        /// <summary>
        /// Static, so all instances share it; each constructor call reassigns it to the same "file"
        /// logger.
        /// </summary>
        private static Logger logger;
        private DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        public CustomerService(string api)
        {
            logger = LogManager.GetLogger("file");
            httpClient = new HttpClient { BaseAddress = new Uri(api) };

            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<SUBSCRIPTION_KEY>");
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");

        }

        /// <summary>
        /// Blocks the caller until the POST and the body read finish. Any 2xx status returns true
        /// and any other status returns false; an exception from the request, such as a network
        /// failure, is not caught and reaches the caller.
        /// </summary>
        public bool RegisterTicket(TicketModel tickets)
        {

            var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(tickets), System.Text.Encoding.UTF8, "application/json");

            HttpResponseMessage httpresponse = httpClient.PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/CustomerSupport", content).GetAwaiter().GetResult();

            if (httpresponse.IsSuccessStatusCode)
            {
                var jsonContent = httpresponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                logger.Info($"[RegisterTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Ticket Registered Successfully. Response: {jsonContent}.");

                return true;
            }
            else
            {
                // The body is read on failure too, so the server's reason appears in both logs.
                var response = httpresponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                logger.Error($"[RegisterTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: status code:  {httpresponse.StatusCode}. Reason: {response}.");
                dataDog.LogError($"[RegisterTicket] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error Registering Ticket: status code: {httpresponse.StatusCode}. Reason: {response}.");

                return false;
            }
        }

    }
}
