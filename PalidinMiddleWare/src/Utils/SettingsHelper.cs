/*
 * Uploads the station's settings group file from the common application data folder and stores the
 * ID the server assigns back into that file. The HttpClient carries the subscription and API
 * version headers on every request. The post runs synchronously, and the file is rewritten only
 * after a successful response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PalidinMiddleWare.Models;
using PalidinResources.Utils;
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace PalidinMiddleWare.Utils
{
    /// <summary>
    /// Uploads the station's settings group file the way the desktop program does.
    /// </summary>
    public class SettingsHelper
    {
        private readonly HttpClient httpClient;

        private static readonly string settingsFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PALIDIN" + @"\Settings\UVSettingsGroup.json";

        public SettingsHelper(string endpoint)
        {
            httpClient = new HttpClient { BaseAddress = new Uri(endpoint) };
            // Added once here, these headers go with every request this client makes.
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
            httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
        }

        /// <summary>
        /// The file's ID is blanked before it is sent; on success the server's ID is written back
        /// to the file. A missing file throws.
        /// </summary>
        public bool UploadSettingsFile(string unitName, Guid unitId, LogWriterMW writer)
        {
            // The file is read with the system default code page and written back the same way, so
            // its encoding is kept.
            var settings = JObject.Parse(File.ReadAllText(settingsFile, Encoding.Default));
            // Blanking the ID sends the settings without the previous server ID.
            settings["SettingsFileId"] = Guid.Empty.ToString();
            // The settings travel as one compact JSON string inside the request body, not as
            // nested JSON.
            var body = new UploadSettingsRequest { Name = unitName, UnitID = unitId.ToString(), JSON = settings.ToString(Formatting.None) };
            var response = httpClient.PostAsync(KeyStrings.MIDDLEWAREROUTE + "/api/v2/settings", new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
            // On failure the file is left unchanged. Network errors and a missing file throw
            // rather than return false.
            if (!response.IsSuccessStatusCode)
            {
                writer.LogWrite($"[UploadSettingsFile] Settings upload failed: {response.StatusCode}");
                return false;
            }
            settings["SettingsFileId"] = JsonConvert.DeserializeObject<UploadSettingsResponse>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult()).ID;
            File.WriteAllText(settingsFile, settings.ToString(Formatting.None), Encoding.Default);
            return true;
        }
    }
}
