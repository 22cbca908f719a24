/*
 * Downloads and installs the dependency packages that an API reports for one document engine. It
 * shows progress on a loading screen and logs each step to both NLog and the DataDog logger.
 * DownloadBlobAsync drives the flow: PrepareRequest builds the request, DependenciesDataAccess
 * returns the file list, and DependencyHelper downloads and installs each file in order of its
 * FileType. For the engine package with a license key, QuoteArgument quotes the key for the
 * installer and activation commands, while MaskKey keeps all but its last four characters out of
 * log lines. A failed install ends the process.
 */
using NLog;
using System;
using System.Linq;
using System.Threading.Tasks;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.NewModels;
using DaldaLor.Forms;
using DaldaLor.Utils;

namespace DaldaLor.Code.Dependencies
{
    public class DependenciesDownloads
    {
        /// <summary>
        /// Shared by every call; each step is written both here and to the NLog Logger below.
        /// </summary>
        public static DataDogLogger DataDog = new DataDogLogger("ZENVILIX-Desktop");
        protected static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Returns true only after every listed dependency has been processed. Returns false when
        /// the engine is neither "ACUANT" nor "VERIDOCS", when the list is null, or when the list
        /// is empty. loadingScreeen is used before the empty check, so it must be non-null once the
        /// list has loaded.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> DownloadBlobAsync(Guid unitKey, string engine, string licenseKey, frmFakeLoadingScreen loadingScreeen)
        {
            Logger.Info($"[DownloadBlobAsync] [unitKey: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}] Start");
            DataDog.LogInfo($"[DownloadBlobAsync] [unitKey: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}] Start");
            Logger.Info($"[INFO] Preparing request for {engine}");
            DataDog.LogInfo($"[INFO] Preparing request for {engine}");

            // PrepareRequest sets EngineChanged to true whatever value is passed here.
            var request = PrepareRequest(engine, unitKey, licenseKey, true);

            // A null request means the engine string matched neither supported value.
            if (request == null)
            {
                Logger.Error($"[ERROR] Error preparing download request");
                DataDog.LogError($"[ERROR] [DownloadBlobAsync] [unitKey: {unitKey}] [licenseKey: {MaskKey(licenseKey)}] Error preparing download request ");
                return false;

            }

            Logger.Info($"[INFO] [DownloadBlobAsync] [unitKey: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}]  Dependencies requests build ");
            DataDog.LogInfo($"[INFO] [DownloadBlobAsync] [unitKey: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}]  Dependencies requests build ");

            var depDataAccess = new DependenciesDataAccess("");
            var UpdateList = await depDataAccess.GetDependencyFiles(request, Logger, true);
            if (UpdateList == null)
            {
                Logger.Info($"[ERROR] Error loading dependencies");
                DataDog.LogError($"[ERROR] [UnitId: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}] Error loading dependencies list from API");
                return false;
            }


            loadingScreeen.ChangeLoadingScreenText("Starting Downloading process...");


            // With nothing to install, the engine follow-up still runs: "ACUANT" calls
            // RestarSentinelEngine and "VERIDOCS" installs the Net8 dependencies, and the method
            // then returns false.
            if (UpdateList.Count == 0)
            {
                Logger.Info("[INFO] No dependencies to update.");
                DataDog.LogInfo($"[INFO] [UnitId: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}] No dependencies to update ");
                System.Console.WriteLine("No dependencies to update.");

                if (engine == "ACUANT") { DependencyHelper.RestarSentinelEngine(); }


                if (engine == "VERIDOCS")
                {
                    Logger.Info("[Net8] No veridocs dependencies found. - Downloding and installing Net8 Dependencies");
                    DependencyHelper.DownloadAndInstallNet8Dependencies();
                }

                return false;
            }

            Logger.Info($"[INFO] [UnitId: {unitKey}] [licenseKey: {MaskKey(licenseKey)}] Start Download process");
            System.Console.WriteLine($"Dependendcies to update: {UpdateList.Count}");
            DataDog.LogInfo($"[INFO] [UnitId: {unitKey}] [Machine Name: {System.Environment.MachineName }]  Dependendcies to update: {UpdateList.Count}");
            Logger.Info($"[INFO] Dependendcies to update: {UpdateList.Count}");
            // The folder is set up once, before any DownloadMsi call in the loop.
            DependencyHelper.SetupDownloadFolder();

            // OrderBy sorts by the enum value of FileType and is stable, so items with the same
            // type keep the API's order; this fixes the install order.
            UpdateList = UpdateList.OrderBy(x => x.FileType).ToList();





            foreach (var dependency in UpdateList)
            {
                try
                {
                    // Downloading dependency

                    loadingScreeen.ChangeLoadingScreenText($"Downloading: {dependency.FileType}");



                    DependencyHelper.DownloadMsi(dependency, unitKey);

                    DateTime datetime1 = DateTime.Now;
                    // The format is month, day and four-digit year with no separators. It is
                    // placed in the installer log file name, so each dependency type gets one log
                    // file per day.
                    string dateAndTime = datetime1.ToString("MMddyyyy");

                    // Only the ENGINE package with a non-empty license key takes the licensing
                    // path. Every other package, and an engine without a key, gets the plain quiet
                    // install in the else branch.
                    if (!string.IsNullOrEmpty(licenseKey) && dependency.FileType == DependencyType.ENGINE)
                    {
                        // The key is quoted once and reused for the installer property and both
                        // activation commands. A key with a forbidden character throws here, and
                        // the catch below then exits the process.
                        string quotedLicenseKey = QuoteArgument(licenseKey);
                        string instalationArgs = $"/qn ATS_LICENSEKEY={quotedLicenseKey} ATS_CUSTOMEREXPERIENCE=1 /L*V \"C:\\ProgramData\\ZENVILIX\\Logs\\{dependency.FileType}_INSTALL_{dateAndTime}.txt\"";

                        if (engine == "VERIDOCS")
                        {
                            System.Console.WriteLine($"[INFO] Installing Veridocs engine...");

                            var updateVersion = new Version(dependency.Version);
                            System.Console.WriteLine($"[INFO] New Version: {updateVersion}");


                            // These arguments replace the default ones, so this installer gets no
                            // key; the key is passed later to the license command instead.
                            instalationArgs = $"/quiet /L*V \"C:\\ProgramData\\ZENVILIX\\Logs\\{dependency.FileType}_INSTALL_{dateAndTime}.txt\"";
                        }

                        if (engine == "ACUANT")
                        {
                            //Only do this if we are updating acuant, and we need to activate

                            DataDog.LogInfo($"[INFO] Updating acuant, removing library for acuant update");
                            Logger.Info($"[INFO] Updating acuant, removing library for acuant update");
                            System.Console.WriteLine($"[INFO] Updating acuant, removing library for acuant update");

                            // The uninstall runs before InstallMsi, so the library is removed
                            // before the new package is installed.
                            DependencyHelper.ExecuteCommand($"wmic product where name=\"AssureID Document Library\" call uninstall /nointeractive");
                        }

                        loadingScreeen.ChangeLoadingScreenText($"Installing: {dependency.FileType}");

                        DependencyHelper.InstallMsi(dependency, instalationArgs);

                        DataDog.LogInfo($"[INFO] Activating license for " +
                                        $"" +
                                        $"{DependencyHelper.ValidateEngine(engine)}");

                        if (engine == "ACUANT")
                        {
                            // Activation comes after InstallMsi because it runs an executable from
                            // the install folder.
                            DependencyHelper.ExecuteCommand($"\"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /a {quotedLicenseKey} /silent ");

                            DataDog.LogInfo($"[INFO] License activated for " + $"{DependencyHelper.ValidateEngine(engine)}");
                            Logger.Info($"[INFO] License activated for " + $"{DependencyHelper.ValidateEngine(engine)}");
                        }

                        if (engine == "VERIDOCS")
                        {
                            DataDog.LogInfo($"[Net8] Downloding and installing Net8 Dependencies");
                            Logger.Info($"[Net8] Downloding and installing Net8 Dependencies");
                            // The Net8 dependencies are installed before the license command runs.
                            DependencyHelper.DownloadAndInstallNet8Dependencies();

                            DependencyHelper.ExecuteCommand($"\"C:\\Program Files (x86)\\Veridocs\\TrueAuthentication\\Licensing\\LicenseManagement.exe\" /s /url https://listmanager.example/Licensing/ /a {quotedLicenseKey}");

                            DataDog.LogInfo($"[INFO] License activated for " + $"{DependencyHelper.ValidateEngine(engine)}");
                            Logger.Info($"[INFO] License activated for " + $"{DependencyHelper.ValidateEngine(engine)}");
                        }



                    }
                    else
                    {
                        string instalationArgs = $"/quiet /L*V \"C:\\ProgramData\\ZENVILIX\\Logs\\{dependency.FileType}_INSTALL_{dateAndTime}.txt\"";
                        DependencyHelper.InstallMsi(dependency, instalationArgs);
                    }

                }
                catch (Exception exc)
                {
                    // Any exception from download, install or activation is logged, then a message
                    // box is shown and the application exits with code 0, so no later items are
                    // attempted.
                    Logger.Error($"[ERROR] Error installing dependency {dependency.FileType} - {exc.Message}");
                    DataDog.LogError($"[ERROR] [UnitId: {unitKey}] [Machine Name: {System.Environment.MachineName }] [licenseKey: {MaskKey(licenseKey)}] Error installing dependency {dependency.FileType} - {exc.Message}");

                    System.Windows.Forms.MessageBox.Show($"Error installing dependency {dependency.FileType}. Please check the logs for more details.", "Error");
                    Environment.Exit(0);
                }
            }
            Logger.Info($"[INFO] Dependendcies download finish");
            return true;
        }

