/*
 * Wraps the HTTP calls the middleware makes to its remote API. Each public method builds a route
 * under KeyStrings.MIDDLEWAREROUTE and sends it through the single HttpClient created in the
 * constructor. It logs the outcome to loggerDog and often to a LogWriterMW, then maps the response
 * to a string, bool, Guid? or Responses value. Six of the ten methods block on the task with
 * GetAwaiter().GetResult() or .Result; PostImageByte, ValidateImageApi, GetPassword and
 * GetTenantIdApiAsync are async. The client's default headers are shared state: the constructor
 * sets them and the three CheckUnit* methods touch them again, so any change carries over to every
 * later request from the same instance.
 */
using Newtonsoft.Json;
using PalidinMiddleWare.Models;
using PalidinMiddleWare.Utils;
using PalidinResources.Models;
using PalidinResources.Utils;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace PalidinMiddleWare.DB
{
    public class ApiDataAccess
    {

        /// <summary>
        /// One client per instance, with BaseAddress set to the api string, so the routes passed to
        /// GetAsync and PostAsync are resolved against it when they are relative.
        /// </summary>
        private readonly HttpClient httpClient;
        /// <summary>
        /// Shared by the methods that log remotely; ValidateImageApi and GetPassword never write to
        /// it.
        /// </summary>
        private DataDogLogger loggerDog = new DataDogLogger("PALIDIN-Middleware");

        private readonly string apiUrl = "";
        public ApiDataAccess(string api)
        {
            apiUrl = api;
            // new Uri throws on a null, empty or relative string, so api must be an absolute URI
            // or construction fails.
            httpClient = new HttpClient
            {
                BaseAddress = new Uri(apiUrl)
            };
            // Set as defaults, so every request from this client carries the subscription-key and
            // api-version headers unless a later method removes them.
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
        }
        /// <summary>
        /// Asks the API to disable a unit and returns the response body on any 2xx status. A 404 or
        /// any other status is logged and returns an empty string. A transport failure is not
        /// caught and reaches the caller.
        /// </summary>
        public string DisableUnit(Guid unit_id)
        {
            LogWriterMW writer = new LogWriterMW("[Log] Connecting to: " + apiUrl);
            loggerDog.LogInfo($"[INFO] [DisableUnit] [UnitId: {unit_id}] Start");
            var responseMessage = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/unit/disabled/{unit_id}").GetAwaiter().GetResult();
            if (responseMessage.IsSuccessStatusCode)
            {
                string content = responseMessage.Content.ReadAsStringAsync().Result;
                LogWriterMW writer2 = new LogWriterMW($"[Log] Unit {unit_id} will be disabled");
                writer2.LogWrite($"[Log] With license:{content}");
                loggerDog.LogInfo($"[INFO] [DisableUnit] [UnitId: {unit_id}] Unit will be disabled. With license:{content}");
                return content;
            }
            else if (responseMessage.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                // Only 404 is reported as an unknown unit; the else branch below logs every other
                // non-success status as the unit still being active.
                new LogWriterMW("[Log] Unit not found");
                loggerDog.LogInfo($"[INFO] [DisableUnit] [UnitId: {unit_id}] Unit not found");
            }
            else
            {
                new LogWriterMW("[Log] Unit is still active");
                loggerDog.LogInfo($"[INFO] [DisableUnit] [UnitId: {unit_id}] Unit is still active");
            }
            return "";
        }
        /// <summary>
        /// Posts the serialized request to the update check route and maps the status code: 2xx
        /// gives UPDATE_AVAILABLE, 401 UNAUTHORIZED, 403 UNNALOWED, 404 NOT_FOUND and anything else
        /// ERROR. For example, a 500 logs its body and returns ERROR. Exceptions from the request
        /// are not caught.
        /// </summary>
        public Responses UpdatePalidin(UpdateRequest model)
        {
            LogWriterMW writer = new LogWriterMW("[Log] Connecting to: " + apiUrl);
            loggerDog.LogInfo($"[INFO] [UpdatePalidin] [UnitId: {model.UnitId}] Start");
            // The whole model goes as a UTF-8 JSON body, while only UnitId and CurrentVersion
            // appear in the logs.
            var content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, "application/json");
            writer.LogWrite($"[Log] Sending request with data {model.UnitId} / {model.CurrentVersion}");
            loggerDog.LogInfo($"[INFO] [UpdatePalidin] [UnitId: {model.UnitId}] Sending request with data {model.UnitId} / {model.CurrentVersion}");
            var responseMessage = httpClient.PostAsync(KeyStrings.MIDDLEWAREROUTE + "/api/updates/check", content).GetAwaiter().GetResult();
            if (responseMessage.IsSuccessStatusCode)
            {
                writer.LogWrite("[Log] Success, ready to update PALIDIN");
                loggerDog.LogInfo($"[INFO] [UpdatePalidin] [UnitId: {model.UnitId}] Success, ready to update PALIDIN");
                return PalidinResources.Utils.Responses.UPDATE_AVAILABLE;
            }
            else
            {
                writer.LogWrite("[Warn] Got response from API but updating this unit was not succesfull");
                loggerDog.LogWarning($"[WARN] [UpdatePalidin]  [UnitId: {model.UnitId}] Got response from API but updating this unit was not succesfull");
                // The body is read only on failure, so the log shows the server's error text next
                // to the status code.
                string content2 = responseMessage.Content.ReadAsStringAsync().Result;
                writer.LogWrite($"[Warn] Got response from API with status code: {responseMessage.StatusCode} / {content2}");
                loggerDog.LogWarning($"[WARN] [UpdatePalidin]  [UnitId: {model.UnitId}] Got response from API with status code: {responseMessage.StatusCode} / {content2}");
                if (responseMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    return PalidinResources.Utils.Responses.UNAUTHORIZED;
                }
                else if (responseMessage.StatusCode == System.Net.HttpStatusCode.Forbidden)
                {
                    return PalidinResources.Utils.Responses.UNNALOWED;
                }
                else if (responseMessage.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    return PalidinResources.Utils.Responses.NOT_FOUND;
                }
                else
                {
                    return PalidinResources.Utils.Responses.ERROR;
                }
            }
        }
        /// <summary>
        /// Returns false only when the TeamViewer route answers 401. Any other status, including
        /// 404 or 500, an exception, or an empty unitId yields true, so a failed check leaves
        /// TeamViewer allowed.
        /// </summary>
        public bool CheckIfTeamViewerIsAllowed(Guid unitId)
        {
            if (unitId != Guid.Empty)
            {
                try
                {
                    loggerDog.LogInfo($"[INFO] [CheckIfTeamViewerIsAllowed] [UnitId: {unitId}] Start");
                    if (httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/disableTeamViewer/{unitId}").GetAwaiter().GetResult().StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        loggerDog.LogInfo($"[INFO] [CheckIfTeamViewerIsAllowed] [UnitId: {unitId}] Finish: false");
                        return false;
                    }
                    else
                    {
                        loggerDog.LogInfo($"[INFO] [CheckIfTeamViewerIsAllowed] [UnitId: {unitId}] Finish: true");
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return true;
                }
            }
            return true;
        }
        /// <summary>
        /// Uploads the image bytes as multipart form data, sending documentId and imageClass both
        /// as form fields and in the route along with unitId. On success it reads ImageId from the
        /// JSON body and returns it, turning Guid.Empty into null. A non-success status also
        /// returns null.
        /// </summary>
        public async Task<Guid?> PostImageByte(string documentId, string imageClass, byte[] image, Guid unitId)
        {
            loggerDog.LogInfo($"[INFO] [PostImageByte] [DocumentId: {documentId}] [ImageClass: {imageClass}] Start");
            // The using disposes the multipart content, and with it the parts added below, once
            // the response has been handled.
            using (var content = new MultipartFormDataContent())
            {
                var byteContent = new ByteArrayContent(image);
                // The file part is always named image.jpg, whatever format the bytes hold.
                content.Add(byteContent, "image", "image.jpg");
                content.Add(new StringContent(documentId), "documentId");
                content.Add(new StringContent(imageClass), "imageClass");
                var responseMessage = await httpClient.PostAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/v3/documents/{documentId}/image/{imageClass}/{unitId}", content);
                if (responseMessage.IsSuccessStatusCode)
                {
                    // A body that fails to deserialize is not caught here and surfaces as a
                    // faulted task.
                    Guid data = JsonConvert.DeserializeObject<ImagePayloadModel>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult()).ImageId;
                    if (data == Guid.Empty)
                    {
                        return null;
                    }
                    loggerDog.LogInfo($"[INFO] [PostImageByte] [DocumentId: {documentId}] [ImageClass: {imageClass}] Finish: {data}");
                    return new Guid?(data);
                }
                else
                {
                    loggerDog.LogWarning($"[ERROR] [PostImageByte] [DocumentId: {documentId}] [ImageClass: {imageClass}] Finish: Fail wit status code: {responseMessage.StatusCode}");
                    return null;
                }
            }
        }
        /// <summary>
        /// Posts the image id both as a route segment and as the raw body labelled
        /// application/json. It reports the result only as the exact string Succes on a 2xx status,
        /// or Fail otherwise; exceptions propagate.
        /// </summary>
        public async Task<string> ValidateImageApi(string imageId)
        {
            var content = new StringContent(imageId, Encoding.UTF8, "application/json");
            if ((await httpClient.PostAsync(KeyStrings.MIDDLEWAREROUTE + "/api/v2/documents/" + imageId + "/image", content)).IsSuccessStatusCode)
            {
                return "Succes";
            }
            return "Fail";
        }
        /// <summary>
        /// Sends unitId and tenantId as form fields and in the route, and returns the response
        /// body. A non-success status or an empty body gives an empty string. The ToString calls on
        /// the string parameters make a null argument throw before any request is sent.
        /// </summary>
        public async Task<string> GetPassword(string unitId, string tenantId)
        {
            using (var content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(unitId.ToString()), "unitId");
                content.Add(new StringContent(tenantId.ToString()), "tenantId");
                var responseMessage = await httpClient.PostAsync(KeyStrings.MIDDLEWAREROUTE + "/api/v2/documents/password/" + unitId + "/" + tenantId, content);
                if (responseMessage.IsSuccessStatusCode)
                {
                    string passwordInfo = await responseMessage.Content.ReadAsStringAsync();
                    if (string.IsNullOrEmpty(passwordInfo))
                    {
                        return "";
                    }
                    return passwordInfo;
                }
                return "";
            }
        }
        /// <summary>
        /// Gets the TenantId to which a UnitId is associated
        /// </summary>
        public async Task<Guid?> GetTenantIdApiAsync(Guid unitId, string unitName, LogWriterMW writer)
        {
            // An empty unitId skips the request. Every path except a successful response returns
            // Guid.Empty rather than null, so Guid.Empty is the failure value. writer is used on
            // every path past this check, so it must not be null.
            if (unitId != Guid.Empty)
            {
                try
                {
                    loggerDog.LogInfo($"[INFO] [GetTenantIdApiAsync] [UnitId: {unitId}] Start");
                    writer.LogWrite($"[INFO] [GetTenantIdApiAsync] [UnitId: {unitId}] Start");
                    var responseMessage = await httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/updates/get/tenant/{unitId}/{unitName}");
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        // A malformed body or a literal null body throws here; the catch below
                        // turns that into Guid.Empty.
                        Guid? tenantId = JsonConvert.DeserializeObject<TenantDetails>(responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult()).TenantId;
                        loggerDog.LogInfo($"[INFO] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Finish result");
                        writer.LogWrite($"[INFO] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Finish result");
                        return tenantId;
                    }
                    else
                    {
                        loggerDog.LogError($"[ERROR] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Finish something happened. Status code: {responseMessage.StatusCode}");
                        writer.LogWrite($"[INFO] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Finish something happened. Status code: {responseMessage.StatusCode}");
                        return new Guid?(Guid.Empty);
                    }
                }
                catch (Exception ex)
                {
                    writer.LogWrite($"[ERROR] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Error happened. Exception: {ex.Message}");
                    loggerDog.LogError($"[ERROR] [GetTenantIdApiAsync] [UnitId: {unitId}] [UnitName: {unitName}] Error happened. Exception: {ex.Message}");
                    return new Guid?(Guid.Empty);
                }
            }
            return new Guid?(Guid.Empty);
        }

        /// <summary>
        /// Returns the license validation body only on exactly 200 OK. Another success code such as
        /// 204, any failure status, an exception or an empty unitId gives an empty string. tenantId
        /// is sent as is, even when empty.
        /// </summary>
        public string CheckUnitLicense(Guid unitId, Guid tenantId)
        {
            if (unitId != Guid.Empty)
            {

                LogWriterMW writerMW = new LogWriterMW("[CheckUnitLicense] Checking unit license start");
                try
                {
                    // These calls act on the client's shared default headers, not on this request
                    // alone, and run on every license check.
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var responseMessage = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/units/license/validation/{unitId}/{tenantId}").GetAwaiter().GetResult();
                    if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }
                    else
                    {
                        writerMW.LogWrite($"[CheckUnitLicense] [unitId: {unitId}] [TenantId: {tenantId}] There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        loggerDog.LogWarning($"[CheckUnitLicense] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        return "";
                    }
                }
                catch (Exception ex)
                {
                    writerMW.LogWrite($"[CheckUnitLicense] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    loggerDog.LogWarning($"[CheckUnitLicense] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// Same contract as CheckUnitLicense but against the stable verification route: the body on
        /// 200 OK, otherwise an empty string.
        /// </summary>
        public string CheckUnitReleasePreference(Guid unitId, Guid tenantId)
        {
            if (unitId != Guid.Empty)
            {

                LogWriterMW writerMW = new LogWriterMW("[CheckUnitReleasePreference] Checking unit preference start");
                try
                {
                    // Removing the two headers first re-adds each with a single value, instead of
                    // appending to the values the constructor set. The change persists on the
                    // shared client for later calls.
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var responseMessage = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/units/stable/verification/{unitId}/{tenantId}").GetAwaiter().GetResult();
                    if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }
                    else
                    {
                        writerMW.LogWrite($"[CheckUnitReleasePreference] [unitId: {unitId}] [TenantId: {tenantId}] There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        loggerDog.LogWarning($"[CheckUnitReleasePreference] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        return "";
                    }
                }
                catch (Exception ex)
                {
                    writerMW.LogWrite($"[CheckUnitReleasePreference] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    loggerDog.LogWarning($"[CheckUnitReleasePreference] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// Same pattern again, with localVersion appended as the last route segment: the body on
        /// 200 OK, otherwise an empty string.
        /// </summary>
        public string CheckUnitStableReleaseVersion(Guid unitId, Guid tenantId, string localVersion)
        {
            if (unitId != Guid.Empty)
            {

                LogWriterMW writerMW = new LogWriterMW("[CheckUnitStableReleaseVersion] Checking unit preference start");
                try
                {
                    httpClient.DefaultRequestHeaders.Remove("Ocp-Apim-Subscription-Key");
                    httpClient.DefaultRequestHeaders.Remove("api-version");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var responseMessage = httpClient.GetAsync($"{KeyStrings.MIDDLEWAREROUTE}/api/units/stable/release/{unitId}/{tenantId}/{localVersion}").GetAwaiter().GetResult();
                    if (responseMessage.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }
                    else
                    {
                        writerMW.LogWrite($"[CheckUnitStableReleaseVersion] [unitId: {unitId}] [TenantId: {tenantId}] There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        loggerDog.LogWarning($"[CheckUnitStableReleaseVersion] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information, status code: {responseMessage.StatusCode}. Reason: {responseMessage.ReasonPhrase}.");
                        return "";
                    }
                }
                catch (Exception ex)
                {
                    writerMW.LogWrite($"[CheckUnitStableReleaseVersion] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    loggerDog.LogWarning($"[CheckUnitStableReleaseVersion] [unitId: {unitId}] [TenantId: {tenantId}]  There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    return "";
                }
            }
            return "";
        }
    }
}
