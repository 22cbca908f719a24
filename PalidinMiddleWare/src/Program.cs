/*
 * Runs one pass of unit maintenance and then ends. It resolves the unit and tenant ids and asks
 * the server whether the unit's license is disabled; if so, it runs silent deactivation and
 * uninstall commands and stops. Otherwise it checks the locally stored license record, admin
 * rights and update eligibility, uploads settings and pending logs, and re-activates the license
 * when the server returns a key. It then sends an update request, extracts payload images when a
 * tenant id is known, and launches the updater on an OK response. Most exit paths call
 * Environment.Exit(0).
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PalidinMiddleWare.DB;
using PalidinMiddleWare.Models;
using PalidinMiddleWare.Utils;
using PalidinResources.Models;
using PalidinResources.Utils;

namespace PalidinMiddleWare
{
    class Program
    {
        static void Main(string[] args)
        {
            bool IsUpdateNeeded;
            // The log writer, remote logger and unit key are created before the try block, so an
            // exception from any of them is not caught by the outer catch.
            LogWriterMW LogWriter = new LogWriterMW("[Start] Started middleware v2.4");
            string UnitName = Environment.MachineName;

            DataDogLogger _logger = new DataDogLogger("PALIDIN-Middleware");
            // Nullable. Every later use casts it to Guid, which throws InvalidOperationException
            // when it is null, and the outer catch then logs that exception.
            Guid? UnitId = LicenseDataChecker.GetPALIDINUnitKey(LogWriter);

            try
            {

                var endpoint = LicxReader.GetPALIDINEndpoint().EnterpriseEndpoint;

                // The environment label appears only in the log lines. "doc" gives test,
                // "doc/router" gives prod and an empty route gives local; any other route leaves
                // it empty, so the log shows the endpoint followed by a bare slash.
                string environment = "";
                if (KeyStrings.MIDDLEWAREROUTE == "doc")
                {
                    environment = "test";
                }
                else if (KeyStrings.MIDDLEWAREROUTE == "doc/router")
                {
                    environment = "prod";
                }
                else if (KeyStrings.MIDDLEWAREROUTE == "")
                {
                    environment = "local";
                }
                LogWriter.LogWrite($"[INFO Updater] Endpoint loaded: {endpoint}/{environment}");
                _logger.LogInfo($"[INFO Updater] Endpoint loaded: {endpoint}/{environment}");

                //Create API access with the endpoint value from the licx file
                ApiDataAccess apiDataAccess = new ApiDataAccess(endpoint);

                //Check if the tenantid is enpty, then update
                Guid tenantValue = Guid.Parse(TenantHelper.GetTenantID());


                // Guid.Parse throws FormatException when the stored tenant string is not a GUID,
                // and the outer catch handles it. Only Guid.Empty triggers the fetch from the
                // server.
                if (tenantValue == Guid.Empty)
                {
                    LogWriter.LogWrite($"[INFO] [UnitId: {UnitId}] [unitName: {UnitName}] [TenantId found in registry: {tenantValue}] TenantId not found or empty, starting updating it");

                    // .Result blocks until the async call finishes. A failure surfaces wrapped in
                    // an AggregateException, so the outer catch logs the wrapper's message with
                    // the real error as its inner exception.
                    var tenantId = apiDataAccess.GetTenantIdApiAsync((Guid)UnitId, UnitName, LogWriter).Result;
                    LogWriter.LogWrite($"[INFO] TenantId received: {tenantId}");
                    // Storing the fetched id matters because the license check below reads the
                    // tenant id back through TenantHelper.GetTenantID rather than using this local
                    // value.
                    TenantHelper.SetTenantIdRegistry(tenantId);
                }


                // check if unit has been disabled

                var accessType = apiDataAccess.CheckUnitLicense((Guid)UnitId, Guid.Parse(TenantHelper.GetTenantID()));

                // Only the exact string "false" disables the unit; null, empty or any other value
                // falls through to the normal update path.
                if (!string.IsNullOrEmpty(accessType))
                {
                    if (accessType == "false")
                    {
                        try
                        {
                            LogWriter.LogWrite($"[INFO] [UnitId: {UnitId}] [TenantID: {TenantHelper.GetTenantID()}] Unit disabled. uninstalling.");
                            // The license manager is looked for in one install folder; if it is
                            // not there, the alternate path is used without checking that it
                            // exists.
                            if (File.Exists(@"C:\Program Files (x86)\Document Engine\LicenseManagement.exe"))
                            {
                                DownloadHelperMiddleware.ExecuteCommand("\"C:\\Program Files (x86)\\Document Engine\\LicenseManagement.exe\" /s /url https://listmanager.ap-id.net/Licensing/ /d \"Identification Engine\"");
                            }
                            else
                            {
                                DownloadHelperMiddleware.ExecuteCommand("\"C:\\Program Files (x86)\\Veridocs\\TrueAuthentication\\Licensing\\LicenseManagement.exe\" /s /url https://listmanager.ap-id.net/Licensing/ /d \"Identification Engine\"");
                            }
                            // The activator's /d /silent call and then the uninstall commands run
                            // after the license manager command. Any exception in these steps is
                            // logged and skips the ones after it.
                            DownloadHelperMiddleware.ExecuteCommand("\"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /d /silent ");
                            DownloadHelperMiddleware.ExecuteCommandsUninstall();
                            LogWriter.LogWrite($"[INFO] [UnitId: {UnitId}] [TenantID: {TenantHelper.GetTenantID()}] Unit uninstalled.");
                        }
                        catch (Exception ex)
                        {
                            LogWriter.LogWrite($"[Uninstall unit] [ERROR] [UnitId: {UnitId}] [UnitName: {UnitName}] Exception thrown while checking license: {ex.Message} / {ex.InnerException}.");
                            _logger.LogError($"[Uninstall unit] [ERROR] [UnitId: {UnitId}] [UnitName: {UnitName}] Exception thrown while checking license: {ex.Message} / {ex.InnerException}.");
                        }
                        // Main returns whether or not the uninstall succeeded, so a disabled unit
                        // never reaches the update steps.
                        return;
                    }
                }
                // proceed with normal update process if access type = true

                ExpierationDate? expirationInfo = DataAccess.GetLicenseExpiration();
                // A missing license record ends the process with exit code 0, the same code the
                // successful paths use.
                if (expirationInfo is null)
                {
                    LogWriter.LogWrite($"[ERROR] License data not found");
                    _logger.LogError($"[ERROR] [UnitId: {UnitId}] [UnitName: {UnitName}] License data not found ");
                    Environment.Exit(0);
                }


                _logger.LogInfo($"[UnitId: {UnitId}] [UnitName: {UnitName}] Start update process");
                // These two helpers and the LiteDB data move run before the administrator check
                // below.
                ExtensionHelper.RevealIdChecker();
                ExtensionHelper.RemoveVeridocsApps();

                //Clean data stored on the DB for information not used for this middleware
                DataAccess.MoveOldLiteDbData(expirationInfo);


                // Local time is captured once and passed to CheckLicenseData, so the eligibility
                // decision uses a single moment.
                DateTime Today = DateTime.Now;
                LogWriter.LogWrite("[Log] Starting the update process");
                LogWriter.LogWrite("[INFO] Checking if middleware is running as an admin");

                //Check is middleware is running as an admin
                if (!ExtensionHelper.IsAdministrator())
                {
                    LogWriter.LogWrite("[ERROR] Middleware is not running as an admin, please run as an admin");
                    _logger.LogError($"[ERROR] [UnitId: {UnitId}] [Name:{Environment.MachineName}]  Middleware is not running as an admininistrator");
                    Environment.Exit(0);
                }
                LogWriter.LogWrite($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}]  Middleware is running as an admininistrator");
                _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}]  Middleware is running as an admininistrator");

                //Check if there is any log not uploaded from before
                LogsHelper.UploadLogs((Guid)UnitId, Environment.MachineName);
                // Logs left from earlier runs are uploaded before this eligibility check, so they
                // are sent even when this run exits for an expired license or disabled
                // auto-updates.
                IsUpdateNeeded = LicenseDataChecker.CheckLicenseData(expirationInfo, Today, (Guid)UnitId, LogWriter);

                // A false result ends the run here, before the settings upload, key re-activation
                // and update request.
                if (IsUpdateNeeded != true)
                {
                    LogWriter.LogWrite("[Warning] License expired or AutoUpdates are disabled");
                    _logger.LogWarning($"[Warning] [UnitId: {UnitId}] [Name:{Environment.MachineName}]  License expired or AutoUpdates are disabled");
                    Environment.Exit(0);
                }

                // The settings upload has its own try block, so a thrown exception or a false
                // result is only logged and the update flow continues.
                try
                {
                    //Starting to use the new api endpoints
                    LogWriter.LogWrite("[Log] Started Uploading settings");
                    _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Started Uploading settings");

                    var apiSettings = new SettingsHelper(endpoint);

                    if (apiSettings.UploadSettingsFile(UnitName, (Guid)UnitId, LogWriter))
                    {
                        LogWriter.LogWrite("[Log] [UploadSettingsFile] Settings uploaded");
                        _logger.LogInfo($"[INFO] [UploadSettingsFile] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Settings uploaded");
                    }
                    else
                    {
                        LogWriter.LogWrite("[Log] [UploadSettingsFile] Settings upload failed");
                        _logger.LogError($"[ERROR] [UploadSettingsFile] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Settings upload failed");
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite($"[Error] [UploadSettingsFile] Exception: {ex.Message} / {ex.InnerException}");
                    _logger.LogError($"[ERROR] [UploadSettingsFile] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Exception thrown. Exception: {ex.Message} / {ex.InnerException}");
                }

                //check API to disable unit and return AcuantKey
                string acuantKey = apiDataAccess.DisableUnit((Guid)UnitId);


                //if acuant key is not null or empty string, then unit has to be activated with the new acuant key 
                if (!string.IsNullOrEmpty(acuantKey))
                {
                    // A non-empty key deactivates and then re-activates the unit with that key,
                    // and the process exits afterwards, so no update request is sent in this run.
                    LogWriter.LogWrite("[Log] Unit is beign activated with previous Acuant Key");
                    _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}]Unit is beign activated with previous Acuant Key");
                    //"/C" Run command and exit
                    Process.Start(new ProcessStartInfo("cmd.exe", "/c \"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /d /silent ")
                    {
                        CreateNoWindow = false,
                        UseShellExecute = true,
                    });


                    // Process.Start returns without waiting, so this 3000 ms pause gives the
                    // deactivation time to run before activation starts; the two can overlap if
                    // deactivation takes longer.
                    Thread.Sleep(3000);
                    //Start command executable with the acuant key
                    Process.Start(new ProcessStartInfo("C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe", $"/a \"{acuantKey.Replace("\"", string.Empty)}\" /silent")
                    {
                        CreateNoWindow = false,
                        UseShellExecute = true,
                    });

                    // Double quotes are removed from the key before it is wrapped in quotes, so a
                    // server value "\"ABC-123\"" becomes /a "ABC-123" /silent. The success is
                    // logged right after the process starts, without checking its exit code.
                    LogWriter.LogWrite("[Log] Unit has been activated with previous Acuant Key");
                    _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Unit has been activated with previous Acuant Key");
                    Environment.Exit(0);
                }

                LogWriter.LogWrite("[Log] Expiration date value: " + expirationInfo.ExpirationDateValue.ToString());

                // The updates folder is deleted recursively before the update request. A failure,
                // such as a locked file, is logged and the update continues.
                string updaterFolderPath = @"C:\ProgramData\RalvaZa\PALIDIN\updates";

                //Try to delete path
                try
                {
                    if (Directory.Exists(updaterFolderPath))
                    {
                        LogWriter.LogWrite("[Log] Older updater file found, removing it.");
                        _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Older updater file found, removing it.");
                        Directory.Delete(updaterFolderPath, true);

                        LogWriter.LogWrite("[Log] File removed, continue with the update");
                        _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] File removed, continue with the update");
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.LogWrite("[Error] Error: " + ex.Message);
                    _logger.LogError($"[ERROR] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Error: {ex.Message}");
                }


                // The reported version is the PalidinVersion field of the license record loaded
                // earlier.
                UpdateRequest request = new UpdateRequest
                {
                    UnitId = (Guid)UnitId,
                    CurrentVersion = expirationInfo.PalidinVersion
                };
                LogWriter.LogWrite($"[Log] Building Request with Unit ID:{request.UnitId} / Version: {request.CurrentVersion}");
                _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Building Request with Unit ID:{request.UnitId} / Version: {request.CurrentVersion}");

                LogWriter.LogWrite($"[Log] Sending request to server");
                _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Sending request to server");

                // The response is compared with Responses constants further down; image extraction
                // runs before that, whatever the response is.
                var response = apiDataAccess.UpdatePalidin(request);


                LogWriter.LogWrite($"[Log] Got response back from server {response}");
                _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Got response back from server {response}");

                // The tenant id for images comes from the licx data, separately from the registry
                // tenant id used for the license checks.
                var licxTenantId = LicxReader.GetPALIDINEndpoint().TenantId;

                if (licxTenantId is not null && licxTenantId != Guid.Empty)
                {
                    //payload images extraction

                    var api = new ApiDataAccess(endpoint);


                    // GetAwaiter().GetResult() blocks like .Result but rethrows the original
                    // exception rather than an AggregateException. A null result makes ToString
                    // throw, and the outer catch logs that.
                    var result = api.GetPassword(UnitId.ToString(), licxTenantId.ToString()).GetAwaiter().GetResult();



                    var imagesPassword = result.ToString();

                    // Extraction needs a non-empty password. Without one, only an error is logged
                    // and the run goes on to handle the update response.
                    if (!string.IsNullOrEmpty(imagesPassword))
                    {
                        ImagesDataAccessHelper.ExtractImage(endpoint, imagesPassword, LogWriter, (Guid)UnitId);
                    }
                    else
                    {
                        LogWriter.LogWrite($"[Error] Password not found. Is either null or empty.");
                        _logger.LogError($"[ERROR]  [UnitId: {UnitId}] [Name:{Environment.MachineName}]  Password not found. Is either null or empty.");
                    }
                }
                else
                {
                    LogWriter.LogWrite($"[Error] TenantId not found or empty.");
                    _logger.LogError($"[ERROR]  [UnitId: {UnitId}] [Name:{Environment.MachineName}] TenantId not found or empty.");
                }


                // Every branch of this if/else ends in Environment.Exit(0), so nothing after it
                // runs.
                if (response == Responses.OK)
                {
                    var releasePreference = apiDataAccess.CheckUnitReleasePreference((Guid)UnitId, Guid.Parse(TenantHelper.GetTenantID()));
                    // Only the exact string "true" triggers the ini download; in either case the
                    // updater is started next.
                    if (!string.IsNullOrEmpty(releasePreference))
                    {
                        if (releasePreference == "true")
                        {
                            LogWriter.LogWrite($"[INFO] [UnitId: {UnitId}] Unit needs update but is not in stable version");
                            _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Unit needs update but is not in stable version");

                            DownloadHelperMiddleware.DownloadUpdaterIni((Guid)UnitId, LogWriter, _logger);
                        }
                    }


                    LogWriter.LogWrite("[Log] Updating palidin");
                    _logger.LogInfo($"[INFO] [UnitId: {UnitId}] [Name:{Environment.MachineName}]  Response from server was OK, starting PALIDIN updater");

                    // The updater is launched through cmd /c and is not awaited; the middleware
                    // exits right after starting it.
                    Process.Start(new ProcessStartInfo("cmd.exe", "/c \"C:\\Program Files (x86)\\RalvaZa\\PALIDIN\\PALIDINUpdater.exe\"")
                    {
                        CreateNoWindow = false,
                        UseShellExecute = true,
                    });

                    Environment.Exit(0);
                }
                else
                {
                    // Unauthorized and internal-server-error responses are written to both logs.
                    // Too-many-requests and not-found responses go only to the local log, and any
                    // other response is not logged at all.
                    if (response == Responses.UNAUTHORIZED)
                    {
                        LogWriter.LogWrite("[Error] Unit or preferences not found, please contact an administrator");
                        _logger.LogError($"[ERROR] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Unit or preferences not found, please contact an administrator");
                    }
                    else if (response == Responses.TOOMANYREQUESTS)
                    {
                        LogWriter.LogWrite("[Log] Update not succesfull, limit exceeded");
                    }
                    else if (response == Responses.INTERNALSERVERERROR)
                    {
                        LogWriter.LogWrite("[Error] Error loading update setup");
                        _logger.LogError($"[ERROR] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Error loading update setup");
                    }
                    else if (response == Responses.NOTFOUND)
                    {
                        LogWriter.LogWrite("[Log] No new update found");
                    }

                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                // Any exception from the flow above ends up here. It is logged locally and
                // remotely, and Main then returns normally instead of calling Environment.Exit.
                LogWriter.LogWrite($"[Error] Exception: {e.Message} / {e.InnerException}");
                _logger.LogError($"[Error] [UnitId: {UnitId}] [Name:{Environment.MachineName}] Exception thrown. Exception: {e.Message} / {e.InnerException}");
            }
        }
    }
}
