/*
 * Uploads one scanned document with its alerts to a v2 documents endpoint. InsertTransaction2
 * first calls PrepareDocForNewPortal, which pulls alerts from the global engine into the
 * HistoryDocument, fills defaults for missing dates and names, and maps the document into a
 * DocumentRequestNewModel. The request is then posted with the tenant, unit and current flow ids
 * in the query string. Success returns the id the server sends back. Handled failures return a
 * string starting "Error:" instead of throwing, so callers must inspect the text.
 * ErrorResponseMessage is the shape read from a failed response body.
 */
using Microsoft.VisualBasic.FileIO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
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
using NLog.Targets;
using NLog.Config;

namespace DaldaLor.Code.DataAccess
{
    public class NewDocumentsService
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";

        /// <summary>
        /// Upload successes and failures are reported only here; nothing in this class writes to
        /// NLog.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        public NewDocumentsService(string url)
        {
            apiUrl = url;
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        /// <summary>
        /// Although declared async, it blocks on the POST and on the success body read with
        /// GetAwaiter().GetResult(); only the error body read is awaited. An exception from the
        /// POST itself is not caught and faults the returned task.
        /// </summary>
        public async Task<string> InsertTransaction2(HistoryDocument historyDocument)
        {
            var zenvilixUnitId = QUATAVOUtility.GetZENVILIXUnitKey();
            var tenantId = TenantDetailsManager.TenantId ?? Guid.Empty;

            var request = PrepareDocForNewPortal(historyDocument);

            // PrepareDocForNewPortal returns null only after catching and logging an exception.
            if (request == null)
                return "Error: Could not prepare document request.";

            var currentFlowId = FlowSettingsManager.CurrentFlowId;

            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

            HttpResponseMessage response = httpClient
                .PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/v2/documents/xact?tenant_id={tenantId}&unit_id={zenvilixUnitId}&flowId={currentFlowId}", content)
                .GetAwaiter()
                .GetResult();

            if (response.IsSuccessStatusCode)
            {
                // The body is parsed as a JSON string, so a server reply of "\"abc\"" yields abc.
                // A body that is not a JSON string throws here, uncaught.
                var jsonContent = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());

                dataDog.LogInfo($"[INFO] [InsertTransaction2] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] " +
                $"Document uploaded succesfully, returned with id: {jsonContent}");
                return jsonContent;
            }
            else
            {
                try
                {
                    // An error body that is not JSON of this shape throws. An empty body
                    // deserializes to null, so reading its properties throws. In both cases the
                    // catch below builds the message from the exception and the HTTP status
                    // instead.
                    var errorResponse = JsonConvert.DeserializeObject<ErrorResponseMessage>(await response.Content.ReadAsStringAsync());

                    dataDog.LogError($"[ERROR] [InsertTransaction2] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] " +
                    $"Error uploading document. Error: {errorResponse.ErrorMessage} / StatusCode: {errorResponse.StatusCode}.");

                    return "Error: " + errorResponse.ErrorMessage + " / StatusCode: " + errorResponse.StatusCode;
                }
                catch (Exception ex)
                {
                    return $"Error: {ex.Message} / Inner: {ex.InnerException} / StatusCode: {response.StatusCode}";
                }
            }
        }