        /// <summary>
        /// Maps the engine string to a DocEngines value with a case-sensitive match, so "acuant" is
        /// rejected. The request carries only Vendor, UnitId and EngineChanged; licenseKey is not
        /// used.
        /// </summary>
        private static DependencyUpdaterModel PrepareRequest(string engine, Guid unitKey, string licenseKey, bool engineChange)
        {
            DependencyUpdaterModel request = new DependencyUpdaterModel();
            if (engine == "ACUANT" || engine == "VERIDOCS")
            {
                NewModels.DocEngines vendor = engine == "ACUANT" ? NewModels.DocEngines.ACUANT : NewModels.DocEngines.VERIDOCS;
                request.Vendor = vendor;
                request.UnitId = unitKey;
                request.EngineChanged = true;
            }
            else
            {
                Logger.Error("Error reading the ENGINE, update cannot continue.");
                DataDog.LogError("[ERROR] Error reading the ENGINE, update cannot continue.");
                return null;
            }
            return request;
        }

        /// <summary>
        /// Wraps the value in double quotes for use as one command-line argument. It rejects
        /// quotes, percent signs, CR, LF and NUL, which could end the quoted argument or be
        /// expanded by the command shell. For example, ABC-123 becomes "ABC-123". Its only caller
        /// checks for an empty key first.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value.IndexOfAny(new[] { '"', '%', '\r', '\n', '\0' }) >= 0)
            {
                throw new ArgumentException("The licence key contains characters that cannot be passed on the command line.", nameof(value));
            }
            return "\"" + value + "\"";
        }

        /// <summary>
        /// Null and empty keys are returned unchanged. Keys of four or fewer characters become
        /// "****". Longer keys keep only their last four characters, so ABCDEFGH becomes ****EFGH.
        /// </summary>
        private static string MaskKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            return key.Length <= 4 ? "****" : "****" + key.Substring(key.Length - 4);
        }
    }
}
