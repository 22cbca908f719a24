/*
 * Activation dialog that takes a license key in GUID form, asks the back end for the unit's
 * registration, and prepares the machine for the licensed document engine before showing the main
 * form. The Activate button runs BtnRegister_Click_2. It parses the key and fetches a
 * VerifyUnitModel, rejecting empty or error replies. On a worker thread it then uninstalls
 * conflicting software through PowerShell, downloads engine dependencies, stores engine, unit and
 * tenant keys through QUATAVOUtility, seeds report naming defaults and writes the tenant file.
 * Only a successful tenant-file write sets DialogResult to OK and shows the MainForm2 given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Runtime.InteropServices;
using System.IO;

using DaldaLor.Utils;
using DaldaLor.Code;



using DaldaLor.Properties;

using System.Linq;

using Logger = NLog.Logger;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Dependencies;
using Newtonsoft.Json;
using Azure.Storage.Blobs;
using System.Security.Cryptography.X509Certificates;

using RestSharp;
using DaldaLor.Code.NewModels;
using Environment = System.Environment;
using System.Threading.Tasks;

namespace DaldaLor.Forms
{
    public class FrmRegister : RadForm
    {
        /// <summary>
        /// Static, so every instance of this form shares one NLog logger; most events are also sent
        /// to the static DataDog logger below.
        /// </summary>
        protected static Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        public static DataDogLogger DataDog = new DataDogLogger("PALIDIN-Desktop");
        
        /// <summary>
        /// Main window kept while this dialog is open; it is shown only after the tenant file has
        /// been written.
        /// </summary>
        protected MainForm2 MainF;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        /// <summary>
        /// Its mask is the 8-4-4-4-12 layout of a GUID. Guid.TryParse receives the whole Text,
        /// including any unfilled underscore placeholders, so a partly typed key fails to parse.
        /// </summary>
        private Telerik.WinControls.UI.RadMaskedEditBox txtTenantId;
        private Telerik.WinControls.UI.RadButton btnRegister;
        private Telerik.WinControls.UI.RadButton btnSkip;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadButton btnCancel;
        

        /// <summary>
        /// Controls are built first; the main form reference is then kept so the register handlers
        /// can show it later.
        /// </summary>
        public FrmRegister(MainForm2 mainF)
        {
            InitializeComponent();
            this.MainF = mainF;
           
        }

        private void FrmRegister_Load(object sender, EventArgs e)
        {
            ThemeResolutionService.ApplyThemeToControlTree(this, Program.ThemeName);
        }

        /// <summary>
        /// Parses the key, stamps it and the enterprise edition onto the current tenant details,
        /// and writes the tenant file. On success it returns OK, shows the main form and disposes
        /// this dialog. A false return and an exception both lead to the same error message and a
        /// Cancel result.
        /// </summary>
        private void BtnRegister_Click_1(object sender, EventArgs e)
        {
            Guid desiredGuid;
            
            if (Guid.TryParse(this.txtTenantId.Text, out desiredGuid))
            {
                // Only the tenant ID and edition are changed; every other field keeps the value
                // returned here.
                TenantDetails ten = TenantDetailsManager.GetPALIDINTenantDetails();
                ten.TenantId = desiredGuid;
                ten.Edition = KeyStrings.ENTERPRISE_EDITION;

                try
                {
                    if (TenantDetailsManager.WriteTenantFile(ten))
                    {
                        DialogResult = DialogResult.OK;
                        MainF.Show();
                        Dispose();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Logs are uploaded under the global unit ID, and execution then falls through
                    // to the error message below.
                    Logger.Error(ex, "Error Registering TenantID");
                    LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                }

                MessageBox.Show("PALIDIN is unable to save your registration key. Please try again. If the problem continues, please contact Customer Support", "Registration", MessageBoxButtons.OK);
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                MessageBox.Show("That is not a valid Registration Key. Please check the digits carefully and try again.", "Invalid Registration Key", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// async void handler. Code before the first await runs on the UI thread. Any exception
        /// that escapes the inner try blocks is caught at the end and quits the application.
        /// </summary>
        private async void BtnRegister_Click_2(object sender, EventArgs e)
        {
            var tenantIdString = txtTenantId.Text;
            Logger.Info($"[BtnRegister_Click_2] Start registering. Inupt tennantId: {tenantIdString}");
            DataDog.LogInfo($"[BtnRegister_Click_2] [Unit Name: {Environment.MachineName}] Start registering. Inupt tennantId: {tenantIdString}");
            try
            {
                if (Guid.TryParse(tenantIdString, out Guid tenantId))
                {
                    EngineService engiService = new EngineService("");

                    VerifyUnitModel registryModel = engiService.GetRegistryInfo(tenantId, Logger, DataDog);
                    // A null or empty engine key ends the whole process with exit code 0 before
                    // any other check runs.
                    if (string.IsNullOrEmpty(registryModel.DocEngineKey))
                    {
                        MessageBox.Show("There was an error retrieving unit license. Please contact support.", "Error", MessageBoxButtons.OK);
                        Environment.Exit(0);
                    }
                    if (registryModel.SelectedEngine == null && registryModel.DocEngineKey == null && registryModel.UnitId == null && registryModel.NewUnit == 0)
                    {
                        Logger.Info($"[BtnRegister_Click_2] [UnitId: {registryModel.UnitId}] [MachineName: {Environment.MachineName}] The number entered is not a valid license key. " +
                            $"[SelectedEngine: {registryModel.SelectedEngine}] [DocEngineKey: {(string.IsNullOrEmpty(registryModel.DocEngineKey) ? "<empty>" : "<set>")}] [NewUnit: {registryModel.NewUnit}]");
                        this.Invoke((MethodInvoker)(() => MessageBox.Show("The number entered is not a valid license key.", "Invalid License Key", MessageBoxButtons.OK)));
                        return;
                    }
                    else if (registryModel.SelectedEngine == "ERROR" && registryModel.UnitMessage == "Unit is not registered. Please contact support.")
                    {
                        Logger.Info($"[BtnRegister_Click_2] [UnitId: {registryModel.UnitId}] [MachineName: {Environment.MachineName}] The number entered is not a valid license key. " +
                            $"[SelectedEngine: {registryModel.SelectedEngine}] [UnitMessage: {registryModel.UnitMessage}]");

                        // This point is reached before the first await, so the direct MessageBox
                        // branch is the one normally taken.
                        if (this.InvokeRequired)
                        {
                            this.Invoke((MethodInvoker)(() => MessageBox.Show("The number entered is not a valid license key.", "Invalid License Key", MessageBoxButtons.OK)));
                            return;
                        }
                        else
                        {
                            MessageBox.Show("The number entered is not a valid license key.", "Invalid License Key", MessageBoxButtons.OK);
                            return;
                        }
                    }

                    Logger.Info($"[BtnRegister_Click_2] [UnitId: {registryModel.UnitId}] [MachineName: {Environment.MachineName}] Fetched registry info from back. " +
                        $"[SelectedEngine: {registryModel.SelectedEngine}] [DocEngineKey: {(string.IsNullOrEmpty(registryModel.DocEngineKey) ? "<empty>" : "<set>")}] [NewUnit: {registryModel.NewUnit}]");



                    // The loading form is passed to DownloadBlobAsync and is closed once the
                    // worker task has finished.
                    var loadingForm = new frmFakeLoadingScreen();
                    loadingForm.Show();

                    // Uninstalling, downloading and file work run on a thread-pool thread. Showing
                    // the main form from inside this task therefore goes through MainF.Invoke.
                    await Task.Run(async () =>
                    {
                        if (registryModel != null)
                        {
                            // The engine name is upper-cased once. The uninstall lists and the
                            // branches below compare against upper-case literals, so "Veridocs"
                            // and "VERIDOCS" take the same path.
                            var engine = registryModel.SelectedEngine.ToUpper();
                            UninstallPrograms(engine);

                            // Registry keys are written only when the download reports success. If
                            // it fails, they keep their earlier values, but the settings, file
                            // cleanup and tenant write below still run.
                            if (await DependenciesDownloads.DownloadBlobAsync(Guid.Parse(registryModel.UnitId), engine, registryModel.DocEngineKey, loadingForm))
                            {


                                // For an engine other than these two, the engine key is left
                                // unchanged, while the key value, unit and tenant are still
                                // stored.
                                if (engine == "VERIDOCS")
                                {
                                    QUATAVOUtility.SetZENVILIXEngineKey(enumEngines.VERIDOCS);
                                }
                                else if (engine == "ACUANT")
                                {
                                    QUATAVOUtility.SetZENVILIXEngineKey(enumEngines.ACUANT);
                                }

                                QUATAVOUtility.SetZENVILIXEngineKeyValue(registryModel.DocEngineKey);
                                QUATAVOUtility.SetZENVILIXUnitKey(Guid.Parse(registryModel.UnitId));
                                QUATAVOUtility.SetTenantIdRegistry(tenantId);
                            }
                        }


                        try
                        {
                            // The engine is read back through GetDocEngine rather than taken from
                            // the local variable. After a failed download, the defaults therefore
                            // follow whichever engine was stored earlier.
                            if (QUATAVOUtility.GetDocEngine() == enumEngines.VERIDOCS.ToString().ToUpper())
                            {
                                // Defaults fill only empty lists, so naming a user has already
                                // chosen is kept. Each change is saved straight away.
                                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                                {
                                    Logger.Info($"[TEST SETT] ReportNamingElements is empty, setting default values for Veridocs.");
                                    SettingsManager.SETTINGS.ReportNamingElements = new List<string> { "Last Name", "First Name", "Result" };
                                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                                }

                                if (SettingsManager.SETTINGS.ReportNamingElementsCensored.Count == 0)
                                {
                                    SettingsManager.SETTINGS.ReportNamingElementsCensored = new List<string> { "Last Name", "First Name", "Result" };
                                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                                }
                            }
                            else if (QUATAVOUtility.GetDocEngine() == enumEngines.ACUANT.ToString().ToUpper())
                            {
                                // The Acuant defaults differ from the Veridocs ones only in using
                                // "Surname" in place of "Last Name".
                                if (SettingsManager.SETTINGS.ReportNamingElements.Count == 0)
                                {
                                    SettingsManager.SETTINGS.ReportNamingElements = new List<string> { "Surname", "First Name", "Result" };
                                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                                }

                                if (SettingsManager.SETTINGS.ReportNamingElementsCensored.Count == 0)
                                {
                                    SettingsManager.SETTINGS.ReportNamingElementsCensored = new List<string> { "Surname", "First Name", "Result" };
                                    UVSettingMgr.Save(SettingsManager.SETTINGS, true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, $"[ERROR] [BtnRegister_Click_2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error checking ReportNamingElements settings: {ex.Message}");
                            DataDog.LogError($"[ERROR] [BtnRegister_Click_2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error checking ReportNamingElements settings: {ex.Message}");
                        }

                        try
                        {
                            // Delete old RevealId.exe
                            string filePathToDelete = @"C:\Program Files\Acuant\AssureID\bin\RevealID.exe";
                            // The shortcut is deleted before the executable, and only when the
                            // executable exists. Any failure, for example an access error under
                            // Program Files, is logged and registration carries on.
                            if (File.Exists(filePathToDelete))
                            {
                                string shortcutPathToDelete = @"C:\ProgramData\Microsoft\Windows\Start Menu\Programs\AssureID\Applications\Reveal ID.exe";
                                File.Delete(shortcutPathToDelete);
                                File.Delete(filePathToDelete);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, $"[ERROR] [BtnRegister_Click_2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error deleting RevealID.exe: {ex.Message}");
                            DataDog.LogError($"[ERROR] [BtnRegister_Click_2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error deleting RevealID.exe: {ex.Message}");
                        }


                        // Same tenant write as BtnRegister_Click_1. Because this code runs off the
                        // UI thread, the main form is shown through Invoke when required.
                        TenantDetails ten = TenantDetailsManager.GetPALIDINTenantDetails();
                        ten.TenantId = tenantId;
                        ten.Edition = KeyStrings.ENTERPRISE_EDITION;
                        try
                        {
                            if (TenantDetailsManager.WriteTenantFile(ten))
                            {
                                DialogResult = DialogResult.OK;
                                if (this.MainF.InvokeRequired)
                                {
                                    this.MainF.Invoke((MethodInvoker)(() => this.MainF.Show()));
                                }
                                else
                                {
                                    this.MainF.Show();
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            // A failed write leaves DialogResult unchanged and only logs the error
                            // and uploads logs; no message is shown to the user.
                            Logger.Error(ex, "Error opening MainForm2");
                            LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                        }

                    }).ConfigureAwait(false);

                    loadingForm.ClosePopup();
                }
                else
                {
                    // Reached when the text is not a GUID, for example when placeholder
                    // underscores remain in the mask.
                    MessageBox.Show("The number entered is not a valid license key.", "Invalid License Key", MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from GetRegistryInfo, UninstallPrograms or the download end up here,
                // and the application is closed.
                Logger.Info($"[ERROR] [BtnRegister_Click_2] Error loading dependencies: {ex.Message}");
                DataDog.LogError($"[ERROR] [BtnRegister_Click_2] [Machine Name: {Environment.MachineName}]  Error loading dependencies: {ex.Message}");
                Application.Exit();
            }
        }

        /// <summary>
        /// Answering No leaves the dialog open. Yes sets DialogResult to Cancel, which closes a
        /// modal dialog and returns Cancel to the caller.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Cancel Installation?", "Cancel Activation", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
        }

        /// <summary>
        /// Picks two lists by engine name: probe names and products to remove. Probes are checked
        /// in order. The first one found installed triggers removal of every product in the removal
        /// list, and the method then returns without checking later probes. For ACUANT, if the
        /// driver probe is absent but "AssureID Sentinel (x64)" is present, all three AssureID and
        /// driver products are removed once. Any other engine name leaves both lists empty, so
        /// nothing runs.
        /// </summary>
        public void UninstallPrograms(string capitalEngineName)
        {
            // Program names to check for uninstallation
            var capitalVermogdenProgramsToUninstallVTest = new string[] { "TrueAuthentication" };
            var capitalAcuantProgramsToUninstallVTest = new string[] { "i-Dentify Document Reader Drivers (x64)", "AssureID Sentinel (x64)", "AssureID Document Library" };
            var capitalAcuantProgramsToUninstall = new string[] { };

            var programsToUninstallVermogden = new string[] { "TrueAuthentication", "Document Engine" };
            var programsToUninstallAcuant = new string[] { "AssureID Document Library", "AssureID Sentinel", "i-Dentify Document Reader Drivers (x64)" };
            var programsToUninstallAcuantVTest = new string[] { };

            if (capitalEngineName == "VERIDOCS")
            {
                capitalAcuantProgramsToUninstall = capitalVermogdenProgramsToUninstallVTest;
            }
            else if (capitalEngineName == "ACUANT")
            {
                capitalAcuantProgramsToUninstall = capitalAcuantProgramsToUninstallVTest;
            }

            if (capitalEngineName == "VERIDOCS")
            {
                programsToUninstallAcuantVTest = programsToUninstallVermogden;
            }
            else if (capitalEngineName == "ACUANT")
            {
                programsToUninstallAcuantVTest = programsToUninstallAcuant;
            }

            // Loop through the programs to uninstall
            foreach (var programName in capitalAcuantProgramsToUninstall)
            {
                // Each probe starts its own PowerShell process and blocks until it exits.
                if (IsProgramInstalled(programName))
                {
                    foreach (var programUninstall in programsToUninstallAcuantVTest)
                    {
                        // Uninstall the program
                        UninstallProgram(programUninstall);
                        // This line is written after every call whatever the outcome, because
                        // UninstallProgram returns nothing to check.
                        Console.WriteLine($"Uninstalled: {programUninstall}");
                        Logger.Info($"[UNINSTALL] [UninstallPrograms] Uninstalled: {programUninstall}");
                    }

                    return; // Exit after the first uninstall process is complete
                }
            }
        }

        /// <summary>
        /// Queries WMI's Win32_Product for a product whose name contains programName, with
        /// wildcards on both sides of -like. The script exits 0 when something matches and 1
        /// otherwise. A short name such as "Document Engine" therefore also matches longer product
        /// names that contain it, and any nonzero exit code, including one from a failing script,
        /// reads as not installed.
        /// </summary>
        private bool IsProgramInstalled(string programName)
        {
            // PowerShell script to check if the program is installed
            string script = $@"
            $installed = Get-WmiObject -Class Win32_Product | Where-Object {{ $_.Name -like '*{EscapePowerShellLiteral(programName)}*' }}
            if ($installed) {{ exit 0 }} else {{ exit 1 }}
            ";

            // Run the PowerShell script
            int exitCode = RunPowerShellCommand(script);

            // Return true if the program is installed
            return exitCode == 0;
        }

        /// <summary>
        /// Uses the same substring match as IsProgramInstalled and calls the WMI Uninstall method
        /// on what it finds. When nothing matches, the script does nothing, and its exit code is
        /// ignored.
        /// </summary>
        private void UninstallProgram(string programName)
        {
            // PowerShell script to uninstall the program
            string script = $@"
                $program = Get-WmiObject -Class Win32_Product | Where-Object {{ $_.Name -like '*{EscapePowerShellLiteral(programName)}*' }}
                if ($program) {{
                    $program.Uninstall()
                }}
            ";

            // Run the PowerShell script
            RunPowerShellCommand(script);
        }

        /// <summary>
        /// The name is placed inside a single-quoted PowerShell string, where a quote is written by
        /// doubling it. For example, O'Neil becomes O''Neil, so the literal does not end early.
        /// </summary>
        private static string EscapePowerShellLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// -EncodedCommand expects Base64 of the script's UTF-16LE bytes, which Encoding.Unicode
        /// produces, so the multi-line script with quotes and braces needs no command-line
        /// escaping. Output and error are redirected and drained asynchronously, so a full pipe
        /// cannot stall the child while WaitForExit blocks this thread. No handlers are attached,
        /// so the text is discarded.
        /// </summary>
        private int RunPowerShellCommand(string script)
        {
            Process process = Process.Start(new ProcessStartInfo
            {
                FileName = "powershell.exe",
                Arguments = "-EncodedCommand " + Convert.ToBase64String(Encoding.Unicode.GetBytes(script ?? string.Empty)),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            });

            using (process)
            {
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the panel, labels, masked key box and buttons. Only Activate, wired
        /// to BtnRegister_Click_2, and Cancel have click handlers; Skip is created hidden with no
        /// handler. ControlBox is off, so the title bar has no close button and Cancel is the usual
        /// way out.
        /// </summary>
        private void InitializeComponent()
        {
            this.FormElement.TitleBar.IconPrimitive.Image = this.Icon.ToBitmap();
            this.ShowInTaskbar = true;
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.btnSkip = new Telerik.WinControls.UI.RadButton();
            this.btnRegister = new Telerik.WinControls.UI.RadButton();
            this.txtTenantId = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSkip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRegister)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTenantId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.radLabel2);
            this.radPanel1.Controls.Add(this.btnCancel);
            this.radPanel1.Controls.Add(this.btnSkip);
            this.radPanel1.Controls.Add(this.btnRegister);
            this.radPanel1.Controls.Add(this.txtTenantId);
            this.radPanel1.Controls.Add(this.radLabel1);
            this.radPanel1.Location = new System.Drawing.Point(12, 21);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(435, 257);
            this.radPanel1.TabIndex = 52;
            // 
            // btnSkip
            // 
            this.btnSkip.Location = new System.Drawing.Point(161, 202);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(115, 36);
            this.btnSkip.TabIndex = 102;
            this.btnSkip.Text = "Skip";
            this.btnSkip.Visible = false;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(298, 202);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(115, 36);
            this.btnRegister.TabIndex = 101;
            this.btnRegister.Text = "Activate";
            this.btnRegister.Click += new System.EventHandler(this.BtnRegister_Click_2);
            // 
            // txtTenantId
            // 
            this.txtTenantId.Location = new System.Drawing.Point(24, 108);
            this.txtTenantId.Mask = "AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA";
            this.txtTenantId.MaskType = Telerik.WinControls.UI.MaskType.Standard;
            this.txtTenantId.Name = "txtTenantId";
            this.txtTenantId.Size = new System.Drawing.Size(389, 20);
            this.txtTenantId.TabIndex = 100;
            this.txtTenantId.TabStop = false;
            this.txtTenantId.Text = "________-____-____-____-____________";
            // 
            // radLabel1
            // 
            this.radLabel1.AutoSize = false;
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radLabel1.Location = new System.Drawing.Point(5, 3);
            this.radLabel1.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.radLabel1.Size = new System.Drawing.Size(426, 68);
            this.radLabel1.TabIndex = 18;
            this.radLabel1.Text = "To continue, you need to enter a valid RalvaZa license key.";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(26, 202);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(115, 36);
            this.btnCancel.TabIndex = 103;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // radLabel2
            // 
            this.radLabel2.AutoSize = false;
            this.radLabel2.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.radLabel2.Location = new System.Drawing.Point(5, 134);
            this.radLabel2.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.radLabel2.Size = new System.Drawing.Size(426, 62);
            this.radLabel2.TabIndex = 104;
            this.radLabel2.Text = "Select Cancel if you do not have your license key available.";
            this.radLabel2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 315);
            this.ControlBox = false;
            this.Controls.Add(this.radPanel1);
            this.Name = "frmRegister";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Activate";
            this.Load += new System.EventHandler(this.FrmRegister_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            this.radPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSkip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRegister)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTenantId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
