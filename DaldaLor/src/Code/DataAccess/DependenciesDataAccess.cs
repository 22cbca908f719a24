/*
 * Asks the server which dependency files a unit should get by posting a DependencyUpdaterModel
 * with the unit's vendor and versions, then reading back a list of DependencyUpdaterResponse
 * entries. The isRegistry flag picks one of two routes: the registry path rewrites the model
 * before posting to the desktop route, and the other path posts the model unchanged. Both paths
 * log through the logger passed in and return null on a non-success status or any exception, so
 * callers must check for null.
 */
using AssureTec.AssureID.Common.Net;
using AssureTec.AssureID.Engine.AAMVA6;
using AssureTec.AssureID.SDK.Common;
using AssureTec.AssureID.SDK.TransactionDocument;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using DaldaLor.Code;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using Document = AssureTec.AssureID.SDK.TransactionDocument.Document;
using DocumentProcessingResult = AssureTec.AssureID.SDK.TransactionDocument.DocumentProcessingResult;
using DocumentReading = AssureTec.AssureID.SDK.TransactionDocument.DocumentReading;

namespace DaldaLor.Code.DataAccess
{
    public class DependenciesDataAccess
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";
        /// <summary>
        /// Public and static, so one DataDogLogger is shared by all instances and is reachable from
        /// other classes; GetDependencyFiles does not use it.
        /// </summary>
        public static DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        public DependenciesDataAccess(string api = "")
        {
            // With no api argument the tenant's enterprise endpoint is used, and the relative
            // routes below resolve against it.
            apiUrl = string.IsNullOrEmpty(api) ? TenantDetailsManager.EnterpriseEndpoint : api;
            httpClient = new HttpClient { BaseAddress = new Uri(apiUrl)};
        }


        // Get Dependency Files
        public async Task<List<DependencyUpdaterResponse>> GetDependencyFiles(DependencyUpdaterModel model, Logger logger, bool isRegistry = false)
        {
            
            try
            {
                logger.Info($"[GetDependencyFiles] Start ");
                // Logged before the registry branch overwrites fields, so this line shows the
                // values the caller sent.
                logger.Info($"[GetDependencyFiles] Model UnitId: {model.UnitId}, Vendor: {model.Vendor}, EngineVersion: {model.EngineVersion}, " +
                    $"LibraryVersion: {model.LibraryVersion}, DriversVersion: {model.DriversVersion}, EngineChanged: {model.EngineChanged}");

                if (isRegistry)
                {
                    logger.Info($"[GetDependencyFiles] Registry ");

                    // The registry path mutates the caller's own model, so after the call the
                    // caller sees EngineChanged as true and the replaced versions.
                    model.EngineChanged = true;

                    // For ACUANT the engine, drivers and library versions are all pinned to fixed
                    // strings. For any other vendor only the engine version is replaced, and the
                    // drivers and library versions keep the caller's values.
                    if (model.Vendor == NewModels.DocEngines.ACUANT)
                    {
                        model.EngineVersion = "6.5.9";
                        model.DriversVersion = "3.3.10";
                        model.LibraryVersion = "24.02.29.54";
                    }
                    else
                    {
                        model.EngineVersion = "3.52.0";
                    }

                    var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await httpClient.PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/dependencies/desktop/{model.UnitId}", content);

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonContent = await response.Content.ReadAsStringAsync();

                        logger.Info($"[GetDependencyFiles] Finish");
                        // A body that is not a JSON array of responses throws here, and the catch
                        // below turns it into null.
                        return JsonConvert.DeserializeObject<List<DependencyUpdaterResponse>>(jsonContent);
                    }
                    else
                    {
                        // Only the status code is informative here; the last line always prints
                        // False because this branch is reached only on a non-success status.
                        logger.Info($"[GetDependencyFiles] Endpoint StatusCode: { response.StatusCode }");
                        logger.Info($"[GetDependencyFiles] BaseAddress: FF Server");
                        logger.Info($"[GetDependencyFiles] Finish unsuccesful status code: {response.IsSuccessStatusCode}");
                        return null;
                    }
                }
                else
                {
                    logger.Info($"[GetDependencyFiles] About ");

                    var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");

                    // The model goes as the caller built it, to the route without the desktop
                    // segment.
                    HttpResponseMessage response = await httpClient.PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/dependencies/{model.UnitId}", content);

                    if (response.IsSuccessStatusCode)
                    {
                        var jsonContent = await response.Content.ReadAsStringAsync();

                        logger.Info($"[GetDependencyFiles] Finish");
                        return JsonConvert.DeserializeObject<List<DependencyUpdaterResponse>>(jsonContent);
                    }
                    else
                    {
                        logger.Info($"[GetDependencyFiles] Endpoint StatusCode: { response.StatusCode }");
                        logger.Info($"[GetDependencyFiles] BaseAddress: FF Server");
                        logger.Info($"[GetDependencyFiles] Finish unsuccesful status code: {response.IsSuccessStatusCode}");
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Network failures and JSON parse errors both land here; the message goes to the
                // console and the logger, and null is returned.
                Console.WriteLine(ex.Message);
                logger.Error($"[GetDependencyFiles] Error: {ex.Message}");
                return null;
            }
            
        }


     
    }
}
