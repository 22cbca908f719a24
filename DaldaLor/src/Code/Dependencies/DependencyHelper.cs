/*
 * Installs and inspects the unit's document-engine dependencies on Windows. Installer files are
 * downloaded into one fixed folder, run and waited on, then deleted. MsiPath gives DownloadMsi and
 * InstallMsi the same file name for a response, so for one response SetupDownloadFolder,
 * DownloadMsi and InstallMsi must run in that order. ExecuteCommand runs shell lines such as the
 * service restart. PrepareLinks reads installed product versions through WMI, choosing product
 * names by the engine code that ValidateEngine returns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using DaldaLor.Code.NewModels;
using NLog;

namespace DaldaLor.Code.Dependencies
{
    /// <summary>
    /// The steps of a dependency install, as the updater's DownloaderHelper takes them: download
    /// each file to the download folder, run it quietly, then delete it.
    /// </summary>
    public static class DependencyHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("file");
        /// <summary>
        /// Ends with a backslash, so paths are built by plainly joining the folder and the file
        /// name.
        /// </summary>
        private static readonly string msiLocalPathFolder = @"C:\ProgramData\FraudFighters\Downloads\";
        private static readonly string sentinelService = Environment.ExpandEnvironmentVariables("%ProgramW6432%") + @"\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";

        /// <summary>The .NET 8 runtimes and VC++ runtimes the Veridocs engine needs.</summary>
        private static readonly string[] net8Files =
        {
            "aspnetcore-runtime-8.0.19-win-x64.exe", "aspnetcore-runtime-8.0.19-win-x86.exe", "dotnet-runtime-8.0.19-win-x86.exe",
            "windowsdesktop-runtime-8.0.19-win-x64.exe", "windowsdesktop-runtime-8.0.19-win-x86.exe", "VC_redist.x64.exe", "VC_redist.x86.exe",
        };

        /// <summary>
        /// Example: a response with FileType X and Version 2.1 maps to X-2.1.msi in the download
        /// folder, so two responses with equal type and version share one file.
        /// </summary>
        private static string MsiPath(DependencyUpdaterResponse file) => $"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi";

        public static void SetupDownloadFolder()
        {
            // Creates any absent parent folders and does nothing when the folder exists;
            // WebClient.DownloadFile does not create the folder itself.
            Directory.CreateDirectory(msiLocalPathFolder);
        }

        public static void DownloadMsi(DependencyUpdaterResponse file, Guid unitKey)
        {
            Logger.Info($"[DownloadMsi] [UnitId: {unitKey}] Downloading {file.FileType} - {file.Version}");
            // Overwrites a file of the same name, and a failed download throws to the caller; the
            // unit key only goes into the log.
            using (var client = new WebClient())
                client.DownloadFile(file.DownloadUrl, MsiPath(file));
        }

        public static void InstallMsi(DependencyUpdaterResponse file, string argument)
        {
            Logger.Info($"[InstallMsi] Installing {file.FileType} - {file.Version}");
            Process.Start(new ProcessStartInfo { FileName = "msiexec", Arguments = $"/i \"{MsiPath(file)}\" {argument}", UseShellExecute = false }).WaitForExit();
            // The installer is deleted once msiexec exits, whatever its exit code.
            File.Delete(MsiPath(file));
        }

        public static void ExecuteCommand(string command)
        {
            // The whole command is quoted after /c, so lines joined with & run in one cmd call,
            // and this call waits for cmd to finish.
            var process = Process.Start(new ProcessStartInfo("cmd.exe", "/c \"" + command + "\"") { WindowStyle = ProcessWindowStyle.Hidden });
            process.WaitForExit();
        }

        /// <summary>The engine's code: AT0 for ACUANT, VS2 for VERIDOCS, else empty.</summary>
        public static string ValidateEngine(string engine)
        {
            if (engine == "ACUANT" || engine == "AT0") return "AT0";
            if (engine == "VERIDOCS" || engine == "VS2") return "VS2";
            return "";
        }

        public static void RestarSentinelEngine()
        {
            // taskkill /F ends the process by image name, and & starts the executable even when
            // taskkill finds nothing to stop; the empty "" is the window title that start takes
            // before a quoted path.
            ExecuteCommand($"taskkill /F /IM {Path.GetFileName(sentinelService)} & start \"\" \"{sentinelService}\"");
        }

        public static void DownloadAndInstallNet8Dependencies()
        {
            SetupDownloadFolder();
            foreach (var name in net8Files)
            {
                try
                {
                    using (var client = new WebClient())
                        client.DownloadFile("https://updates.example/palidin-updates/" + name, msiLocalPathFolder + name);
                    // Runs the downloaded file with quiet, no-restart install switches and waits;
                    // a failure on any file is logged and the loop goes on with the next.
                    Process.Start(new ProcessStartInfo(msiLocalPathFolder + name, "/install /quiet /norestart") { UseShellExecute = false }).WaitForExit();
                    File.Delete(msiLocalPathFolder + name);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"[Net8] {name} could not be installed: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// The installed version of each part of the engine, by product name (Windows Installer
        /// list); a part that is not installed, or no product list, leaves it out.
        /// </summary>
        public static Dictionary<DependencyType, string> PrepareLinks(string engine)
        {
            var products = new Dictionary<DependencyType, string>();
            // "ACUANT" and "AT0" pick the same three products; any other engine leaves the map and
            // the result empty.
            if (ValidateEngine(engine) == "AT0")
            {
                products[DependencyType.DRIVERS] = "i-Dentify Document Reader Drivers";
                products[DependencyType.ENGINE] = "AssureID Sentinel";
                products[DependencyType.LIBRARY] = "AssureID Document Library";
            }
            else if (ValidateEngine(engine) == "VS2")
                products[DependencyType.ENGINE] = "TrueAuthentication";
            var installed = new Dictionary<DependencyType, string>();
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Name, Version FROM Win32_Product"))
                    foreach (ManagementObject product in searcher.Get())
                    {
                        // A product matches when its name contains a wanted name; with no match
                        // FirstOrDefault gives a default pair whose Value is null, which the next
                        // line skips, and a later match on the same key overwrites the earlier
                        // version.
                        var found = products.FirstOrDefault(p => ((string)product["Name"] ?? "").Contains(p.Value));
                        if (found.Value != null) installed[found.Key] = (string)product["Version"];
                    }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "[PrepareLinks] Installed products could not be read: " + ex.Message);
            }
            return installed;
        }
    }
}