        /// <summary>
        /// Mutates historyDocument: alerts are appended to its AlertsNP list, and empty dates and
        /// names are overwritten on the document itself, not only on the request.
        /// </summary>
        public DocumentRequestNewModel PrepareDocForNewPortal(HistoryDocument historyDocument)
        {
            try
            {

                // Records (result, description) pairs of the kept individual alerts, so the
                // override pass below can skip any alert that repeats one.
                var predefinedReferenceTitles = new HashSet<(PalidinAuthResult result, string alertDescription)>();

                var overriddendResult = Program.ENGINE.GetOverriddenResult();
                var individualAlerts = Program.ENGINE.GetDocumentAlerts(false);

                var attentionsResultOverride = overriddendResult.OVERRIDE_ATTENTIONS;
                var engineName = QUATAVOUtility.GetDocEngine();

                if (attentionsResultOverride != null && attentionsResultOverride.Any())
                {
                    // When the overridden attentions contain an item named "Document Expired" and
                    // the engine name is "veridocs" in any letter case, a fixed expired-document
                    // alert is appended to the individual alerts and passes through the same
                    // filtering as the others.
                    if (attentionsResultOverride.Any(item => item.Name == "Document Expired") && engineName.ToLower() == "veridocs")
                    {
                        var newIndividualAlert = new PalidinAlert()
                        {
                            Result = PalidinAuthResult.Attention,
                            DisplayName = "Document Expired",
                            Description = "The document has expired.",
                            Information = "Please check the document validity.",
                            Actions = "Contact the issuer for more information.",
                            ReferenceImage = null,
                            Disposition = "Expired Document",
                            Name = "Document Expired"
                        };
                        individualAlerts.Add(newIndividualAlert);
                    }
                }

                if (individualAlerts != null && individualAlerts.Count > 0)
                {
                    foreach (var alert in individualAlerts)
                    {
                        (PalidinAuthResult result, string alertDescription) predefinedReferenceTitle = (alert.Result, alert.Description);
                        // Skipped alerts are dropped; every other result is kept and recorded as
                        // seen. Here DisplayName is filled from alert.Name, whereas the override
                        // pass uses the alert's own DisplayName.
                        if (alert.Result != PalidinAuthResult.Skipped)
                        {
                            predefinedReferenceTitles.Add(predefinedReferenceTitle);
                            var alertModel = new AlertsNewPortalModel()
                            {
                                Alert = alert.Name,
                                Disposition = alert.Disposition,
                                AlertDescription = alert.Description,
                                Result = alert.Result,
                                CreatedAt = DateTime.Now,
                                Actions = alert.Actions,
                                Information = alert.Information,
                                DisplayName = alert.Name
                            };

                            historyDocument.AlertsNP.Add(alertModel);
                        }
                    }
                }

                var overrideAlerts = Program.ENGINE.GetDocumentAlerts(true);

                // Override alerts are added only when their result and description do not match a
                // kept individual alert. For example, an individual Attention with "The document
                // has expired." suppresses an override Attention with the same description, but an
                // override with another result and that description is still added.
                foreach (var taggedAlert in overrideAlerts)
                {
                    (PalidinAuthResult result, string alertDescription) taggedKey = (taggedAlert.Result, taggedAlert.Description);

                    if (taggedAlert.Result != PalidinAuthResult.Skipped && !predefinedReferenceTitles.Contains(taggedKey))
                    {
                        var alertModel = new AlertsNewPortalModel()
                        {
                            Alert = taggedAlert.Name,
                            Disposition = taggedAlert.Disposition,
                            AlertDescription = taggedAlert.Description,
                            Result = taggedAlert.Result,
                            CreatedAt = DateTime.Now,
                            Actions = taggedAlert.Actions,
                            Information = taggedAlert.Information,
                            DisplayName = taggedAlert.DisplayName
                        };

                        historyDocument.AlertsNP.Add(alertModel);

                    }
                }

                DateTime date = new DateTime(1753, 1, 1); //Min sql server accepted date.

                if (historyDocument.IssueDate == null)
                    historyDocument.IssueDate = date;
                if (historyDocument.BirthDate == null)
                    historyDocument.BirthDate = date;

                // Derived from the fixed 1753 date rather than the current time, so it does not
                // change between calls. DateTimeOffset reads date as local time, so the value
                // depends on the machine's UTC offset. Being before 1970 it is negative, and the
                // Replace below removes the minus sign.
                long tick = new DateTimeOffset(date).ToUnixTimeMilliseconds();
                string day = DateTime.Now.ToString("dd");

                // Only when both names are empty: the first name becomes "Redacted_" and the
                // surname becomes the two-digit day of the month followed by the tick digits, so
                // only the day prefix varies.
                if (String.IsNullOrEmpty(historyDocument.FirstName) && String.IsNullOrEmpty(historyDocument.Surname))
                {
                    historyDocument.FirstName = "Redacted_";
                    historyDocument.Surname = $"{day}{tick}".Replace("-", "");
                }

                // Null string fields are sent as empty strings and missing dates as the 1753
                // default; TenantId is read again from TenantDetailsManager.
                var docobj = new DocumentRequestNewModel
                {
                    DocumentClassCode = historyDocument?.DocumentClassCode ?? "",
                    DocumentClassName = historyDocument?.DocumentClassName ?? "",
                    DocumentNumber = historyDocument?.DocumentNumber ?? "",
                    IssueDate = historyDocument?.IssueDate ?? date,
                    IssuingStateName = historyDocument?.IssuingStateName ?? "",
                    IssuingStateCode = historyDocument?.IssuingStateCode ?? "",
                    ExpirationDate = historyDocument?.ExpirationDate ?? date,
                    FirstName = historyDocument?.FirstName ?? "",
                    LastName = historyDocument?.Surname ?? "",
                    BirthDate = historyDocument?.BirthDate ?? date,
                    Sex = historyDocument?.Sex ?? "",
                    EyeColor = historyDocument?.EyeColor ?? "",
                    HairColor = historyDocument?.HairColor ?? "",
                    Height = historyDocument?.Height ?? "",
                    Weight = historyDocument?.Weight ?? "",
                    AddressLine1 = historyDocument?.AddressLine1 ?? "",
                    AddressCity = historyDocument?.AddressCity ?? "",
                    AddressState = historyDocument?.AddressState ?? "",
                    AddressPostalCode = historyDocument?.AddressPostalCode ?? "",
                    TenantId = TenantDetailsManager.TenantId ?? Guid.Empty,
                    TransactionDate = historyDocument?.TransactionDate ?? date,
                    TransactionSource = historyDocument?.TransactionSource ?? "",
                    CustomFieldAnswersJSON = historyDocument?.CustomFieldAnswersJSON ?? "",
                    Alerts = historyDocument.AlertsNP,
                    IdentificationNumber = historyDocument.DocumentClassCodeDD
                };

                AssureTec.AssureID.SDK.TransactionDocument.AuthenticationResult authtransact;
                // The return value of TryParse is ignored, so null or unrecognised Result text
                // leaves authtransact at the enum's default value.
                Enum.TryParse(historyDocument.Result, out authtransact);

                docobj.Result = authtransact;

                return docobj;

            }
            catch (Exception ex)
            {
                // Any alerts appended before the exception stay on historyDocument;
                // InsertTransaction2 reports the null as a preparation error.
                dataDog.LogError($"[ERROR] [PrepareDocForNewPortal] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] " +
                $"Error preparing document. Error: {ex.Message}");
                return null;
            }
        }
    }

    /// <summary>
    /// StatusCode here is the string from the error body and may differ from the HTTP status of the
    /// response.
    /// </summary>
    public class ErrorResponseMessage
    {
        public string ErrorMessage { get; set; }
        public string StatusCode { get; set; }
    }
}
