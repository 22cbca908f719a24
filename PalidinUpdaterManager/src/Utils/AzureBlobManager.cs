/*
 * Runs the updater's downloads: one fixed helper file and the engine dependency update. The shared
 * log writer and the logger record progress and errors. The dependency update asks the API which
 * files are needed and returns early if it gets no list. Otherwise it optionally closes the main
 * program, installs each file in file-type order with licence activation for the engine, adds the
 * .NET runtimes for the non-"AT0" engine, and optionally reopens the program.
 */
using PalidinResources.Utils;
using PalidinUpdaterManager.Models;
using PalidinUpdaterManager.Services;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Threading.Tasks;

namespace PalidinUpdaterManager.Utils
{
    /// <summary>
    /// Downloads from the update storage (updates.example) and the dependency update run.
    /// </summary>
    public static class AzureBlobManager
    {
        /// <summary>
        /// Shared by every method here.
        /// </summary>
        private static LogWriter writer = new LogWriter("[INFO] Using blob manager");
        private static DataDogLogger logger = new DataDogLogger("PALIDIN-UpdateManager");

        public static bool IsAdministrator()
        {
            // True only when the current Windows identity is in the built-in Administrators role.
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static void DownloadTeamViewer(Guid unitKey)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // WebClient overwrites any file already at this fixed path. Failures are
                    // logged, not thrown.
                    client.DownloadFile("https://updates.example/palidin-updates/TeamViewerQS.exe", @"C:\Program Files (x86)\FraudFighter\PALIDIN\TeamViewerQS.exe");
                }
                writer.LogWrite("[DownloadTeamViewer] TeamViewerQS downloaded");
            }
            catch (Exception ex)
            {
                writer.LogWrite("[DownloadTeamViewer] Error downloading TeamViewerQS: " + ex.Message);
                logger.LogError($"[DownloadTeamViewer] [UnitId: {unitKey}] Error downloading TeamViewerQS: {ex.Message}");
            }
        }

        /// <summary>
        /// True when the Veridocs engine is the TrueAuthentication release, whose licence manager
        /// sits under the Veridocs folder instead of the Document Engine folder.
        /// </summary>
        public static bool ChangedToTrueAuthentication(Guid unitKey)
        {
            // The result depends only on whether this file exists.
            return !File.Exists(@"C:\Program Files (x86)\Document Engine\LicenseManagement.exe");
        }

        /// <summary>
        /// Asks the API which files the unit lacks for its engine, then downloads, checks, installs
        /// and verifies them in the order of their type; an engine installed with a licence key is
        /// activated with it, and a Veridocs unit gets the .NET runtimes. The main program is closed
        /// first and reopened last on a restart.
        /// </summary>
        public static async Task DownloadBlobAsync(Guid unitKey, string engine, string endPoint, string licenseKey, bool foundUpgrade, string unitName, bool restart)
        {
            // Any engine text other than "AT0" selects the second vendor.
            var vendor = DownloaderHelper.ValidateEngine(engine) == "AT0" ? DocEngines.ACUANT : DocEngines.VERIDOCS;
            var request = new DependencyUpdaterModel
            {
                UnitId = unitKey,
                Vendor = vendor,
                EngineVersion = DownloaderHelper.GetNameAndVerion(vendor == DocEngines.ACUANT ? "AssureID Sentinel" : "TrueAuthentication", "ENGINE"),
                LibraryVersion = DownloaderHelper.GetNameAndVerion("AssureID Document Library", "LIBRARY"),
                DriversVersion = DownloaderHelper.GetNameAndVerion("i-Dentify Document Reader Drivers", "DRIVERS"),
                EngineChanged = foundUpgrade
            };
            // The request reports the installed engine, library and driver versions so the API can
            // work out which files the unit lacks.
            var updateList = await new ApiDataAccess(endPoint).GetDependencyFiles(request, writer);
            if (updateList == null)
            {
                writer.LogWrite("[DownloadBlobAsync] Error loading dependencies");
                logger.LogError($"[DownloadBlobAsync] [UnitId: {unitKey}] [Name:{unitName}] Error loading dependencies list from API");
                // Returning here, before the main program is closed, leaves the unit untouched.
                return;
            }
            if (restart)
            {
                DownloaderHelper.ClosePalidin();
            }
            DownloaderHelper.SetupDownloadFolder();
            // Sorting by FileType installs dependencies in the enum order of their types.
            foreach (var dependency in updateList.OrderBy(x => x.FileType))
            {
                DownloaderHelper.DownloadMsi(dependency, unitKey, unitName);
                // A verbose installer log per file type and day, for example
                // ENGINE_UPDATER_03152024.txt.
                string logFile = $"/L*V \"C:\\ProgramData\\PALIDIN\\Logs\\{dependency.FileType}_UPDATER_{DateTime.Now:MMddyyyy}.txt\"";
                // Only the ENGINE file is activated, and only when a licence key was given.
                bool activate = !string.IsNullOrEmpty(licenseKey) && dependency.FileType == DependencyType.ENGINE;
                if (activate && vendor == DocEngines.ACUANT)
                {
                    // This engine gets the key both as an installer property and through its
                    // licence activator.
                    DownloaderHelper.InstallMsi(dependency, $"/qn ATS_LICENSEKEY=\"{licenseKey}\" ATS_CUSTOMEREXPERIENCE=1 {logFile}", unitKey, unitName);
                    DownloaderHelper.ExecuteCommand($"\"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /a \"{licenseKey}\" /silent ");
                }
                else
                {
                    DownloaderHelper.InstallMsi(dependency, "/quiet " + logFile, unitKey, unitName);
                }
                // The other engine is activated only after its silent install.
                if (activate && vendor == DocEngines.VERIDOCS)
                {
                    DownloaderHelper.ExecuteCommand($"\"C:\\Program Files (x86)\\Veridocs\\TrueAuthentication\\Licensing\\LicenseManagement.exe\" /s /url https://listmanager.ap-id.net/Licensing/ /a \"{licenseKey}\"");
                }
            }
            if (vendor == DocEngines.VERIDOCS)
            {
                DownloaderHelper.DownloadNet8Exe();
                // Every .exe in the downloads folder is installed, not only the runtimes just
                // fetched.
                foreach (string exe in Directory.GetFiles(@"C:\ProgramData\FraudFighters\Downloads\", "*.exe"))
                {
                    DownloaderHelper.SilentInstallExe(exe, new[] { "/install", "/quiet", "/norestart" });
                }
            }
            if (restart)
            {
                // The program is reopened only when it was closed above.
                DownloaderHelper.OpenPalidin();
            }
        }
    }
}
