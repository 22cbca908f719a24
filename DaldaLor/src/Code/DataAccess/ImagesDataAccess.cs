/*
 * Sends document images, image validations, password requests and alert-list queries to a
 * middleware API, using one static HttpClient shared by every method. That client has no base
 * address, so each method builds a full URL from TenantDetailsManager.EnterpriseEndpoint,
 * KeyStrings.MIDDLEWAREROUTE and the ids it is given. The subscription-key and api-version headers
 * are added on the first call that finds them missing, and later calls reuse them. Uploads return
 * the server's ImageId, or null when the id is missing. Validations return fixed status strings.
 * Only PostImageByteNew turns exceptions into null; in the other methods exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;

namespace DaldaLor.Code.DataAccess
{
    internal static  class ImagesDataAccess
    {
        /// <summary>
        /// A single client for the whole process, so a default header added here applies to every
        /// request from every method below.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        static DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        public static string PostImage(Guid documentId, string imageClass, string image)
        {
            // The Contains guard keeps the header from being appended again on each call, because
            // this client lives for the whole process.
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            // The image is sent as a string body declared as application/json, not as a multipart
            // file like the byte-array variants.
            var httpContent = new StringContent(image, Encoding.UTF8, "application/json");
            // Blocks on .Result and maps the status to the text Ok or Fail. A network exception is
            // not caught here and reaches the caller.
            if (_httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}/{KeyStrings.MIDDLEWAREROUTE}/api/documents/xact/{documentId.ToString()}/image/{imageClass}", httpContent).Result.IsSuccessStatusCode)
                return "Ok"; else return "Fail";
        }

        /// <summary>
        /// Uses the v2 route, which has no unit key. The slash before the route is always added, so
        /// an empty MIDDLEWAREROUTE yields a double slash in the path.
        /// </summary>
        public static async Task<Guid?> PostImageByte(Guid documentId, string imageClass, byte[] image)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                // The part is always named image.jpg, whatever format the bytes are in.
                content.Add(new ByteArrayContent(image), "image", "image.jpg");
                // The document id and image class go both in the form fields and in the URL path.
                content.Add(new StringContent(documentId.ToString()), "documentId");
                content.Add(new StringContent(imageClass), "imageClass");
                var singleserver = KeyStrings.MIDDLEWAREROUTE;

                HttpResponseMessage response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}/{singleserver}/api/v2/documents/{documentId.ToString()}/image/{imageClass}", content);
                if (response.IsSuccessStatusCode)
                {
                    var responseObj = JsonConvert.DeserializeObject<ImagePayloadModel>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    var imageId = responseObj.ImageId;
                    // A Guid.Empty ImageId is treated as a failed upload, so the caller sees null
                    // for both failure cases.
                    if (imageId == Guid.Empty) return null; else return imageId;
                }
                else return null;
            }
        }

        /// <summary>
        /// Same upload as PostImageByte but on the v3 route, which adds the unit key and wraps
        /// everything, the key lookup included, in a try that logs and returns null.
        /// </summary>
        public static async Task<Guid?> PostImageByteNew(Guid documentId, string imageClass, byte[] image)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");

            try
            {
                var unitId = QUATAVOUtility.GetZENVILIXUnitKey();
                using (MultipartFormDataContent content = new MultipartFormDataContent())
                {
                    content.Add(new ByteArrayContent(image), "image", "image.jpg");
                    // The slash is left out when MIDDLEWAREROUTE is empty. For example, with route
                    // mw the URL is endpoint/mw/api/v3/..., and with an empty route it is
                    // endpoint/api/v3/....
                    string singlepath = "/";
                    if (string.IsNullOrEmpty(KeyStrings.MIDDLEWAREROUTE)) singlepath = "";
                    content.Add(new StringContent(documentId.ToString()), "documentId");
                    content.Add(new StringContent(imageClass), "imageClass");
                    HttpResponseMessage response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}{singlepath}{KeyStrings.MIDDLEWAREROUTE}/api/v3/documents/{documentId.ToString()}/image/{imageClass}/{unitId}", content);
                    if (response.IsSuccessStatusCode)
                    {
                        var responseObj = JsonConvert.DeserializeObject<ImagePayloadModel>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                        var imageId = responseObj.ImageId;
                        if (imageId == Guid.Empty) return null; else return imageId;
                    }
                    else
                    {
                        // Only the status code is logged, not the response body.
                        dataDog.LogError($"[PostImageByteNew] Error in uploading image: Status: {response.StatusCode}.");
                        return null;
                    }

                }
            }
            catch (Exception ex)
            {
                dataDog.LogError("Error [PostImageByteNew] Error message: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Uploads an alert image keyed by displayName rather than imageClass. displayName goes
        /// into the URL path unescaped, so a name containing slashes or spaces changes the route.
        /// </summary>
        public static async Task<Guid?> PostAlertImageByte(Guid documentId, string displayName, byte[] image)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            var unitId = QUATAVOUtility.GetZENVILIXUnitKey();
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                content.Add(new ByteArrayContent(image), "image", "image.jpg");
                string singlepath = "/";
                if (string.IsNullOrEmpty(KeyStrings.MIDDLEWAREROUTE)) singlepath = "";
                content.Add(new StringContent(documentId.ToString()), "documentId");
                content.Add(new StringContent(displayName), "displayName");
               
                HttpResponseMessage response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}{singlepath}{KeyStrings.MIDDLEWAREROUTE}/api/documents/xact/{documentId.ToString()}/imageAlert/{displayName}/{unitId}", content);
                if (response.IsSuccessStatusCode)
                {
                    var responseObj = JsonConvert.DeserializeObject<ImagePayloadModel>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                    var imageId = responseObj.ImageId;
                    // As in the other uploads, an empty ImageId gives null, and a non-success
                    // status does too, this time without logging.
                    if (imageId == Guid.Empty) return null; else return imageId;
                }
                else return null;
            }
        }
        /// <summary>
        /// Posts imageId both as the JSON body and in the v3 route after the documents segment,
        /// followed by the unit key.
        /// </summary>
        public static async Task<string> ValidateImageApi(string imageId)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            var httpContent = new StringContent(imageId, Encoding.UTF8, "application/json");
            var unitId = QUATAVOUtility.GetZENVILIXUnitKey();
            string singlepath = "/";
            if (string.IsNullOrEmpty(KeyStrings.MIDDLEWAREROUTE)) singlepath = "";
            var response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}{singlepath}{KeyStrings.MIDDLEWAREROUTE}/api/v3/documents/{imageId}/image/{unitId}", httpContent);
            if (response.IsSuccessStatusCode)
            {
                // The unit key is looked up again for the log text rather than reusing unitId.
                dataDog.LogInfo($"[INFO] [ValidateImageApi] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [imageId: {imageId}] Image validated succesfully.");
                // Callers get one of two fixed strings, Succes or Fail, and must compare against
                // this exact spelling.
                return "Succes";
            }
            else
            {
                dataDog.LogInfo($"[INFO] [ValidateImageApi] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [imageId: {imageId}] There is a problem validating the Image.");
                return "Fail";
            }
        }

        /// <summary>
        /// Same pattern as ValidateImageApi, but the route puts the unit key before the image id
        /// under documents/validate/image.
        /// </summary>
        public static async Task<string> ValidateImageApiAlert(string imageId)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            var httpContent = new StringContent(imageId, Encoding.UTF8, "application/json");
            var unitId = QUATAVOUtility.GetZENVILIXUnitKey();
            string singlepath = "/";
            if (string.IsNullOrEmpty(KeyStrings.MIDDLEWAREROUTE)) singlepath = "";
            var response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}{singlepath}{KeyStrings.MIDDLEWAREROUTE}/api/documents/validate/image/{unitId}/{imageId}", httpContent);
            if (response.IsSuccessStatusCode)
            {
                dataDog.LogInfo($"[INFO] [ValidateImageApiAlert] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [imageId: {imageId}] Image validated succesfully.");
                return "Succes";
            }
            else
            {
                dataDog.LogInfo($"[INFO] [ValidateImageApiAlert] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [imageId: {imageId}] There is a problem validating the Image.");
                return "Fail";
            }
        }

        /// <summary>
        /// Sends both ids as form fields and in the v2 path, and returns the raw response text.
        /// </summary>
        public static async Task<string> GetPassword(Guid unitId, Guid tenantId)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(unitId.ToString()), "unitId");
                content.Add(new StringContent(tenantId.ToString()), "tenantId");

                var response = await _httpClient.PostAsync($"{TenantDetailsManager.EnterpriseEndpoint}/{KeyStrings.MIDDLEWAREROUTE}/api/v2/documents/password/{unitId}/{tenantId}", content);
                if (response.IsSuccessStatusCode)
                {
                    var responseObj = await response.Content.ReadAsStringAsync();
                    // An empty body is treated like a failed request and gives null, without
                    // logging.
                    if (string.IsNullOrEmpty(responseObj)) return null;
                    dataDog.LogInfo($"[INFO] [GetPassword] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] Password retrieved succesfully.");
                    return responseObj;
                }
                else
                {
                    dataDog.LogInfo($"[INFO] [GetPassword] [UnitId: {unitId}] [MachineName: {Environment.MachineName}] There is a problem validating the Password: {response.StatusCode}");
                    return null;
                }
            }
        }

        /// <summary>
        /// Blocking GET of a document's alerts for one unit. It returns a list, which may be empty,
        /// on success, and null on a non-success status.
        /// </summary>
        public static List<AlertsNewPortalModel> GetAlertList(Guid unitId, Guid documentId)
        {
            if (!_httpClient.DefaultRequestHeaders.Contains("Ocp-Apim-Subscription-Key")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "<subscription-key>");
            if (!_httpClient.DefaultRequestHeaders.Contains("api-version")) _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
            // An empty route drops the slash so the URL does not get a double slash; see the same
            // rule in PostImageByteNew.
            string unitPath = "/";
            if (string.IsNullOrEmpty(KeyStrings.MIDDLEWAREROUTE)) unitPath = "";
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                content.Add(new StringContent(unitId.ToString()), "unitId");
                content.Add(new StringContent(documentId.ToString()), "documentId");
                // GetAsync sends no body, so the multipart content built above is not sent with
                // this request.
                var response = _httpClient.GetAsync($"{TenantDetailsManager.EnterpriseEndpoint}{unitPath}{KeyStrings.MIDDLEWAREROUTE}/api/documents/alerts/list/{unitId}/{documentId}").GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode)
                {
                    var responseResult = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    // The JSON is read into the return-model type, and each kept item is then
                    // copied field by field into AlertsNewPortalModel.
                    var custResult = JsonConvert.DeserializeObject<List<AlertsNewPortalReturnModel>>(responseResult);
                    var returnResults = new List<AlertsNewPortalModel>();
                    // If the body deserializes to null, this loop throws, and the exception
                    // reaches the caller because the method has no try.
                    foreach (var item in custResult)
                    {
                        // Entries whose Result is zero are left out, so the count
                        // returned can be lower than the count received.
                        if (item.Result != 0)
                        {
                            // UpdatedAt is nullable on the received item. A missing value becomes
                            // DateTime.MinValue, so callers must check for that value rather than
                            // for null.
                            AlertsNewPortalModel result = new AlertsNewPortalModel()
                            {
                                Result = item.Result,
                                Alert = item.Alert,
                                Disposition = item.Disposition,
                                AlertDescription = item.AlertDescription,
                                PalidinDocumentId = item.PalidinDocumentId,
                                AlertImg = item.AlertImg,
                                CreatedAt = item.CreatedAt,
                                UpdatedAt = item.UpdatedAt ?? DateTime.MinValue,
                                DisplayName = item.DisplayName,
                                Information = item.Information,
                                Actions = item.Actions
                            };
                            returnResults.Add(result);
                        }
                    }

                    dataDog.LogInfo($"[INFO] [GetAlertList] [UnitId: {unitId}] [documentId: {documentId}] [MachineName: {Environment.MachineName}] There is a problem getting the aletrs list.");
                    return returnResults;
                }
                else
                {
                    dataDog.LogInfo($"[INFO] [GetAlertList] [UnitId: {unitId}] [documentId: {documentId}] [MachineName: {Environment.MachineName}] There is a problem getting the aletrs list: {response.StatusCode}");
                    return null;
                }
            }
        }
    }
}
