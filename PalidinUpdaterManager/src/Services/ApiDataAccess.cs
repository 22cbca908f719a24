/*
 * Sends a unit's installed dependency versions to the update service and returns the list of
 * dependency files it answers with. The constructor sets the base address and the two default
 * headers once, and every call to GetDependencyFiles reuses that client. Each call logs the model
 * to the shared logger and to the caller's LogWriter, then posts it as UTF-8 JSON. A null result
 * can mean a non-success status, an exception or a null body, and callers cannot tell these apart
 * from the return value.
 */
using Newtonsoft.Json;
using PalidinResources.Utils;
using PalidinUpdaterManager.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PalidinUpdaterManager.Services
{
    public class ApiDataAccess
    {
        private readonly HttpClient httpClient;
        private readonly string apiUrl = "";
        private DataDogLogger logger = new DataDogLogger("PALIDIN-UpdateManager");

        /// <summary>
        /// api must be an absolute URI, or new Uri throws and no instance is built.
        /// </summary>
        public ApiDataAccess(string api)
        {
            apiUrl = api;
            httpClient = new HttpClient() { BaseAddress = new Uri(apiUrl) };
            // The headers are added once, since this client lives as long as the instance and no
            // other code here touches them.
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR-APIM-SUBSCRIPTION-KEY");
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
        }

        /// <summary>
        /// If writer is null, the resulting exception is caught and null is returned.
        /// </summary>
        public async Task<List<DependencyUpdaterResponse>> GetDependencyFiles(DependencyUpdaterModel model, LogWriter writer)
        {
            // A null model throws here, outside the try block, so the exception reaches the
            // caller.
            var unitKey = model.UnitId;
            try
            {
                logger.LogInfo($"[GetDependencyFiles] Start ");
                logger.LogInfo($"[GetDependencyFiles] Model UnitId: {model.UnitId}, Vendor: {model.Vendor}, " +
                    $"EngineVersion: {model.EngineVersion}, LibraryVersion: {model.LibraryVersion}, "+ 
                    $"DriversVersion: {model.DriversVersion}, EngineChanged: {model.EngineChanged}");
                writer.LogWrite($"[GetDependencyFiles] Model UnitId: {model.UnitId}");
                writer.LogWrite($"[GetDependencyFiles] Model Vendor: {model.Vendor}");
                writer.LogWrite("[GetDependencyFiles] Model EngineVersion: " + model.EngineVersion);
                writer.LogWrite("[GetDependencyFiles] Model LibraryVersion: " + model.LibraryVersion);
                writer.LogWrite("[GetDependencyFiles] Model DriversVersion: " + model.DriversVersion);
                writer.LogWrite($"[GetDependencyFiles] Model EngineChanged: {model.EngineChanged}");
                //Prepare JSON to send
                HttpContent contentUpdaterModel = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8,
                                    "application/json");
                // The unit id is sent both in the route and in the JSON body; the route is
                // resolved against the constructor's base address.
                HttpResponseMessage responseMessage = await httpClient.PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/dependencies/{model.UnitId}", contentUpdaterModel);
                
                if(responseMessage.IsSuccessStatusCode)
                {
                    var contentResponse = await responseMessage.Content.ReadAsStringAsync();
                    logger.LogInfo($"[GetDependencyFiles] [unitKey: {unitKey}] Finish");
                    writer.LogWrite($"[GetDependencyFiles] Finish");
                    // A success status can still yield null if the body is the JSON literal null.
                    return JsonConvert.DeserializeObject<List<DependencyUpdaterResponse>>(contentResponse);
                }
                else
                {
                    writer.LogWrite($"[GetDependencyFiles] Endpoint StatusCode: {responseMessage.StatusCode}");
                    writer.LogWrite("[GetDependencyFiles] BaseAddress: FF Server");
                    // The status code itself goes only to writer; this line logs the success flag,
                    // which is false on this branch.
                    logger.LogInfo($"[GetDependencyFiles] [unitKey: {unitKey}] Finish unsuccesful status code: {responseMessage.IsSuccessStatusCode}");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions reach the console and logger only, not writer.
                Console.WriteLine(ex.Message);
                logger.LogError($"[GetDependencyFiles] [unitKey: {unitKey}] Error: " + ex.Message);
                return null;
            }
        }
    }
}
