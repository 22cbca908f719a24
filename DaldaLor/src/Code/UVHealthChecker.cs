/*
 * Sends one health report for this unit to the middleware's units/health endpoint and records when
 * an accepted report went out. DoUnitHealthCheck fills blank arguments with "-", takes one UTC
 * timestamp, reads the scanner serial, profile id, transaction count and auto-update flag from the
 * shared SettingsManager settings, and posts them as a UnitHealthCheckBaseNewModel. Only a
 * completed call answered with HTTP 200 writes the timestamp back to LastHealthCheckDate and
 * persists the group through UVSettingMgr.Save. Exceptions raised while building or sending are
 * caught and logged here.
 */
using NLog;
using RestSharp;
using System;
using System.Net;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;

namespace DaldaLor.Code
{
    internal static class UVHealthChecker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        public static void DoUnitHealthCheck(string assureLibraryVersion, string assureVersion, string acuantLicenseKey, string docEngine, DateTime licenseDate)
        {
            // A null or empty version becomes "-", so EngineVersion and LibraryVersion are sent as
            // "-" rather than null or empty.
            if (string.IsNullOrEmpty(assureLibraryVersion))
            {
                assureLibraryVersion = "-";
            }

            if (string.IsNullOrEmpty(assureVersion))
            {
                assureVersion = "-";
            }

            if (string.IsNullOrEmpty(acuantLicenseKey))
            {
                acuantLicenseKey = "-";
            }

            if (string.IsNullOrEmpty(docEngine))
            {
                docEngine = "-";
            }

            // One UTC timestamp feeds LastCheckIn, the success logs and LastHealthCheckDate, so
            // all three agree.
            DateTime checkInDateTime = DateTime.UtcNow;
            string serial = SettingsManager.TOPSETTINGS.ScannerSerialNo;
            // A "0" or blank serial is only logged here; below, a null or empty one is sent as
            // "Scanner not detected", while "0" is sent as is.
            if (serial == "0" || string.IsNullOrEmpty(serial)) {
                Logger.Info("Scanner Serial Number is not available");
            }


            Logger.Info("Scanner Serial Number: " + serial);
            try
            {
                RestRequest request = new RestRequest(KeyStrings.MIDDLEWAREROUTE + "/api/units/health", Method.Post);
                Guid profileId = Guid.Empty;
                // Without a SettingsFileId the profile id goes out as Guid.Empty; a value that is
                // not a valid Guid makes Guid.Parse throw, and the catch below logs it, so no
                // report is sent.
                if (SettingsManager.TOPSETTINGS.SettingsFileId != null)
                {
                    profileId = Guid.Parse(SettingsManager.TOPSETTINGS.SettingsFileId);
                }
                var newHealthCheck = new UnitHealthCheckBaseNewModel()
                {
                    UnitId = QUATAVOUtility.GetZENVILIXUnitKey(),
                    UnitVersion = Program.RELEASE_VERSION,
                    DeviceProfileId = profileId,
                    EngineVersion = assureVersion,
                    LibraryVersion = assureLibraryVersion,
                    ScanCount = SettingsManager.TOPSETTINGS.TransactionCount.ToString(),
                    LastCheckIn = checkInDateTime,
                    AutoupdatesEnabled = SettingsManager.SETTINGS.EnableAutoUpdate,
                    ScannerSerialnumber = !string.IsNullOrEmpty(serial) ? serial : "Scanner not detected"
                };


                var jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(newHealthCheck);
                request.AddJsonBody(jsonObject);
                RestResponse response = Enterprise.FFDataAPIService.SendFFAPIRequestNewPortal(request);

                // ResponseStatus covers the transport outcome, so a completed reply with any HTTP
                // code other than 200 falls through both branches without logging or saving.
                if (response.ResponseStatus != ResponseStatus.Completed)
                {
                    Logger.Log(LogLevel.Error, response.ErrorException, "Cannot access PALIDIN health check service: " + response.ErrorMessage);
                    dataDog.LogError($"[ERROR] [DoUnitHealthCheck] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Cannot access PALIDIN health check service: {newHealthCheck}.");
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    Logger.Log(LogLevel.Info, string.Format("PALIDIN health check service call success - {0}", checkInDateTime));
                    dataDog.LogInfo($"[INFO] [DoUnitHealthCheck] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] PALIDIN health check service call success - {checkInDateTime}.");
                    // Only an accepted report advances LastHealthCheckDate.
                    SettingsManager.TOPSETTINGS.LastHealthCheckDate = checkInDateTime;
                    // isManualEdit is false, so LastLocalEditDate is left unchanged by this save.
                    UVSettingMgr.Save(SettingsManager.TOPSETTINGS, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error in Health Check: " + ex.Message);
                dataDog.LogError($"[ERROR] [DoUnitHealthCheck] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] error in Health Check. Error Msg: {ex.Message}.");
            }
        }
    }
}
