/*
 * Runs a one-pass update check for a single unit. It first requires a unit key, administrator
 * rights, a readable license record and an endpoint from the licx data. It then installs or
 * uninstalls TeamViewer to match what the server allows. If the license is still valid, it
 * compares the document engine the API assigns with the one recorded in the registry, swaps
 * engines when they differ, and hands off to the blob download. Every failed check logs and ends
 * the process with exit code 0. Any exception is caught, logged and printed, so Main still returns
 * normally.
 */
using Microsoft.Win32;
using PalidinResources.DB;
using PalidinResources.Models;
using PalidinResources.Utils;
using PalidinUpdaterManager.Utils;
using System;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Management;
using System.Runtime;
using System.Security.Principal;
using System.Threading.Tasks;

namespace PalidinUpdaterManager
{
    class Program
    {
        /// <summary>
        /// Whether this file exists is the only test of whether TeamViewer counts as installed,
        /// both for the install branch and for the uninstall branch.
        /// </summary>
        private static string teamViewerPath = @"C:\Program Files (x86)\FraudFighter\PALIDIN\TeamViewerQS.exe";

        /// <summary>
        /// Steps run strictly in order: each gate must pass before the next one runs, and the
        /// engine work happens only after the TeamViewer reconciliation.
        /// </summary>
        static async Task Main(string[] args)
        {
            // Check if starting with restart argument
            bool restartPalidin = false;
            // Only the first argument is checked, by an exact case-sensitive match, so "Restart"
            // or "restart" given as a second argument leaves the flag false. The flag is passed
            // unchanged as the last argument of DownloadBlobAsync.
            if (args.Length > 0 && args[0] == "restart")
            {
                restartPalidin = true;
            }

            LogWriter logUpdater =  new LogWriter("---");
            logUpdater.LogWrite($"[Updater][Start] Started Engine Updater {UpdaterVersions.CurrentVersion}");

            DateTime timeNow = DateTime.Now;
            // A default DateTime is DateTime.MinValue; the license check treats an expiration
            // equal to it as "no expiration set".
            DateTime nullDate = new DateTime();
            DataDogLogger dogLogger = new DataDogLogger("PALIDIN-UpdateManager");

            // These copies live outside the try block so the catch block can report them; if the
            // failure happens before they are assigned, the error log shows an empty GUID and an
            // empty name.
            Guid unitKeyG = Guid.Empty;
            string unitNameG = "";

            try
            {
                var unitKey = DownloaderHelper.GetPALIDINUnitKey();
                var unitName = Environment.MachineName;
                unitKeyG = unitKey;
                unitNameG = unitName;

                if (unitKey == Guid.Empty)
                {
                    logUpdater.LogWrite($"[ERROR Updater] Unit key not found, cannot proceed with dependency updates. [{unitName}]");
                    dogLogger.LogError($"[ERROR] [UnitId: {unitKey}] [Name:{unitName}] Unit key not found, cannot proceed with dependency updates. ");
                    // Environment.Exit ends the process at once, so the rest of the try block and
                    // the catch block do not run.
                    Environment.Exit(0);
                }

                logUpdater.LogWrite($"[INFO] Starting dependency updates for [{unitKey}]/[{unitName}]");
                dogLogger.LogInfo($"[INFO] [UnitId: {unitKey}] [UnitName: {unitName}] Starting dependency updates");

                //Check Administrator or stop
                if (AzureBlobManager.IsAdministrator())
                {
                    logUpdater.LogWrite($"[INFO Updater] Running as administrator");
                    dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Running as administrator");
                }
                else
                {
                    logUpdater.LogWrite($"[INFO Updater] Not running as administrator [{unitKey}]/[{unitName}]");
                    dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [UnitName: {unitName}] Not running as administrator");
                    // The lack of rights is logged at info level, yet the run still stops here.
                    Environment.Exit(0);
                }

                logUpdater.LogWrite($"[INFO Updater] Loading Unit information");

                var laicense = DataAccess.GetLicenseExpiration();
                if (laicense == null)
                {
                    logUpdater.LogWrite($"[ERROR Updater] Error reading license data [{unitKey}/{unitName}]");
                    dogLogger.LogError($"[ERROR Updater] [UnitId: {unitKey}] [UnitName: {unitName}] Error reading license data ");
                    Environment.Exit(0);
                }

                //Check endpoint in Licx
                var endPoint = LicxReader.GetPALIDINEndpoint().EnterpriseEndpoint;
                // A null or empty EnterpriseEndpoint from the licx reader stops the run before any
                // API client is created.
                if (string.IsNullOrEmpty(endPoint))
                {
                    logUpdater.LogWrite($"[ERROR Updater] Endpoint not found in licx [{unitKey}/{unitName}]");
                    dogLogger.LogError($"[ERROR Updater] [UnitId: {unitKey}] [UnitName: {unitName}] Endpoint not found in licx");
                    Environment.Exit(0);
                }

                logUpdater.LogWrite($"[INFO Updater] Endpoint loaded FF Server");
                dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [UnitName: {unitName}] Endpoint loaded: " + endPoint + "/" + KeyStrings.MIDDLEWAREROUTE);

                // This one client, bound to the licx endpoint, serves both the TeamViewer check
                // and the engine license key request further down.
                var apidataaccess = new ApiDataAccess(endPoint);

                logUpdater.LogWrite($"[Updater] Checking Team Viewer availability");

                dogLogger.LogInfo($"[Updater] [TeamViewerChecker] [UnitId: {unitKey}] [Name:{unitName}] Start");

                // The server is asked with the UnitId from the license record, not with the unit
                // key read earlier.
                var teamViewerAllowed = TeamViewerHelper.TeamViewerChecker(apidataaccess, laicense.UnitId, logUpdater);
                
                dogLogger.LogInfo($"[Updater] [TeamViewerChecker] [UnitId: {unitKey}] [Name:{unitName}] Finish result: {teamViewerAllowed}");

                // The two TeamViewer branches exclude each other. Allowed and already present, or
                // not allowed and absent, both lead to no action.
                if (teamViewerAllowed && !File.Exists(teamViewerPath))
                {
                    logUpdater.LogWrite($"[INFO Updater] Team Viewer is available for this machine and will be installed");
                    dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Team Viewer is available for this machine and will be installed");

                    AzureBlobManager.DownloadTeamViewer(unitKey);
                }

                // Removal is driven only by the server answer. No local setting can keep an
                // existing install.
                if (!teamViewerAllowed && File.Exists(teamViewerPath))
                {
                    logUpdater.LogWrite($"[INFO Updater] Team Viewer is not available for this machine and will be uninstalled");
                    dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Team Viewer is not available for this machine and will be uninstalled");

                    TeamViewerHelper.UninstallTeamViewer(logUpdater);
                }

                // The comparison is strict. For example, an expiration one day after timeNow
                // proceeds, and a default (MinValue) expiration proceeds. An expiration equal to
                // or before timeNow falls to the expired branch, which exits.
                if (laicense.ExpirationDateValue > timeNow || laicense.ExpirationDateValue == nullDate)
                {
                    //Validate Unit Identifier
                    {
                        Console.WriteLine("Unit key: " + unitKey);
                        logUpdater.LogWrite($"[INFO Updater] Unit key found with value: {unitKey}");
                        if (unitKey == Guid.Empty)
                        {
                            Console.WriteLine("[Log Updater] Unit key not found, exiting.");
                            logUpdater.LogWrite($"[WARN Updater] Unit key not found, cannot proceed.");
                            Environment.Exit(0);
                        }

                        EngineService engineService = new EngineService(endPoint);

                        // The engine name returned here is the target engine; it must be non-empty
                        // and pass ValidateEngineString, or the run stops.
                        string docEngineApi = engineService.CheckEngineByApi(unitKey, logUpdater);
                        // docEngine should be return by API

                        if (string.IsNullOrEmpty(docEngineApi) || !DownloaderHelper.ValidateEngineString(docEngineApi))
                        {
                            logUpdater.LogWrite($"[WARN Updater] Engine not found in API, cannot proceed. [Key:{unitKey}][Name:{unitName}][Engine:{docEngineApi}]");
                            dogLogger.LogWarning($"[WARN Updater] [UnitId: {unitKey}] [Name:{unitName}] [Engine:{docEngineApi}]Engine not found in API, cannot proceed. ");
                            Environment.Exit(0);
                        }

                        // ValidateEngine is used here only to produce the text for the console and
                        // the logs; the raw API string is what gets compared and stored.
                        Console.WriteLine("Engine used API: " + DownloaderHelper.ValidateEngine(docEngineApi)); Console.WriteLine(" ");
                        logUpdater.LogWrite($"[INFO Updater] Engine used API: " + DownloaderHelper.ValidateEngine(docEngineApi));
                        dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Engine used API: {DownloaderHelper.ValidateEngine(docEngineApi)}");
                        // This is the engine currently recorded in the registry. Together with the
                        // API value, it decides between a fresh install, an engine change and a
                        // same-engine update.
                        string engineInUse = DownloaderHelper.GetDocEngine();

                        Console.WriteLine("Engine used registry: " + DownloaderHelper.ValidateEngine(engineInUse)); Console.WriteLine(" ");
                        logUpdater.LogWrite($"[INFO Updater] Engine used in registry: " + DownloaderHelper.ValidateEngine(engineInUse));
                        dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Engine used in registry: {DownloaderHelper.ValidateEngine(engineInUse)}");


                        var engineLicenseKey = "";
                        var FoundUpgrade = false;

                        // An empty registry value or the literal "ENGINE" counts as no engine
                        // installed. The API engine is written to the registry and adopted, so the
                        // comparison below is equal and the key comes from the registry path.
                        if (string.IsNullOrEmpty(engineInUse) || engineInUse == "ENGINE")
                        {
                            //first time  installation
                            //It is a brand new installation, no engine in use, it could be the case of an installation or a change of engine with the new installation manager

                             DownloaderHelper.UpdateRegistryEngine(docEngineApi);
                            engineInUse = docEngineApi;
                        }
                        
                          
                        // The string comparison is ordinal and case-sensitive, so values that
                        // differ only in case count as an engine change.
                        if (engineInUse != docEngineApi)
                        {
                            logUpdater.LogWrite($"[INFO Updater] Engine has changed from {engineInUse} to {docEngineApi}");
                            dogLogger.LogInfo($"[INFO Updater] [UnitId: {unitKey}] [Name:{unitName}] Engine has changed from {engineInUse} to {docEngineApi}");
                            // New variable to intentify engine is upgrading
                            engineLicenseKey = await apidataaccess.GetEngineLicenseKey(unitKey);
                            // The key is fetched before anything is removed, so a missing key
                            // stops the run while the old engine is still active and installed.
                            if (string.IsNullOrEmpty(engineLicenseKey))
                            {
                                logUpdater.LogWrite($"[Error Updater] Cannot load license key for [{unitKey}] licenseKey[{engineLicenseKey}]");
                                dogLogger.LogError($"[Error Updater] [UnitId: {unitKey}] [Name:{unitName}] Cannot load license key");
                                Environment.Exit(0);
                            }
                            // The order is deactivate, then uninstall, then record the new engine.
                            // The registry names the new engine only after the old one has been
                            // removed.
                            DownloaderHelper.DeactiveCurrentEngine(engineInUse);
                            DownloaderHelper.UninstallEngine(engineInUse, unitKey, unitName);
                            DownloaderHelper.UpdateRegistryEngine(docEngineApi);
							FoundUpgrade= true;
                        }
                        else
                        {
                            // For the same engine, the license key is read locally rather than
                            // requested from the API.
                            engineLicenseKey = DownloaderHelper.GetDocEngineKey();
                        }

                        // FoundUpgrade tells the downloader whether this run replaced the engine.
                        // The engine license key is empty only if the local read returned nothing.
                        await AzureBlobManager.DownloadBlobAsync(unitKey, docEngineApi, endPoint, engineLicenseKey
							, FoundUpgrade, unitName,restartPalidin  );

                        Console.WriteLine("Finish");
                    }
                }
                else
                {
                    
                    logUpdater.LogWrite($"[WARNING Updater] License expired");
                    dogLogger.LogWarning($"[WARNING Updater] [UnitId: {unitKey}] [Name:{unitName}] License expired");
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString includes the exception type, message and stack trace. After logging,
                // Main completes, so the process ends without a nonzero exit code.
                logUpdater.LogWrite($"[ERROR Updater] ERROR: " + ex.ToString());
                dogLogger.LogError($"[ERROR Updater] [UnitId: {unitKeyG}] [Name:{unitNameG}] " +ex.ToString());
                Console.WriteLine(ex.ToString());
            }
        }
    }

    public static class UpdaterVersions
    {
        /// <summary>
        /// This value is written into the start line of the local log on every run.
        /// </summary>
        public static string CurrentVersion = "1.7";
    }
}
