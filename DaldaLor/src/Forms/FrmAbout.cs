/*
 * Shows an about dialog with version, unit and settings details passed in by the caller, and
 * offers two maintenance actions that need elevated rights. The update button first asks a
 * licensing service whether the unit is active. An inactive unit is deactivated and then
 * uninstalled through a chain of blocking shell commands that ends the process, while an active
 * one launches a separate updater. The dependency button reads the local engine and unit key,
 * builds a request of installed versions, and asks the dependencies service what to download; if
 * anything is pending, it runs an updater manager on a worker thread behind a loading form. Both
 * actions need the process to hold the administrator role and log their steps to the file logger
 * and the dataDog logger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using Telerik.WinControls.UI;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.NewModels;
using DaldaLor.Properties;
using DaldaLor.Utils;
using static DaldaLor.Code.Dependencies.DependencyHelper;

namespace DaldaLor.Forms
{
    internal partial class FrmAbout : RadForm
    {
        /// <summary>
        /// File logger used by the click handlers and helpers; it is assigned in the six-argument
        /// constructor.
        /// </summary>
        private Logger logger { get; set; }

        /// <summary>
        /// Second log sink, created once per form instance. Most entries in the handlers are
        /// written here as well as to logger, usually with the machine name added.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        public FrmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that shows real data: the six strings go into the six labels in order, shown
        /// exactly as given with no formatting.
        /// </summary>
        public FrmAbout(string assureVer, string pDVer, string unitID, string settFile, string licenseKey, string settDate)
        {
            InitializeComponent();
            // The labels exist only after InitializeComponent has run, so these assignments must
            // follow it; each caller string replaces the designer's placeholder text.
            lblAssureVersion.Text = assureVer;
            lblVersion.Text = pDVer;
            lblUnitId.Text = unitID;
            lblSettingsFile.Text = settFile;
            lblAcuLicenseKeyAbout.Text = licenseKey;
            lblSettDate.Text = settDate;
            logger = LogManager.GetLogger("file");
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Reads the first AssemblyTitleAttribute of the running assembly. When there is none, or
        /// its title is empty, it falls back to the assembly file name, so a code base ending in
        /// /App.exe yields App.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                var attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    var titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// Reflects over the executing assembly on every get; nothing is cached between calls.
        /// </summary>
        public string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                var attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                var attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                var attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                var attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return "";
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        #endregion

        /// <summary>
        /// Applies the theme named in Program.ThemeName to the form and every child control once
        /// the designer has built the control tree.
        /// </summary>
        private void FrmAbout_Load(object sender, EventArgs e)
        {
            Telerik.WinControls.ThemeResolutionService.ApplyThemeToControlTree(this, Program.ThemeName);
        }

        /// <summary>
        /// Chooses between the uninstall path and the update path from the licensing service's
        /// answer for the global unit id. Only the exact string false selects uninstall, so null,
        /// empty, true or any other reply goes to the update branch.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            // Verificar se o aplicativo está sendo executado como administrador
            if (!IsAdministrator())
            {
                // Returns before any service call or process launch, because the deletions and
                // installers that follow need elevated rights.
                MessageBox.Show("You must run this application as an administrator to update Palidin.", "Administrator Privileges Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            CheckUnitLicenseDataAccess checkUnitDataAccess = new CheckUnitLicenseDataAccess(Resources.seloApiKey);
            // CheckUnitLicense returns a plain string, so this call blocks the UI thread until the
            // licensing service answers.
            string checkUnit = checkUnitDataAccess.CheckUnitLicense(LicenseSettings.GlobalUnitId);

            if (!string.IsNullOrEmpty(checkUnit) && checkUnit == "false")
            {
                if (MessageBox.Show("This unit is set to INACTIVE, proceeding will uninstall PALIDIN, \nIf you think this is a mistake please contact support at (800) 555-0100.\nDo you want to proceed?",
                                     "Uninstall Palidin", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    logger.Info($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Unit disabled. uninstalling.");
                    dataDog.LogInfo($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Unit disabled. uninstalling.");

                    // The first license manager location is used when present; otherwise the
                    // alternate install path is run. ExecuteCommand waits for each process, so
                    // deactivation finishes before the next step starts.
                    if (File.Exists(@"C:\Program Files (x86)\Document Engine\LicenseManagement.exe"))
                    {
                        ExecuteCommand($"\"C:\\Program Files (x86)\\Document Engine\\LicenseManagement.exe\" /s /url https://listmanager.ap-id.net/Licensing/ /d \"Identification Engine\"");
                    }
                    else
                    {
                        ExecuteCommand($"\"C:\\Program Files (x86)\\Veridocs\\TrueAuthentication\\Licensing\\LicenseManagement.exe\" /s /url https://listmanager.ap-id.net/Licensing/ /d \"Identification Engine\"");
                    }

                    // Runs the second activator with its deactivate switches; it completes before
                    // the labels change and the uninstall begins.
                    ExecuteCommand($"\"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /d /silent ");
                    // Replaces the dialog contents with an uninstalling notice before the long,
                    // blocking uninstall runs.
                    ChangePopupText();

                    ExecuteCommandsUninstall();
                    logger.Info($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] Unit uninstalled.");
                    dataDog.LogInfo($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Unit uninstalled.");
                }
            }
            else
            {
                if (MessageBox.Show("Palidin will be updated and it might take a while, do you want to proceed?", "Update App", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        // Starts the updater and returns without waiting for it. If the updater
                        // file is absent, nothing is started or logged.
                        if (File.Exists(@"C:\Program Files (x86)\RalvaZa\PALIDIN\PALIDINUpdater.exe"))
                        {
                            Process.Start(@"C:\Program Files (x86)\RalvaZa\PALIDIN\PALIDINUpdater.exe");
                            logger.Info($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [CheckUnitLicense: {checkUnit}]  Updating palidin start.");
                            dataDog.LogInfo($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] [CheckUnitLicense: {checkUnit}]  Updating palidin start.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the updater is logged together with the license reply
                        // and then swallowed, so the dialog stays open.
                        logger.Error($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [CheckUnitLicense: {checkUnit}]  Error while trying to start update: {ex.Message}");
                        dataDog.LogError($"[BtnUpdate_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] [CheckUnitLicense: {checkUnit}]  Error while trying to start update: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler. After each await the code resumes on
        /// the UI thread, so the loading form and message boxes are used from the thread that
        /// created them.
        /// </summary>
        private async void btnUpdateDependencies_Click(object sender, EventArgs e)
        {
            // Verificar se o aplicativo está sendo executado como administrador
            if (!IsAdministrator())
            {
                MessageBox.Show("You must run this application as an administrator to update Palidin.", "Administrator Privileges Required", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show("Palidin dependencies will be updated and it might take a while; Palidin will restart after finishing the installation.\nDo you want to proceed?", "Update Palidin dependencies", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Engine name, unit key and installed versions are all read locally.
                // PrepareRequest rejects any engine name other than the two it accepts.
                string docEngine = QUATAVOUtility.GetDocEngine();
                var uKey = QUATAVOUtility.GetZENVILIXUnitKey();
                var eKey = QUATAVOUtility.GetDocEngineKey();

                var installedFiles = PrepareLinks(docEngine);
                // A null model means the engine name was not accepted; PrepareRequest has already
                // logged that, and nothing is downloaded.
                var requestModel = PrepareRequest(docEngine, installedFiles, uKey);

                if (requestModel == null)
                {
                    logger.Error("[ERROR] Error preparing download request");
                    dataDog.LogError($"[ERROR] [DownloadBlobAsync] [unitKey: {QUATAVOUtility.GetZENVILIXUnitKey()}] Error preparing download request ");
                    return;
                }

                DependenciesDataAccess dependencyHelper = new DependenciesDataAccess(Resources.seloApiKey);
                // Sends the request model to the dependencies service; the returned list decides
                // whether the updater manager runs.
                var toDownload = await dependencyHelper.GetDependencyFiles(requestModel, logger);
                // A failed request returns null; GetDependencyFiles has logged it.
                if (toDownload == null)
                {
                    return;
                }

                // An empty list means nothing is pending, so the updater manager is not started.
                if (toDownload.Count == 0)
                {
                    MessageBox.Show("No dependencies to update.", "Update Palidin dependencie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    if (File.Exists(@"C:\Program Files (x86)\RalvaZa\PALIDIN\DependecyUpdater\PalidinUpdaterManager.exe"))
                    {
                        // Shown non-modally so the UI thread stays free to keep it painted while
                        // the manager runs.
                        frmFakeLoadingScreenDependencies loadingForm = new frmFakeLoadingScreenDependencies();
                        loadingForm.Show();

                        // WaitForExit blocks, so it runs on a pool thread. The await resumes only
                        // after the manager process has exited, and any exception thrown inside is
                        // rethrown here and reaches the catch below.
                        await Task.Run(() =>
                        {
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            startInfo.FileName = @"C:\Program Files (x86)\RalvaZa\PALIDIN\DependecyUpdater\PalidinUpdaterManager.exe";
                            startInfo.UseShellExecute = false;
                            startInfo.CreateNoWindow = true;
                            startInfo.WindowStyle = ProcessWindowStyle.Normal;
                            startInfo.Arguments = "restart";
                            using (Process process = Process.Start(startInfo))
                            {
                                process.WaitForExit();
                            }
                        });
                        loadingForm.ClosePopup();

                        // Logged only after the manager process has exited and the loading form is
                        // closed.
                        logger.Info($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Updating palidin dependencies start.");
                        dataDog.LogInfo($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Updating palidin dependencies start.");
                    }
                    else
                    {
                        // A missing manager is only logged: the user gets no message and no
                        // loading form is shown.
                        logger.Error($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Dependency updater not found.");
                        dataDog.LogError($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Dependency updater not found.");
                    }
                }
                catch (Exception ex)
                {
                    logger.Error($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Error while trying to start dependencies update: {ex.Message}");
                    dataDog.LogError($"[btnUpdateDependencies_Click] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Error while trying to start dependencies update: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Checks whether the current Windows identity's token is in the built-in Administrators
        /// role. Under UAC a non-elevated process gets false even for an administrator account.
        /// </summary>
        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Runs one command line through cmd.exe in a hidden window and blocks the calling thread
        /// until it exits, which keeps the uninstall steps strictly in order.
        /// </summary>
        private void ExecuteCommand(string command)
        {
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "cmd.exe";
            // Wraps the command in one more pair of quotes. Every command passed here contains
            // quotes of its own, so cmd removes only this outer pair and the quoted paths inside
            // stay intact.
            startInfo.Arguments = "/c \"" + command + "\"";
            logger.Info("[ExecuteCommand] Argument: " + startInfo.Arguments);
            process.StartInfo = startInfo;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            process.WaitForExit(); // Espera o comando terminar de ser executado
        }

        /// <summary>
        /// Starts the uninstall script through the shell with the runas verb, which asks Windows to
        /// elevate it, and returns without waiting. A failure to start, such as a declined
        /// elevation prompt, is written to the console only.
        /// </summary>
        private void ExecuteCommand2(string command)
        {
            try
            {
                var processInfo = new ProcessStartInfo
                {
                    FileName = @"C:\Program Files (x86)\RalvaZa\PALIDIN\uninstall.cmd",
                    Verb = "runas", // Run as administrator
                    UseShellExecute = true, // Use shell execution
                    WindowStyle = ProcessWindowStyle.Hidden // Run the script in a hidden window
                };
                Process.Start(processInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error running script: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes the installed components in sequence: a registry key, then several installed
        /// products through wmic, then leftover folders and two files. It then launches the
        /// uninstall script and exits the process.
        /// </summary>
        private void ExecuteCommandsUninstall()
        {
            try
            {
                // Personal resolves to the current user's Documents folder.
                string docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string fullPathPalidinName = Path.Combine(docs, "Palidin");

                ExecuteCommand("reg delete \"HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\SolteTo\" /f");

                var names = new string[] { "AssureID Document Library", "AssureID Sentinel", "AssureID Sentinel (x64)",
                    "i-Dentify Document Reader Drivers (x64)", "Document Engine", "TrueAuthentication" };

                // Uninstalls each product by its exact display name, one at a time, since each
                // wmic call blocks until it finishes.
                foreach (var productName in names)
                {
                    ExecuteCommand("wmic product where name=\"" + productName + "\" call uninstall /nointeractive");
                    logger.Info("[ExecuteCommandsUninstall] Erased: " + productName + " .");
                }
                // A separate try, so a failure while removing folders or files is logged with its
                // own message; registry and product errors reach the outer catch instead.
                try
                {
                    var dirs = new string[] { "C:\\ProgramData\\FraudFighters", "C:\\ProgramData\\ABBYY", "C:\\ProgramData\\3M", 
                        "C:\\Program Files (x86)\\Acuant", "C:\\Program Files\\Acuant", "C:\\Program Files (x86)\\Document Engine",
                    "C:\\RalvaZa", "C:\\Palidin", "C:\\" + fullPathPalidinName,"C:\\ProgramData\\AssureTec"};

                    foreach (var directoryPath in dirs)
                    {
                        logger.Info("[ExecuteCommandsUninstall] Erased try: " + directoryPath + " .");
                        // Only existing folders are passed to RD, which removes the whole tree
                        // without prompting.
                        if (Directory.Exists(directoryPath))
                        {
                            ExecuteCommand("@RD /S /Q \"" + directoryPath + "\"");
                            logger.Info("[ExecuteCommandsUninstall] Erased d: " + directoryPath + " .");
                        }
                    }
                    // Deleted directly rather than through cmd. An exception here skips the
                    // remaining steps, including the exit.
                    if (File.Exists("C:\\Program Files (x86)\\RalvaZa\\PALIDIN.licx"))
                    {
                        File.Delete("C:\\Program Files (x86)\\RalvaZa\\PALIDIN.licx");
                    }

                    if (File.Exists("C:\\ProgramData\\PALIDIN\\Data\\__QUATAVOHistoryDB.db"))
                    {
                        File.Delete("C:\\ProgramData\\PALIDIN\\Data\\__QUATAVOHistoryDB.db");
                    }

                    ExecuteCommand2("wmic product where name=\"PALIDIN\" call uninstall");
                    // Ends the process with code 0 right after starting the script, without
                    // waiting for the script to finish.
                    Environment.Exit(0);
                }
                catch (Exception ex)
                {
                    logger.Error("[ExecuteCommandsUninstall] 2 Error while trying to execute commands: " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                logger.Error("[ExecuteCommandsUninstall] Error while trying to execute commands: " + ex.Message);
            }
        }

        /// <summary>
        /// Clears every label except lblUnitId, which carries the uninstall notice padded with
        /// leading spaces to sit near the centre, and hides the update button.
        /// </summary>
        private void ChangePopupText()
        {
            lblAssureVersion.Text = "";
            lblVersion.Text = "";
            lblUnitId.Text = "                         Currently uninstalling Palidin. \n                   This window will close upon completion.";
            lblSettingsFile.Text = "";
            lblAcuLicenseKeyAbout.Text = "";
            lblSettDate.Text = "";
            btnUpdate.Visible = false;
        }

        /// <summary>
        /// Builds the dependency request for one of the two accepted engine names, matched with
        /// exact case; any other value, including null, is logged and yields null. Versions missing
        /// from installedFiles leave the matching property unset: a map holding only DRIVERS fills
        /// DriversVersion alone.
        /// </summary>
        private DependencyUpdaterModel PrepareRequest(string engine, Dictionary<DependencyType, string> installedFiles, Guid unitKey)
        {
            var requestModel = new DependencyUpdaterModel();

            if (engine == "ACUANT" || engine == "VERIDOCS")
            {
                // Maps the accepted string onto the matching DocEngines value; the check above
                // guarantees it is one of the two.
                var dEnum = engine == "ACUANT" ? DocEngines.ACUANT : DocEngines.VERIDOCS;

                requestModel.Vendor = dEnum;
                requestModel.UnitId = unitKey;
                if (installedFiles.TryGetValue(DependencyType.DRIVERS, out var drivers))
                {
                    requestModel.DriversVersion = drivers;
                }
                if (installedFiles.TryGetValue(DependencyType.ENGINE, out var engineVersion))
                {
                    requestModel.EngineVersion = engineVersion;
                }
                if (installedFiles.TryGetValue(DependencyType.LIBRARY, out var library))
                {
                    requestModel.LibraryVersion = library;
                }
                // Requests built here always report the engine as unchanged.
                requestModel.EngineChanged = false;
            }
            else
            {
                logger.Error("[PrepareRequest] Error reading the ENGINE, update cannot continue.");
                dataDog.LogError($"[ERROR] [PrepareRequest] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [UnitName: {Environment.MachineName}] Error reading the ENGINE, update cannot continue.");
                return null;
            }

            return requestModel;
        }
    }
}
