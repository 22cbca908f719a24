/*
 * Keeps the unit's settings group in a JSON file on disk and exchanges it with the middleware's
 * settings endpoints. GetNewSettingsFile downloads a server-assigned group, asks
 * CanOverwiteLocalSettingsV2 whether it may replace the local one, keeps machine-specific fields
 * from the local copy and writes the result; UploadSettingsFile sends the local group up and
 * stores the id the server returns. Save merges one profile into SettingsManager.TOPSETTINGS,
 * copies every property marked SyncSetting to all profiles and writes the group through
 * DoStreamWriteGroup. LoadGroup and Load read the group and single-profile files with up to eleven
 * attempts. Manual edits stamp LastLocalEditDate, the date later weighed against the server's
 * assignment date.
 */
using Newtonsoft.Json;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Xml.Serialization;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enterprise;
using DaldaLor.Code.Enums;
using DaldaLor.Utils;

namespace DaldaLor.Code
{
    internal static class UVSettingMgr
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Null until IsUserAdmin is first read.
        /// </summary>
        private static bool? isUserAdmin;

        public static DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        /// <summary>
        /// The admin check runs once per process; the first result is cached, and later changes to
        /// the user's rights are not seen.
        /// </summary>
        public static bool IsUserAdmin
        {
            get
            {
                if (!isUserAdmin.HasValue)
                    isUserAdmin = QUATAVOUtility.IsCurrentUserAdmin;
                return isUserAdmin.Value;
            }
        }

