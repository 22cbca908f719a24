/*
 * Provides static helpers for a document-engine dependency update on Windows: reading and writing
 * the engine choice and unit id in the local-machine registry, uninstalling the current engine's
 * products through wmic, downloading installers into a shared download folder, running them
 * silently and then checking for files they should leave behind. The download folder path is
 * shared state: DownloadMsi, ValidateFileSize and InstallMsi all rebuild the same
 * "<FileType>-<Version>.msi" name inside it, so a record must be downloaded before it is
 * installed. Apart from reopening the application, each launched process is waited on, so steps
 * run strictly in the order callers invoke them. Several failure paths call Environment.Exit(0)
 * instead of returning, which ends the whole process right after logging.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using NLog.Fluent;
using PalidinResources.Utils;
using PalidinUpdaterManager.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Principal;
using static System.Net.Mime.MediaTypeNames;

namespace PalidinUpdaterManager.Utils
{
    public static class DownloaderHelper
    {
        /// <summary>
        /// Shared local log writer; most methods write each step both here and to the console.
        /// </summary>
        private static LogWriter writer = new LogWriter("[INFO] Using helper");
        /// <summary>
        /// Shared remote logger used for the unit-scoped [UnitId]/[Name] messages; GetDocEngineKey
        /// declares a local NLog logger of the same name that hides this field inside that method.
        /// </summary>
        private static DataDogLogger logger = new DataDogLogger("PALIDIN-UpdateManager");

        private static string msiLocalPath = @"D:\builder\builder\AssureID_Document_Library_v23.09.05.593.msi";
        /// <summary>
        /// Shared download folder. The trailing backslash matters because file names are appended
        /// by plain string concatenation, e.g. folder + "ENGINE-2.1.msi".
        /// </summary>
        private static string msiLocalPathFolder = @"C:\ProgramData\FraudFighters\Downloads\";
        private static string msiLink = "https://updates.example/palidin-updates/AssureID_Document_Library_v23.09.05.593.msi";

        /// <summary>
        /// wmic command lines run through ExecuteCommand; each one uninstalls, without prompts,
        /// every installed product whose name equals the quoted text exactly.
        /// </summary>
        private static string uninstallAcuantLibrary = @"wmic product where name=""AssureID Document Library"" call uninstall /nointeractive";
        private static string uninstallAcuantEngine = @"wmic product where name=""AssureID Sentinel"" call uninstall /nointeractive";
        private static string uninstallAcuantEngine64 = @"wmic product where name=""AssureID Sentinel (x64)"" call uninstall /nointeractive";
        private static string uninstallAcuantDrivers = @"wmic product where name=""i-Dentify Document Reader Drivers (x64)"" call uninstall /nointeractive";

        private static string uninstallVeridocsEngine = @"wmic product where name=""Document Engine"" call uninstall /nointeractive";
        private static string uninstallVeridocsEngineV2 = @"wmic product where name=""TrueAuthentication"" call uninstall /nointeractive";

        /// <summary>
        /// Short engine codes returned by ValidateEngine; UninstallEngine compares against these,
        /// not against the long vendor names.
        /// </summary>
        private static string acuantEngine = "AT0";
        private static string veridocsEngine = "VS2";

        /// <summary>
        /// Paths probed by IsDependencyInstalled after an install; the existence of the path, not a
        /// version, is what counts as installed.
        /// </summary>
        private static string ACUANT_LIBRARY_PATH = @"C:\Program Files\Acuant\AssureID\library\DocumentLibrary.ats";
        private static string ACUANT_ENGINE_PATH = @"C:\Program Files\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";
        private static string ACUANT_DRIVERS_PATH = @"C:\Program Files\Acuant\i-Dentify Drivers";
        private static string VERIDOCS_DRIVERS_PATH = @"C:\Program Files (x86)\Document Engine\LicenseManagement.exe";

        // Default min file sizes for msi installers.
        private static long acuantLibraryDefaultLimit = 90937088;
        /// <summary>
        /// All limits are byte counts compared with a strict greater-than in ValidateFileSize, so a
        /// file exactly at its limit fails. The last limit applies to every download from the
        /// engine-only vendor, whatever its file type.
        /// </summary>
        private static long acuantEngineDefaultLimit = 602557440;
        private static long acuantDriversDefaultLimit = 104857600;
        private static long veridocsEngineDefaultLimit = 500000000;

        /// <summary>
        /// Blocking download of one URL to an exact file path; WebClient overwrites an existing
        /// file there, and failures propagate to the caller as exceptions.
        /// </summary>
        public static void DownalodNewestVer(string link, string locationPath)
        {
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(link, locationPath);
            }
        }

        /// <summary>
        /// UseShellExecute lets the shell open the path through its file association, so an .msi
        /// path goes to the Windows installer with the given arguments, such as quiet-mode
        /// switches.
        /// </summary>
        public static void RunSilentMSI(string path, string argument)
        {
            var process = Process.Start(new ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = true,
                Arguments = argument
            });
            // Blocks until the installer ends so the next step sees its result; the exit code is
            // not read, and InstallMsi judges success afterwards by checking for expected files.
            process.WaitForExit();
        }

        /// <summary>
        /// Runs one command line through cmd /c in a hidden window and waits for it to finish; the
        /// exit code is ignored, so callers cannot tell whether the command failed.
        /// </summary>
        public static void ExecuteCommand(string command)
        {
            Process cmd = new Process();
            ProcessStartInfo processStartInfo = new ProcessStartInfo();

            processStartInfo.FileName = "cmd.exe";
            // The whole command is wrapped in one extra pair of quotes; cmd /c strips that outer
            // pair, which keeps commands that begin with a quoted executable path, like those in
            // DeactiveCurrentEngine, intact.
            processStartInfo.Arguments = "/c \"" + command + "\"";

            cmd.StartInfo = processStartInfo;
            cmd.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            cmd.Start();
            cmd.WaitForExit();
        }

        /// <summary>
        /// Only the exact uppercase long name of the three-part vendor takes the first branch;
        /// anything else, including null, empty or the short code AT0, goes to the license tool of
        /// the other vendor.
        /// </summary>
        public static void DeactiveCurrentEngine(string engine)
        {
            if (engine == "ACUANT")
            {
                ExecuteCommand($@"""C:\Program Files\Acuant\AssureID\bin\AssureTec.AssureID.LicenseActivator.exe"" /d /silent ");
            }
            else
            {
                // The license tool is looked for in two locations: the first path is checked
                // before use, while the fallback path is run without a check, and since
                // ExecuteCommand ignores the exit code a missing tool goes unnoticed.
                if (File.Exists(@"C:\Program Files (x86)\Document Engine\LicenseManagement.exe"))
                {
                    ExecuteCommand(@"""C:\Program Files (x86)\Document Engine\LicenseManagement.exe"" /s /url https://listmanager.ap-id.net/Licensing/ /d ""Identification Engine""");
                }
                else
                {
                    ExecuteCommand(@"""C:\Program Files (x86)\Veridocs\TrueAuthentication\Licensing\LicenseManagement.exe"" /s /url https://listmanager.ap-id.net/Licensing/ /d ""Identification Engine""");
                }
            }
        }


        /// <summary>
        /// Runs synchronously: for each URL, in list order, it downloads into the shared folder
        /// under the URL's last path segment, then deletes that file again. One try wraps the whole
        /// loop, so the first failing URL stops the remaining ones and leaves only a log line; a
        /// null list ends up in the same catch.
        /// </summary>
        public static void DownloadUrlsAsync(List<string> urls)
        {
            try
            {
                foreach (string url in urls)
                {
                    Uri uri = new Uri(url);
                    // Example: a URL whose path ends in /files/setup.msi gives fileName setup.msi;
                    // a path ending in a slash gives an empty name, so the target becomes the
                    // folder itself and the download fails into the catch.
                    string fileName = Path.GetFileName(uri.LocalPath);

                    using (WebClient client = new WebClient())
                        {
                            Console.WriteLine("...");
                            Console.WriteLine("Started download  of: " + fileName);
                            writer.LogWrite("Started download  of: " + fileName);

                        // The folder is created on demand here, unlike DownloadMsi and
                        // DownloadNet8Exe, which rely on SetupDownloadFolder having run first.
                        if (!Directory.Exists(msiLocalPathFolder))
                        {
                            Directory.CreateDirectory(msiLocalPathFolder);
                        }
                        client.DownloadFile(url, msiLocalPathFolder + fileName);

                            Console.WriteLine("Finished download  of: " + fileName);
                            writer.LogWrite("Finished download  of: " + fileName);
                        }

                    Console.WriteLine("Started silent run  of: " + fileName);
                    writer.LogWrite("Started silent run  of: " + fileName);

                    Console.WriteLine("Finished silent run  of: " + fileName);
                    writer.LogWrite("Finished silent run  of: " + fileName);

                    // Delete file
                    if (File.Exists(msiLocalPathFolder + fileName))
                    {
                        Console.WriteLine("Deleting: " + fileName);
                        writer.LogWrite("Deleting: " + fileName);
                        File.Delete(msiLocalPathFolder + fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                writer.LogWrite("Error in download: " + ex.Message);
            }
        }
        /// <summary>
        /// Downloads one dependency to "&lt;FileType&gt;-&lt;Version&gt;.msi" in the shared folder
        /// (FileType prints as its enum name, so ENGINE with Version 2.1 gives ENGINE-2.1.msi) and
        /// accepts it only if the file exists and passes ValidateFileSize; either rejection logs
        /// and ends the process. A WebException from the download is logged but not rethrown, so
        /// control still reaches the existence check, which then decides. Any other exception,
        /// including one thrown inside ValidateFileSize, is logged by the outer catch and the
        /// method returns normally.
        /// </summary>
        public static void DownloadMsi(DependencyUpdaterResponse file, Guid unitKey, string unitName)
        {
            try
            {
                Console.WriteLine("...");
                Console.WriteLine($"Starting download of: {file.FileType} - {file.Version}");
                writer.LogWrite($"Starting download of: {file.FileType} - {file.Version}");
                logger.LogInfo($"[DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] Donwnloading {file.FileType} - {file.Version}");
                // Building the Uri makes a null or malformed DownloadUrl throw here, before any
                // request is made, so that case lands in the outer catch.
                Uri uri = new Uri(file.DownloadUrl);
                using (WebClient client = new WebClient())
                {
                    try
                    {
                        client.DownloadFile(file.DownloadUrl, $"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi");
                    }
                    catch (WebException ex)
                    {
                        Console.WriteLine($"[ERROR] Error downloading [{file.FileType} - {file.Version}]");
                        writer.LogWrite($"[ERROR] Error downloading [{file.FileType} - {file.Version}]");
                        writer.LogWrite(ex.Message);
                        logger.LogInfo($"[ERROR] [DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] Error downloading [{file.FileType} - {file.Version}]");
                    }

                    Console.WriteLine($"Finished download of: {file.FileType} - {file.Version}");
                    writer.LogWrite($"Finished download of: {file.FileType} - {file.Version}");
                    Console.WriteLine($"Validate file {file.FileType}-{file.Version}.msi location.");
                    writer.LogWrite($"Validate that download file: {file.FileType}-{file.Version}.msi");
                    // This check covers both a download that failed above and one that never wrote
                    // a file, since a WebException does not stop execution.
                    if (File.Exists($"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi"))
                    {
                        Console.WriteLine($"{file.FileType}-{file.Version}.msi found.");
                        writer.LogWrite($"{file.FileType}-{file.Version}.msi found.");
                        logger.LogInfo($"[DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType} - {file.Version} found.");
                        Console.WriteLine($"Validating {file.FileType}-{file.Version}.msi size");
                        writer.LogWrite($"Validating {file.FileType}-{file.Version}.msi size");
                        if (ValidateFileSize(file, unitKey, unitName))
                        {
                            Console.WriteLine($"{file.FileType}-{file.Version}.msi validated, can proceed with update.");
                            writer.LogWrite($"{file.FileType}-{file.Version}.msi validated, can proceed with update.");
                            logger.LogInfo($"[DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType} - {file.Version} validated.");
                        }
                        else
                        {
                            Console.WriteLine($"[ERROR] {file.FileType}-{file.Version}.msi couldn't be validated, cannot proceed with update.");
                            writer.LogWrite($"[ERROR ] {file.FileType}-{file.Version}.msi couldn't be validated, cannot proceed with update.");
                            logger.LogError($"[ERROR] [DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType}-{file.Version}.msi couldn't be validated, cannot proceed with update.");
                            // Ends the process immediately with exit code 0; no later update step
                            // in this run executes after a failed size check.
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        Console.WriteLine($"[ERROR] {file.FileType}-{file.Version}.msi was not found, cannot proceed.");
                        writer.LogWrite($"[ERROR ] {file.FileType}-{file.Version}.msi not found, cannot proceed with update.");
                        logger.LogError($"[ERROR] [DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType}-{file.Version}.msi not found, cannot proceed with update.");
                        Environment.Exit(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[ERROR] Error downloading [{file.FileType} - {file.Version}]");
                writer.LogWrite($"[ERROR] Error downloading [{file.FileType} - {file.Version}]");
                writer.LogWrite(ex.Message);
                logger.LogInfo($"[ERROR] [DownloadMsi] [UnitId: {unitKey}] [Name:{unitName}] Error downloading [{file.FileType} - {file.Version}]");
            }
        }

        /// <summary>
        /// Judges a download by size alone: it must be strictly larger than a minimum chosen by
        /// vendor and file type. For the three-part vendor the limit depends on DRIVERS, ENGINE or
        /// LIBRARY, and any other type keeps the -1 marker, which always fails. For the engine-only
        /// vendor a single limit applies to any file type, and an unknown vendor fails. Example: a
        /// 95,000,000-byte LIBRARY file beats 90,937,088 and passes, while a file of exactly
        /// 90,937,088 bytes fails.
        /// </summary>
        private static bool ValidateFileSize(DependencyUpdaterResponse file, Guid unitKey, string unitName)
        {
            FileInfo checkFile = new FileInfo($"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi");
            // FileInfo.Length throws if the file is missing; DownloadMsi checks existence before
            // calling, and any throw here reaches its outer catch.
            var finalFileSize = checkFile.Length;
            if (file.Vendor == DocEngines.ACUANT)
            {
                long sizeLimit = -1;
                switch (file.FileType)
                {
                    case DependencyType.DRIVERS:
                        sizeLimit = acuantDriversDefaultLimit;
                        break;
                    case DependencyType.ENGINE:
                        sizeLimit = acuantEngineDefaultLimit;
                        break;

                    case DependencyType.LIBRARY:
                        sizeLimit = acuantLibraryDefaultLimit;
                        break;
                    default:
                        writer.LogWrite($"[ERROR] Invalid file type {file.FileType}");
                        sizeLimit = -1;
                        break;
                }

                // The sizeLimit > -1 test filters out the unknown-type marker; without it every
                // file would pass, because any length is greater than -1.
                if (sizeLimit > -1 && finalFileSize > sizeLimit)
                {
                    Console.WriteLine($"[INFO] {file.FileType}-{file.Version}.msi is valid");
                    writer.LogWrite($"[INFO] {file.FileType}-{file.Version}.msi is valid");
                    logger.LogInfo($"[ValidateFileSize] [UnitId: {unitKey}] [Name:{unitName}] {msiLocalPathFolder}{file.FileType}-{file.Version}.msi is valid");
                    return true;
                }
                else
                {
                    Console.WriteLine($"[INFO] {file.FileType}-{file.Version}.msi is not valid");
                    writer.LogWrite($"[INFO] {file.FileType}-{file.Version}.msi is not valid");
                    logger.LogInfo($"[ValidateFileSize] [UnitId: {unitKey}] [Name:{unitName}] {msiLocalPathFolder}{file.FileType}-{file.Version}.msi is not valid");
                    return false;
                }


            }
            else if (file.Vendor == DocEngines.VERIDOCS)
            {
                if (finalFileSize > veridocsEngineDefaultLimit) //Veridocs Engine
                {
                    Console.WriteLine($"[INFO] {file.FileType}-{file.Version}.msi is valid");
                    writer.LogWrite($"[INFO] {file.FileType}-{file.Version}.msi is valid");
                    logger.LogInfo($"[ValidateFileSize] [UnitId: {unitKey}] [Name:{unitName}] {msiLocalPathFolder}{file.FileType}-{file.Version}.msi is valid");
                    return true;
                }
                else
                {
                    Console.WriteLine($"[INFO] {file.FileType}-{file.Version}.msi is not valid");
                    writer.LogWrite($"[INFO] {file.FileType}-{file.Version}.msi is not valid");
                    logger.LogInfo($"[ValidateFileSize] [UnitId: {unitKey}] [Name:{unitName}] {msiLocalPathFolder}{file.FileType}-{file.Version}.msi is not valid");
                    return false;
                }
            }
            else
            {
                Console.WriteLine($"[INFO] Invalid engine when validating file {file.Vendor}");
                writer.LogWrite($"[INFO] Invalid engine when validating file {file.Vendor}");
                logger.LogInfo($"[ValidateFileSize] [UnitId: {unitKey}] [Name:{unitName}]  [INFO] Invalid engine when validating file {file.Vendor}");
                return false;
            }

        }
        /// <summary>
        /// Runs the file that DownloadMsi left for the same record, found by the same
        /// "&lt;FileType&gt;-&lt;Version&gt;.msi" name, waits for the installer, deletes the file,
        /// then confirms the install by looking for the path IsDependencyInstalled expects. The
        /// installer's exit code plays no part; only that presence check decides, and a failed
        /// check ends the process with code 0. The argument string is handed unchanged to the
        /// installer process.
        /// </summary>
        public static void InstallMsi(DependencyUpdaterResponse file, string argument, Guid unitKey, string unitName)
        {
            Console.WriteLine("...");
            Console.WriteLine($"Starting install: {file.FileType} - {file.Version}");
            writer.LogWrite($"Starting install of: {file.FileType} - {file.Version}");
            RunSilentMSI($"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi", argument);
            Console.WriteLine($"Finished installing: {file.FileType} - {file.Version}");
            writer.LogWrite($"Finished installing: {file.FileType} - {file.Version}");
            // Delete file
            if (File.Exists($"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi"))
            {
                Console.WriteLine($"Deleting: {file.FileType}-{file.Version}");
                logger.LogInfo($"[INFO] [InstallMsi] [UnitId: {unitKey}] [Name:{unitName}] Deleting:{file.FileType}-{file.Version} ");
                writer.LogWrite($"Deleting:{file.FileType}-{file.Version} ");
                File.Delete($"{msiLocalPathFolder}{file.FileType}-{file.Version}.msi");
            }

            //Validate that the dependency has been installed
            if (IsDependencyInstalled(file.FileType, file.Vendor, unitKey))
            {
                Console.WriteLine($"[INFO] {file.FileType} - {file.Version} installed successfully");
                logger.LogInfo($"[INFO] [InstallMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType} - {file.Version} installed successfully");
                writer.LogWrite($"[INFO] {file.FileType} - {file.Version} installed successfully");
            }
            else
            {
                Console.WriteLine($"[ERROR] {file.FileType} - {file.Version} could not be installed. Stopping process.");
                logger.LogError($"[ERROR] [InstallMsi] [UnitId: {unitKey}] [Name:{unitName}] {file.FileType} - {file.Version} could not be installed");
                writer.LogWrite($"[ERROR] {file.FileType} - {file.Version} could not be installed. Stopping process.");
                Environment.Exit(0);
            }


        }

        /// <summary>
        /// Accepts either the long vendor name or the short code, since ValidateEngine maps both to
        /// the code. The uninstall commands run one after another, each waiting for the previous to
        /// finish: library, engine, 64-bit engine, then drivers for AT0, and two product names for
        /// VS2. Any other value, including null or empty, logs and ends the process.
        /// </summary>
        public static void UninstallEngine(string engine, Guid unitKey, string unitName)
        {
            if (ValidateEngine(engine) == acuantEngine)
            {
                writer.LogWrite("[INFO Updater] Uninstalling " + acuantEngine + " dependencies");
                ExecuteCommand(uninstallAcuantLibrary);
                ExecuteCommand(uninstallAcuantEngine);
                ExecuteCommand(uninstallAcuantEngine64);
                ExecuteCommand(uninstallAcuantDrivers);
            }
            else if (ValidateEngine(engine) == veridocsEngine)
            {
                writer.LogWrite("[INFO Updater] Uninstalling " + veridocsEngine + " dependencies");
                ExecuteCommand(uninstallVeridocsEngine);
                ExecuteCommand(uninstallVeridocsEngineV2);
            }
            else
            {
                writer.LogWrite("[ERROR Updater] Cannot validate engine");
                logger.LogError($"[ERROR Updater] [UninstallEngine] [UnitId: {unitKey}] [Name:{unitName}] Cannot validate engine [{engine}]");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Creates the shared download folder, with any missing parent folders, when absent;
        /// DownloadMsi and DownloadNet8Exe do not create it, so this must run before them.
        /// </summary>
        public static void SetupDownloadFolder()
        {
            writer.LogWrite("[INFO Updater] Setting download folder");
            if (!Directory.Exists(msiLocalPathFolder))
            {
                writer.LogWrite("[INFO Updater] Folder not found, creating it.");
                Directory.CreateDirectory(msiLocalPathFolder);
                writer.LogWrite("[INFO Updater] Downloads folder created");
            }
            else
            {
                writer.LogWrite("[INFO Updater] Download folder already exists.");
            }
        }

        /// <summary>
        /// Force-kills every running instance of the application's executable by image name and
        /// waits for taskkill to return; when none is running taskkill finds nothing, and its exit
        /// code is ignored anyway.
        /// </summary>
        public static void ClosePalidin()
        {
            writer.LogWrite($"[ClosePalidin] Closing Palidin");
            DownloaderHelper.ExecuteCommand("taskkill /F /IM DaldaLor.exe");
        }

        /// <summary>
        /// Starts the application only when its executable exists at the fixed install path, and
        /// does not wait for it, so the caller continues immediately.
        /// </summary>
        public static void OpenPalidin()
        {
            writer.LogWrite($"[OpenPalidin] Opening Palidin");
            if (File.Exists(@"C:\Program Files (x86)\FraudFighter\PALIDIN\DaldaLor.exe"))
            {
                Process.Start(@"C:\Program Files (x86)\FraudFighter\PALIDIN\DaldaLor.exe");
            }
        }

        /// <summary>
        /// Reads the unit id GUID from the application's key under HKLM. A missing key, or a value
        /// that is not a string holding a valid GUID, throws; every exception, these included, is
        /// rewrapped as "Unable to open registry key" with the cause kept as inner exception. A key
        /// without the value returns Guid.Empty.
        /// </summary>
        public static Guid GetPALIDINUnitKey()
        {
            Guid unitKey = Guid.Empty;
            try
            {
                // RegistryView.Default follows the process bitness, so a 32-bit process on 64-bit
                // Windows sees the redirected 32-bit view of HKLM\Software.
                using (RegistryKey localMachineOk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                using (RegistryKey Key = localMachineOk.OpenSubKey("Software\\SolteTo\\PALIDIN", false))
                {
                    if (Key != null)
                    {
                        object objKey = Key.GetValue("PALIDINUnitKey");
                        // objKey as string gives null for non-string values such as binary or
                        // DWORD, so TryParse fails and those values throw as well.
                        if (objKey != null && !Guid.TryParse(objKey as string, out unitKey))
                        {
                            throw new Exception("Unit ID not valid " + objKey.ToString());
                        }
                    }
                    else
                    {
                        writer.LogWrite($"Registry key is NULL in GetPALIDINUnitKey");
                        throw new Exception("Registration key not found PALIDINUnitKey");
                    }
                }
            }
            catch (Exception ex)
            {
                writer.LogWrite($"Error in GetPALIDINUnitKey : {ex.Message}");
                throw new Exception("Unable to open registry key", ex);
            }
            return unitKey;
        }

        /// <summary>
        /// Has four outcomes: the stored string when the value exists, an empty string when the key
        /// exists but the value is absent or not a string, a hard-coded default engine name when
        /// the key is missing, and null when reading throws.
        /// </summary>
        public static string GetDocEngineKey()
        {

            // This local NLog logger hides the shared logger field for the rest of the method, so
            // errors here go to NLog, not to the remote logger.
            var logger = NLog.LogManager.GetLogger("file");
            string res = "";

            try
            {
                using (RegistryKey localMachineOk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                using (RegistryKey Key = localMachineOk.OpenSubKey(PalidinResources.Utils.KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                {
                    if (Key != null)
                    {
                        object objKey = Key.GetValue("DOCENGINEKEY");
                        if (objKey != null)
                        {
                            res = objKey as string;
                        }
                    }
                    else
                    {
                        logger.Error($"Registry key is NULL in DocEngineKey");
                        return "ACUANT";
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"Error in DocEngineKey : {ex.Message}");
                return null;
            }
            return res;



        }

        /// <summary>
        /// Returns the DOCENGINE value as text (ToString, so non-string values are converted too),
        /// or an empty string when the key or value is missing; read errors are wrapped and
        /// rethrown. UpdateRegistryEngine writes the same value under the same key, so a switch
        /// made there can be read back here.
        /// </summary>
        public static string GetDocEngine()
        {

            string res = "";
            try
            {
                using (RegistryKey localMachineOk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                using (RegistryKey Key = localMachineOk.OpenSubKey("Software\\SolteTo\\PALIDIN", false))
                {
                    if (Key != null && Key.GetValue("DOCENGINE") != null)
                    {
                        res = Key.GetValue("DOCENGINE").ToString();
                    }
                    else
                    {
                        writer.LogWrite($"DOCENGINE could not be found in registery");
                        res = "";
                    }
                }
            }
            catch (Exception ex)
            {
                writer.LogWrite($"Error in GetDocEngine : {ex.Message}");
                throw new Exception("Unable to open registry key", ex);
            }
            return res;
        }

        /// <summary>
        /// Writes DOCENGINE under the key GetDocEngine reads. Opening the key for writing needs
        /// write rights on HKLM; a missing key or a permission failure is only logged, so the
        /// caller cannot tell that the write did not happen.
        /// </summary>
        public static void UpdateRegistryEngine(string newEngine)
        {
            writer.LogWrite($"[INFO Updater]Updating registry with new engine: " + newEngine);
            logger.LogInfo($"[INFO Updater] Updating registry with new engine: " + newEngine);
            try
            {

                using (RegistryKey localMachineOk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                using (RegistryKey key = localMachineOk.OpenSubKey("Software\\SolteTo\\PALIDIN", true))
                {
                    if (key != null)
                    {
                        key.SetValue("DOCENGINE", newEngine);
                    }
                    else
                    {
                        throw new Exception(newEngine + " not found in registry");
                    }
                }

            }
            catch (Exception ex)
            {
                writer.LogWrite($"[ERROR Updater] {ex.Message}");
            }
        }


        /// <summary>
        /// Runs a batch file from a FileResources folder beside the entry executable through cmd,
        /// using the runas verb so Windows asks for elevation. UseShellExecute must stay true for
        /// the verb to take effect. A declined elevation prompt makes Start throw, and that is
        /// logged and rethrown with the original message only.
        /// </summary>
        public static void RunUninstallerEngine()
        {
            var proc = new Process();
            // GetEntryAssembly is the launching executable, so the batch path follows wherever the
            // updater itself is installed.
            string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            path += "\\FileResources\\uninstallerEngines.bat";
            proc.StartInfo = new ProcessStartInfo();
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.FileName = "cmd.exe";
            proc.StartInfo.UseShellExecute = true;
            proc.StartInfo.Verb = "runas";
            proc.StartInfo.Arguments = "/k " + path;
            try
            {
                // A fresh Process is built around the same StartInfo; the first Process instance
                // is never started and only serves to hold the settings.
                proc = new Process
                {
                    StartInfo = proc.StartInfo
                };
                proc.Start();
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                writer.LogWrite("Error while trying to run the engine unisntaller: " + ex.Message);
                throw new Exception("Error while trying to run the engine unisntaller: " + ex.Message);
            }
            writer.LogWrite("Engine uninstalled");
            Console.WriteLine("Engine uninstalled");

        }

        /// <summary>
        /// Queries WMI Win32_Product for installed MSI products and returns the Version of the
        /// first whose Name contains localName as a case-sensitive substring; dependencieName is
        /// used only in the console line. Returns null when nothing matches or the query throws.
        /// Example: localName "Document" matches "Document Engine" but also any other product name
        /// containing that word, whichever WMI lists first.
        /// </summary>
        public static string GetNameAndVerion(string localName, string dependencieName)
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Product");
                foreach (ManagementObject obj in searcher.Get())
                {
                    if (obj != null)
                    {
                        var getName = (string)obj["Name"];
                        if (getName != null && getName.Contains(localName))
                        {
                            if (getName != null)
                            {
                                var version = (string)obj["Version"];
                                Console.WriteLine("Local ver: " + dependencieName + " " + version);
                                return version;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                writer.LogWrite("Error while trying to get the version of the program: " + ex.Message);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Normalises an engine name: either vendor's long name or short code maps to that vendor's
        /// short code, and anything else, null included, maps to an empty string, which
        /// UninstallEngine treats as invalid. Comparison is exact and case-sensitive, so a
        /// lowercase name also yields an empty string.
        /// </summary>
        public static string ValidateEngine(string engine)
        {
            if (engine == "ACUANT" || engine == acuantEngine)
            {
                return acuantEngine;
            }
            if (engine == "VERIDOCS" || engine == veridocsEngine)
            {
                return veridocsEngine;
            }

            return "";
        }

        /// <summary>
        /// Same acceptance test as ValidateEngine expressed as a bool: true exactly when
        /// ValidateEngine would return a non-empty code.
        /// </summary>
        public static bool ValidateEngineString(string engine)
        {
            if (engine == "ACUANT" || engine == acuantEngine)
            {
                return true;
            }
            if (engine == "VERIDOCS" || engine == veridocsEngine)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether an install worked by checking one path per vendor and dependency type:
        /// the drivers folder, the engine service executable or the library file for the three-part
        /// vendor, and the license tool for the engine-only vendor. Any other combination, or an
        /// unknown vendor, logs and returns false, which makes InstallMsi end the process.
        /// </summary>
        private static bool IsDependencyInstalled(DependencyType dependency, DocEngines engine, Guid unitKey)
        {
            if (engine == DocEngines.ACUANT)
            {
                if (dependency == DependencyType.DRIVERS)
                {
                    return ValidateDirectory(ACUANT_DRIVERS_PATH, dependency);
                }
                else if (dependency == DependencyType.ENGINE)
                {
                    return ValidateFile(ACUANT_ENGINE_PATH, dependency);
                }
                else if (dependency == DependencyType.LIBRARY)
                {
                    return ValidateFile(ACUANT_LIBRARY_PATH, dependency);
                }
                else
                {
                    writer.LogWrite($"[ERROR] Invalid dependency {dependency} for engine ACUANT");
                    logger.LogInfo($"Tried to install [{dependency}] for Acuant.");
                    return false;
                }
            }
            else if (engine == DocEngines.VERIDOCS)
            {
                if (dependency != DependencyType.ENGINE)
                {
                    writer.LogWrite($"[ERROR] Invalid dependency {dependency} for engine VS2");
                    logger.LogInfo($"Tried to install [{dependency}] for Veridocs.");
                    return false;
                }
                else
                {
                    string filePath = VERIDOCS_DRIVERS_PATH;
                    // Which license tool location is checked depends on AzureBlobManager's
                    // per-unit check; when it returns true for this unit, the alternative install
                    // path replaces the default one.
                    if (AzureBlobManager.ChangedToTrueAuthentication(unitKey))
                    {
                        filePath = @"C:\Program Files (x86)\Veridocs\TrueAuthentication\Licensing\LicenseManagement.exe"; //TrueAuth Veridocs V2
                    }
                    return ValidateFile(filePath, dependency);
                }
            }
            else
            {
                writer.LogWrite($"[ERROR] Invalid engine {engine}");
                logger.LogError($"[ERROR] Invalid engine {engine}");
                return false;
            }
        }

        /// <summary>
        /// A null or empty path returns false without logging; otherwise the result is true only if
        /// a file, not a directory, exists there, and each outcome is logged. File.Exists also
        /// returns false when the path cannot be accessed.
        /// </summary>
        public static bool ValidateFile(string path, DependencyType dependency)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (File.Exists(path))
            {
                Console.WriteLine($"[INFO] File {dependency} exists");
                writer.LogWrite($"[INFO] File {dependency} exists");
                logger.LogInfo($"{path} - [{dependency}] found");
                return true;
            }
            else
            {
                Console.WriteLine($"[ERROR] File {dependency} not found after installation");
                writer.LogWrite($"[ERROR] File {dependency} not found after installation");
                logger.LogError($"[ERROR] File [{dependency}] - [{path}] not found after installation");
            }
            return false;
        }

        /// <summary>
        /// Directory counterpart of ValidateFile: null or empty returns false silently, otherwise
        /// true only when a directory exists at the path, with both outcomes logged.
        /// </summary>
        public static bool ValidateDirectory(string path, DependencyType dependency)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (Directory.Exists(path))
            {
                Console.WriteLine($"[INFO] Directory {dependency} exists");
                writer.LogWrite($"[INFO] Directory {dependency} exists");
                logger.LogInfo($"{path} - [{dependency}] found");
                return true;
            }
            else
            {
                Console.WriteLine($"[ERROR] Directory {dependency} not found after installation");
                writer.LogWrite($"[ERROR] Directory {dependency} not found after installation");
                logger.LogError($"[ERROR] Directory [{path}] - [{dependency}] not found after installation");
            }
            return false;
        }

        /// <summary>
        /// Starts an installer executable with a hidden window, waits for it, and reports success
        /// only when the exit code is 0. Parameters are joined with single spaces and no quoting,
        /// so a parameter containing spaces must carry its own quotes. A missing installer, a null
        /// parameters array or any other exception is logged and gives false.
        /// </summary>
        public static bool SilentInstallExe(string installerPath, string[] parameters)
        {
            try
            {
                Process process = new Process { StartInfo = { FileName = installerPath } };
                string args = string.Join(" ", parameters);
                process.StartInfo.Arguments = args;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.WaitForExit();
                return process.ExitCode == 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Installation failed: {ex.Message}");
                writer.LogWrite($"Test Installation failed: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Downloads a fixed list of seven installers, five x64 or x86 .NET runtime packages plus
        /// x64 and x86 Visual C++ redistributables, into the shared folder, each under the last
        /// segment of its URL. It only downloads and checks that each file exists; nothing is
        /// installed here. The folder must already exist, for example through SetupDownloadFolder.
        /// </summary>
        public static  void DownloadNet8Exe(



            )
        {
            Console.WriteLine("...");
            Console.WriteLine($"Starting download of Net8Exe");
            writer.LogWrite($"Starting download of Net8Exe");
            logger.LogInfo($"Starting download of Net8Exe");

            // Only DownloadUrl is read from these records below; FileType, Version and Vendor are
            // not used by this method.
            var nextDependency = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "8.0.19",
                DownloadUrl = "https://updates.example/palidin-updates/aspnetcore-runtime-8.0.19-win-x64.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencyAspx86 = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "8.0.19",
                DownloadUrl = "https://updates.example/palidin-updates/aspnetcore-runtime-8.0.19-win-x86.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencyDotnetx86 = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "8.0.19",
                DownloadUrl = "https://updates.example/palidin-updates/dotnet-runtime-8.0.19-win-x86.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencywindowsdesktop = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "8.0.19",
                DownloadUrl = "https://updates.example/palidin-updates/windowsdesktop-runtime-8.0.19-win-x64.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencywindowsdesktopx86 = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "8.0.19",
                DownloadUrl = "https://updates.example/palidin-updates/windowsdesktop-runtime-8.0.19-win-x86.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencyVCredist = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "VC_redist_64",
                DownloadUrl = "https://updates.example/palidin-updates/VC_redist.x64.exe",
                Vendor = DocEngines.VERIDOCS,
            };
            var nextDependencyVCredistNetx86 = new DependencyUpdaterResponse()
            {
                FileType = DependencyType.NONE,
                Version = "VC_redist_86",
                DownloadUrl = "https://updates.example/palidin-updates/VC_redist.x86.exe",
                Vendor = DocEngines.VERIDOCS,
            };

            List<DependencyUpdaterResponse> dependencieList = new List<DependencyUpdaterResponse>();
            dependencieList.Add(nextDependency);
            dependencieList.Add(nextDependencyAspx86);
            dependencieList.Add(nextDependencyDotnetx86);
            dependencieList.Add(nextDependencywindowsdesktop);
            dependencieList.Add(nextDependencywindowsdesktopx86);
            dependencieList.Add(nextDependencyVCredist);
            dependencieList.Add(nextDependencyVCredistNetx86);


            foreach (DependencyUpdaterResponse nexFile in dependencieList)
            {
                // The file name is the text after the last '/', so .../VC_redist.x64.exe gives
                // VC_redist.x64.exe; any query string in the URL would stay part of the name.
                string fileName = nexFile.DownloadUrl.Split('/').Last();
                try
                {
                    Uri uri = new Uri(nexFile.DownloadUrl);
                    using (WebClient client = new WebClient())
                    {
                        try
                        {
                            // A WebException here is logged but swallowed, so the existence check
                            // that follows decides whether the run continues.
                            client.DownloadFile(nexFile.DownloadUrl, msiLocalPathFolder + fileName);
                        }
                        catch (WebException ex)
                        {
                            Console.WriteLine("[ERROR] Error downloading [" + fileName + "]");
                            writer.LogWrite("[ERROR] Error downloading [" + fileName + "]");
                            writer.LogWrite(ex.Message);
                            logger.LogInfo("Error downloading [" + fileName + "]");
                        }

                        Console.WriteLine("Finished download of: " + fileName);
                        writer.LogWrite("Finished download of: " + fileName);
                        Console.WriteLine("Validate file " + fileName + " location.");
                        writer.LogWrite("Validate that download file: " + fileName);
                        if (File.Exists(msiLocalPathFolder + fileName))
                        {
                            Console.WriteLine(fileName + " found.");
                            writer.LogWrite(fileName + " found.");
                            logger.LogInfo(fileName + " found.");
                            Console.WriteLine("Validating " + fileName + " size");
                            writer.LogWrite("Validating " + fileName + " size");
                        }
                        else
                        {
                            Console.WriteLine("[ERROR] " + fileName + " was not found, cannot proceed.");
                            writer.LogWrite("[ERROR] " + fileName + " not found, cannot proceed with update.");
                            logger.LogError("[ERROR] " + fileName + " not found, cannot proceed with update.");
                            // A missing file ends the process with code 0, so the remaining
                            // installers in the list are not downloaded.
                            Environment.Exit(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Other exceptions, such as a malformed URL rejected by new Uri, are logged
                    // per file and the loop moves on to the next installer.
                    Console.WriteLine("[ERROR] Error downloading " + fileName);
                    writer.LogWrite("[ERROR] Error downloading" + fileName);
                    writer.LogWrite(ex.Message);
                    logger.LogInfo("Error downloading " + fileName);
                }
            }
        }
    }
}