        /// <summary>
        /// Returns 1 when a downloaded group was written, 0 when nothing was written (a 404,
        /// another HTTP status, or the overwrite check said no), -1 when the group has no profiles
        /// and -2 when its JSON cannot be parsed. Exceptions from the request, the local load or
        /// the save are logged and rethrown.
        /// </summary>
        internal static int GetNewSettingsFile(Guid palidinUnitId)
        {
            bool settingsUpdated = false;
            try
            {
                var response = FFDataAPIService.SendFFAPIRequest<GetSettingsResponse>(
                    new RestRequest($"{KeyStrings.MIDDLEWAREROUTE}/api/v2/settings/get/{palidinUnitId}", Method.Get));

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    UVSettingsGroup newSettings = new UVSettingsGroup();
                    try
                    {
                        // The group arrives as a JSON string inside the response's JSON field, so
                        // it is deserialized a second time here; a parse failure returns -2 at
                        // once without touching the local file.
                        newSettings = JsonConvert.DeserializeObject<UVSettingsGroup>(response.Data.JSON);
                        Logger.Info("[GetNewSettingsFile] New settings file downloaded with ID: " + newSettings.SettingsFileId);
                    }
                    catch (Exception e){
                        Logger.Log(LogLevel.Error, "Cannot parse API JSON settings file: " + e.Message);
                        dataDog.LogError($"[ERROR] [GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Cannot parse API JSON settings file: {e.Message}.");
                        return -2;
                    }

                    // A group with no ProfileList or Profiles entries is rejected with -1 before
                    // the local file is read; a null list here throws instead and reaches the
                    // outer catch.
                    if (!newSettings.ProfileList.Any() || !newSettings.Profiles.Any())
                    {
             
                        Logger.Log(LogLevel.Error, response.ErrorException, "An outdated settings file was received with no profiles");
                        dataDog.LogError($"[ERROR] [GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}]  outdated settings file was received with no profiles.");
                        return -1;
                    }
                    // The current group is read from disk, not taken from
                    // SettingsManager.TOPSETTINGS, and it supplies both the overwrite decision and
                    // the local fields carried over below.
                    var currenSettings = LoadGroup();
                    bool canOverwrite = CanOverwiteLocalSettingsV2(newSettings.SettingsFileId, response.Data.DateAssigned, currenSettings);

                    Logger.Info($"[GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Can overwrite: {canOverwrite}. DateAssigned: {response.Data.DateAssigned}. LastLocalEditDate: {currenSettings.LastLocalEditDate}");
                    dataDog.LogInfo($"[GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Can overwrite: {canOverwrite}. DateAssigned: {response.Data.DateAssigned}. LastLocalEditDate: {currenSettings.LastLocalEditDate}");
                    if (newSettings != null && canOverwrite)
                    {
                        // These fields are kept from the local group so a download does not reset
                        // the transaction count, reset date, health-check date, scanner serial or
                        // save paths to whatever the server sent.
                        newSettings.LastLocalEditDate = currenSettings.LastLocalEditDate;
                        newSettings.TransactionCount = currenSettings.TransactionCount;
                        newSettings.TransactionResetDate = currenSettings.TransactionResetDate;
                        newSettings.LastHealthCheckDate = currenSettings.LastHealthCheckDate;
                        // Records, in local time, when this downloaded file was applied.
                        newSettings.SettingsFileAssignedDate = DateTime.Now;
                        currenSettings.LastLocalEditDate = DateTime.Now;
                        newSettings.ScannerSerialNo = currenSettings.ScannerSerialNo;
                        newSettings.SampleSaveToPath = currenSettings.SampleSaveToPath;
                        newSettings.ReportSaveToPath = currenSettings.ReportSaveToPath;
                        newSettings.ReportSaveToPathCensored = currenSettings.ReportSaveToPathCensored;
                        // Report-name labels are rewritten to the active engine's wording: under
                        // one engine name each "Last Name" becomes "Surname", under the other each
                        // "Surname" becomes "Last Name", and under any other engine the lists stay
                        // as sent. For example, [Result, Last Name] under the first engine is
                        // saved as [Result, Surname].
                        string docEngine = QUATAVOUtility.GetDocEngine().ToLower();
                        foreach (var profile in newSettings.Profiles)
                        {
                            var nameElements = profile.Value.ReportNamingElements;
                            if (nameElements != null && nameElements.Count > 0)
                            {
                                for (int i = 0; i < nameElements.Count; i++)
                                {
                                    if (docEngine == "acuant" && nameElements[i] == "Last Name")
                                    {
                                        nameElements[i] = "Surname";
                                    }
                                    else if (docEngine == "veridocs" && nameElements[i] == "Surname")
                                    {
                                        nameElements[i] = "Last Name";
                                    }
                                }
                            }
                        }
                        // isManualEdit is false, so the carried-over LastLocalEditDate is written
                        // unchanged and the next V2 check still compares against the last real
                        // local edit.
                        Save(newSettings, false);
                        settingsUpdated = true;
                        Logger.Info($"[GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Finished applying settings.");
                        dataDog.LogInfo($"[GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Finished applying settings.");
                    }
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    settingsUpdated = false;
                    Logger.Trace("No new settings found.");
                    dataDog.LogInfo($"[INFO] [GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] No new settings found.");
                }
                else
                {
                    settingsUpdated = false;
                    Logger.Log(LogLevel.Fatal, "Get Settings failed: " + response.StatusDescription + " - " + response.Content);
                    dataDog.LogInfo($"[INFO] [GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Get Settings failed: {response.StatusDescription} - {response.Content}.");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Fatal, "Get Settings failed: " + ex.Message);
                dataDog.LogError($"[ERROR] [GetNewSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Get Settings failed: {ex.Message}.");
                throw ex;
            }
            return (settingsUpdated) ? 1 : 0;
        }

        /// <summary>
        /// All three conditions must hold. Missing dates fall back: no LastLocalEditDate counts as
        /// DateTime.MinValue, no SettingsFileAssignedDate uses the last local edit, and no server
        /// date uses today at midnight. Example: different ids, last edit yesterday at 15:00,
        /// assigned today gives true; matching ids give false whatever the dates.
        /// </summary>
        private static bool CanOverwriteLocalSettings(string newSettingsFileId, DateTime? dateAssigned, UVSettingsGroup currentSettings)
        {
            DateTime lastLocalEditDate = currentSettings.LastLocalEditDate ?? DateTime.MinValue;
            DateTime settingsFileAssignedDate = currentSettings.SettingsFileAssignedDate ?? lastLocalEditDate;
            DateTime dateOfAssignment = dateAssigned ?? DateTime.Today;

            // The server file does not match the one we currently have
            return currentSettings.SettingsFileId != newSettingsFileId
                // The last local edit would not override the newly downloaded settings
                && lastLocalEditDate <= dateOfAssignment
                // Ensure the last time this machine was assigned a new settings file would not override the newly downloaded settings
                && settingsFileAssignedDate <= dateOfAssignment;
        }

        /// <summary>
        /// A different file id alone allows the overwrite, whatever the dates. With the same id,
        /// the overwrite is allowed only when both dates exist and the server assignment is
        /// strictly later than the last local edit. Example: assigned at 10:00 and edited at 09:00
        /// gives true; edited at 10:00 or 11:00, or either date missing, gives false. The ids are
        /// compared as ordinal strings, so a difference in letter case counts as a different id.
        /// </summary>
        private static bool CanOverwiteLocalSettingsV2(string newSettingsFileId, DateTime? dateAssigned, UVSettingsGroup currentSettings)
        {

            if (currentSettings.SettingsFileId != newSettingsFileId){
                return true;
            }
            if (dateAssigned.HasValue) { 
            if(currentSettings.LastLocalEditDate.HasValue) { 
            if(dateAssigned.Value > currentSettings.LastLocalEditDate.Value)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Returns true when the server accepted the upload and the returned id was saved locally,
        /// and false on another HTTP status. A transport failure throws
        /// EnterpriseValidationException, which the catch below logs a second time before
        /// rethrowing.
        /// </summary>
        internal static bool UploadSettingsFile(string name, string description)
        {
            var result = true;
            try
            {
                var settings = LoadGroup();
                // Only the in-memory copy changes, so the uploaded JSON carries Guid.Empty in
                // place of the local id, while the file on disk keeps its old id unless the upload
                // succeeds.
                settings.SettingsFileId = (Guid.Empty).ToString();

                var body = new UploadSettingsRequest
                {
                    Description = description,
                    Name = name,
                    UserID = QUATAVOUtility.CurrentUserID,
                    UnitID = QUATAVOUtility.GetZENVILIXUnitKey().ToString()
                };
                var newSetting = JsonConvert.SerializeObject(settings);
                // The group is embedded as a JSON string inside the request body, not as a nested
                // object.
                body.JSON = newSetting;

                var request = new RestRequest(KeyStrings.MIDDLEWAREROUTE + "/api/v2/settings", Method.Post);
                request.AddJsonBody(body);
                var response = FFDataAPIService.SendFFAPIRequest<UploadSettingsResponse>(request);

                if (response.ResponseStatus != ResponseStatus.Completed)
                {
                    Logger.Log(LogLevel.Error, response.ErrorException, "Cannot access PALIDIN Settings Service: " + response.ErrorMessage);
                    dataDog.LogError($"[ERROR] [UploadSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Cannot access PALIDIN Settings Service: {response.ErrorMessage}.");
                    throw new EnterpriseValidationException("Cannot access PALIDIN Settings Service: " + response.ErrorMessage, response.ErrorException);
                }
                else if (response.StatusCode == HttpStatusCode.OK)
                {
                    // After the server's id is adopted, a later download of this same file matches
                    // SettingsFileId and, in the V2 check, is applied only when it was assigned
                    // after the last local edit.
                    settings.SettingsFileId = response.Data.ID;
                    Save(settings, false);
                }
                else
                {
                    result = false;
                    Logger.Log(LogLevel.Fatal, "Settings Upload failed: " + response.StatusDescription + " - " + response.Content);
                    dataDog.LogError($"[ERROR] [UploadSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Settings Upload failed: {response.StatusDescription} - {response.Content}.");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Fatal, "Upload Settings failed: " + ex.Message);
                dataDog.LogError($"[ERROR] [UploadSettingsFile] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Upload Settings failed: {ex.Message}.");
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// The edited profile is stored under SettingsManager.CURRENT_PROFILE first. Then every
        /// public instance property marked SyncSetting is copied from src to all profiles, the
        /// current one included, and the whole group is written. Example: enabling EnablePopup on
        /// one profile enables it everywhere, while TransactionHistoryRange, which has no
        /// SyncSetting, stays per profile.
        /// </summary>
        internal static void Save(UVSettings src, bool isManualEdit = false)
        {
            SettingsManager.TOPSETTINGS.Update(SettingsManager.CURRENT_PROFILE, src);

            // Apply all settings with the SyncSetting Attribute to other profiles
            foreach (var property in src.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetCustomAttributes(typeof(SyncSetting)).Any()).ToList())
            {
                var value = property.GetValue(src);
                foreach (var profile in SettingsManager.TOPSETTINGS.Profiles)
                {
                    property.SetValue(profile.Value, value);
                }
            }

            // isManualEdit is passed through so a user's edit stamps LastLocalEditDate on the
            // group.
            Save(SettingsManager.TOPSETTINGS, isManualEdit);

        }

        /// <summary>
        /// A manual edit stamps LastLocalEditDate with local time before writing. With the same
        /// file id, CanOverwiteLocalSettingsV2 lets a later server assignment replace that edit and
        /// keeps it against an earlier one.
        /// </summary>
        internal static void Save(UVSettingsGroup groupSettings, bool isManualEdit = false)
        {
            try
            {
                if (isManualEdit)
                {
                    groupSettings.LastLocalEditDate = DateTime.Now;
                }

                DoStreamWriteGroup(groupSettings);
               
            }
            catch (Exception ex)
            {
                Logger.Error("Error saving group settings : " + ex.Message);
                throw ex;
            }

        }

        /// <summary>
        /// The group is serialized before the file is opened, so a serialization error leaves the
        /// existing file untouched. FileMode.Create then creates or truncates the file, and
        /// FileShare.Read lets other readers open it during the write.
        /// </summary>
        private static void DoStreamWriteGroup(UVSettingsGroup groupSettings)
        {
            FileInfo fi = FileName.PrepareDirectoryAndFilename(SettingsManager.AppSettingsFolder, SettingsManager.AppSettingFileName_Group, true);
           
            var toJson = JsonConvert.SerializeObject(groupSettings);
            using (FileStream fileStream = new System.IO.FileStream(fi.FullName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
            {
                // The file is written as UTF-8 without a BOM, matching the UTF-8 default used when
                // it is read back.
                using (StreamWriter streamWriter = new System.IO.StreamWriter(fileStream, new System.Text.UTF8Encoding(false)))
                {
                    streamWriter.Write(toJson);
                }
            }
        }

        /// <summary>
        /// Any IOException while opening or reading, a missing file included, is retried after a
        /// 200 ms pause; the eleventh failure, after about 2.2 seconds of waiting, throws
        /// ApplicationException. Other errors, such as malformed JSON, are wrapped in
        /// ApplicationException with their message appended, so callers get that type.
        /// </summary>
        internal static UVSettingsGroup LoadGroup()
        {
            try
            {
                FileInfo fi = FileName.PrepareDirectoryAndFilename(SettingsManager.AppSettingsFolder, SettingsManager.AppSettingFileName_Group, true);

                bool goAgain = true;
                int retry = 0;
                UVSettingsGroup output = new UVSettingsGroup();
                while (goAgain)
                {
                    try
                    {
                        using (System.IO.FileStream fileStream = new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open))
                        {
                            using (StreamReader streamReader = new System.IO.StreamReader(fileStream))
                            {
                                output = JsonConvert.DeserializeObject<UVSettingsGroup>(streamReader.ReadToEnd());
                                goAgain = false;
                            }
                        }
                    }
                    catch (IOException e)
                    {
                        retry++;
                        Thread.Sleep(200);
                        if (retry > 10)
                        {
                            Logger.Error(e, "Group Settings file not found after retries.");
                            throw new ApplicationException("Group Settings file not found after retries.", e);
                        }
                    }
                }
                return output;
            }
            catch (Exception ex)
            {
                // An ApplicationException from the retry loop is rethrown as it is, so it is not
                // wrapped twice.
                if (ex is ApplicationException)
                    throw ex;
                Logger.Error(ex, "Group Settings file load error.");
                throw new ApplicationException("Group Settings file load error " + ex.Message + ".", ex);
            }
        }

        /// <summary>
        /// Reads the single-profile file with the same eleven-attempt retry, and a successful read
        /// clears both report-naming lists. When the retries run out, the bare ApplicationException
        /// is caught below and a built-in default profile is returned, so a missing file is not an
        /// error. Any other exception is logged as fatal and rethrown.
        /// </summary>
        internal static UVSettings Load()
        {
            Dictionary<string, object> a = new Dictionary<string, object>();
            try
            {
                FileInfo fi = FileName.PrepareDirectoryAndFilename(SettingsManager.AppSettingsFolder, SettingsManager.AppSettingFileName_Orig, true);

                bool goAgain = true;
                int retry = 0;
                while (goAgain)
                {
                    try
                    {
                        using (System.IO.FileStream fileStream = new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open))
                        {
                            using (StreamReader streamReader = new System.IO.StreamReader(fileStream))
                            {
                                var output = JsonConvert.DeserializeObject<UVSettings>(streamReader.ReadToEnd());
                                // Naming elements stored in this file are dropped; only the
                                // default profile below supplies a list.
                                output.ReportNamingElements = new List<string>();
                                output.ReportNamingElementsCensored = new List<string>();
                                return output;
                            }
                        }
                    }
                    catch (IOException)
                    {
                        retry++;
                        Thread.Sleep(200);
                        if (retry > 10)
                        {
                            throw new ApplicationException();
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                Logger.Error(ex, "Settings file not found. This is OK on application first run.");
                // The defaults are parsed into a dictionary first, with Int32Converter passed to
                // the deserializer. This path does not create the settings file.
                a = JsonConvert.DeserializeObject<Dictionary<string, object>>(
                       @"{""allowAnyUserToModify"":false,
                        ""autoClearTransactionResult"":120,
                        ""enableAutoClearTransactionResult"":false,
                        ""enableContactlessChipCapture"":true,
                        ""enableDuplexCapture"":true,
                        ""promptRetryOnScanFail"":false,
                        ""launchAtWindowsStartup"":false,
                        ""transactionHistorySaveLevel"":0,
                        ""doHistoryPurge"":false,
                        ""transactionHistoryRange"":90,
                        ""transactionHistoryRangeType"":0,
                        ""scannerUsageThreshold"":10000,
                        ""authenticationSensitivity"":1,
                        ""reportAttentionResultsAsPassOrFail"":0,
                        ""showPassAuthInDetails"":false,
                        ""historyFields"":1048068,
                        ""acceptExpiredId"":false,
                        ""expiredIdAcceptRange"":null,
                        ""expiredIdAcceptRangeType"":0,
                        ""reportExpiringId"":false,
                        ""expiringIdReportRange"":null,
                        ""expiringIdReportRangeType"":0,
                        ""expiringIdReportStatusValue"":0,
                        ""ProfileDescription"":"""",
                        ""reportOnAgeLimit"":false,
                        ""reportAgeLimitValue"":null,
                        ""reportAgeAsStatus"":4,

                        ""enablePopup"":false,
                        ""popupEventTrigger"":0,
                        ""popupAutoHideDuration"":null,

                        ""selectedDisplayFields"":134660,
                        ""selectedReportFields"":450052,

                        ""enableSampleCollection"":false,
                        ""sampleAutoCollect"":false,
                        ""sampleFilters"":0,
                        ""sampleSaveToPath"":"""",

                        ""enableReportCollection"":false,
                        ""reportAutoCollect"":false,
                        ""reportFilters"":0,
                        ""reportSaveToPath"":"""",
                        ""reportNamingElements"":[""Result"",""Surname"",""Issuing State Name""],
                        ""useEncryptedPDF"":false,
                        ""pdfPassword"":"""",
                        ""enableAutoUpdate"":true
                        }", new Int32Converter());

            }
            catch (Exception ex)
            {
                Logger.Fatal(ex, "Unexpected error in Load Settings");
                throw ex;
            }

            // The dictionary is serialized and read back as UVSettings. Json.NET matches the
            // camelCase keys to the properties without regard to case, and properties absent from
            // the defaults, such as CheckRealID or CustomFields, keep their initializers or type
            // defaults. The success path returns earlier and never reaches this line.
            return JsonConvert.DeserializeObject<UVSettings>(JsonConvert.SerializeObject(a));
        }
    }
}
