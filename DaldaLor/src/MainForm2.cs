/*
 * Main window logic of the scanning client. The constructor can purge saved reports and samples by
 * age. Load then allows a single instance, picks the document engine into Program.ENGINE, creates
 * default folders, hides Settings from non-admins and runs the registration and licence checks
 * that can end the program; Shown fills missing save paths and starts a background health check.
 * When the engine reports a finished document, ProcessDocumentComplete rebuilds the Results tabs,
 * saves a sample, records history and may arm the auto-clear timer. Result and settings panels are
 * built lazily when their tab is chosen and thrown away when the user leaves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AssureTec.AssureID.SDK;
using Telerik.WinControls;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Forms;
using DaldaLor.Panels;
using DaldaLor.Presenters;
using DaldaLor.Utils;
using System.Diagnostics;
using System.Management;
using NLog;
using System.Security.Cryptography;
using DaldaLor.Properties;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.DocEngines.Veridocs;

namespace DaldaLor
{
    /// <seealso cref="Telerik.WinControls.UI.ShapedForm" />
    public partial class MainForm2 : ShapedForm
    {
        /// <summary>
        /// Assigned in the constructor right after InitializeComponent. The page-change handlers
        /// test it for null and do nothing until it is set.
        /// </summary>
        public MainPresenter Presenter;
        /// <summary>
        /// Static, so every MainForm2 shares it. EraseDocTransaction and EraseDocSample replace it
        /// with loggers of other names, and after a purge has run, later messages from every method
        /// here go out under that last name.
        /// </summary>
        private static Logger logger;
        /// <summary>
        /// The autoclear timer
        /// </summary>
        private System.Windows.Forms.Timer autoClearTimer;

        /// <summary>
        /// The autohide timer
        /// </summary>
        private System.Windows.Forms.Timer autoHideTimer;

        /// <summary>
        /// Set by Check_Instances. Keeping the named mutex in a field keeps its handle open while
        /// the form lives, and that open handle is what a second instance detects.
        /// </summary>
        private Mutex mutex;
        /// <summary>
        /// new DateTime(1, 1, 1) equals DateTime.MinValue, the default of DateTime.
        /// SetAssureVersionStrings, MainForm2_Shown and BtnAbout_Click treat it as "no date set".
        /// </summary>
        private readonly DateTime dt2 = new DateTime(1, 1, 1);
        /// <summary>
        /// Created with the form whatever engine is chosen later. SetAssureVersionStrings reads its
        /// LibraryVersion and LicenseInfo to fill the status-strip labels.
        /// </summary>
        private readonly AssureIDSession assureSession = new AssureIDSession();
        /// <summary>
        /// Settings pages on which the profile drop-down is enabled. ControlProfileSelector
        /// compares these with page Name values exactly, so renaming one of these pages in the
        /// designer also needs a change here.
        /// </summary>
        private readonly List<string> profilePages = new List<string> { "pvpDataManagement", "pvpSettingsDisplay", "pvpCustomFields", "pvpSettingsReport" };

        /// <summary>
        /// The document flip form
        /// </summary>
        public FrmFlipDoc DocumentFlipForm;

        /// <summary>
        /// The results general panel
        /// </summary>
        private ResultsGeneral generalResultsPanel;

        /// <summary>
        /// The results images pannel
        /// </summary>
        private ResultsImages2 imagesResultsPanel;

        /// <summary>
        /// The results bio p anel
        /// </summary>
        private ResultsBiographicDynamic bioResultsPanel;

        /// <summary>
        /// The results DMV panel
        /// </summary>
        private ResultsDMV dmvResultsPanel;

        /// <summary>
        /// The results authentication panel
        /// </summary>
        private ResultsAuthentication authResultsPanel;

        /// <summary>
        /// The transaction report panel
        /// </summary>
        private ResultsTransactionReport transReportViewerPanel;

        /// <summary>
        /// The redacted transaction report panel
        /// </summary>
        private ResultsTransactionReportCensored transReportViewerPanelCensored;

        /// <summary>
        /// Built on demand, either by ProcessDocumentComplete when the document has a chip or by
        /// the Chip Data tab handler when that page is empty.
        /// </summary>
        private ResultsChipData ChipDataPanel;

        // Support for deactivating only 1 unit on multi scanner mode $$
        public bool DeactivateUnit = false;
        /// <summary>
        /// The user's Documents folder, read once when the type is initialised. The four paths
        /// below are built from it.
        /// </summary>
        public static string DocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// Root folder for saved output. CreateDefaultFolders creates it and the three subfolders
        /// below.
        /// </summary>
        public static string PalidinDocFolderPath = Path.Combine(DocumentsPath, "Palidin");
        /// <summary>
        /// Path.Combine keeps the backslash inside the second argument, so this gives the Samples
        /// folder under the root above.
        /// </summary>
        public static string SamplesPath = Path.Combine(DocumentsPath, "Palidin\\Samples");
        /// <summary>
        /// Folder for transaction reports. CreateDefaultFolders may also make it the report save
        /// path.
        /// </summary>
        public static string TransRepPath = Path.Combine(DocumentsPath, "Palidin\\Reports");
        /// <summary>
        /// Folder for redacted reports, handled in the same way as TransRepPath.
        /// </summary>
        public static string TransRepPathCensored = Path.Combine(DocumentsPath, "Palidin\\ReportsRedacted");

        /// <summary>
        /// Filled by SetupFlowSelector for Enterprise tenants. ComboBoxFlow_SelectedIndexChanged
        /// searches it for the entry whose FlowName is the selected item.
        /// </summary>
        public static List<FlowListResponseModel> flowList;
        /// <summary>
        /// True once ChangeAAMVABtnVisibility has taken the DMV page out of rpvResults, so it is
        /// removed only once. Putting the page back sets it to false.
        /// </summary>
        private bool removed;
        /// <summary>
        /// Second log sink. Most of the info and error messages below are written both to logger
        /// and here, with the unit id and machine name in the text.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm2"/> class.
        /// </summary>
        public MainForm2()
        {
            // The static logger is assigned again on each construction. The purge calls below may
            // replace it.
            logger = LogManager.GetLogger("MainForm2 logs");

            // Builds every designer control before the presenter is given this form.
            InitializeComponent();
            
            Presenter = new MainPresenter(this);
            this.StartPosition = FormStartPosition.CenterScreen;
            // Set before the purges because their log lines include the unit id.
            LicenseSettings.GlobalUnitId = QUATAVOUtility.GetZENVILIXUnitKey();
            // Launching auto purge for doc transactions
            if (SettingsManager.SETTINGS.TransactionPurgeToggle)
            {
                // A purge failure is only logged, so it never stops the window from opening. Each
                // failed file delete is also caught inside the method, so only errors outside
                // those inner try blocks reach this catch.
                try
                {
                    EraseDocTransaction();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"[ERROR] [MainForm2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error in auto purge Doc Transaction: {ex.Message}");
                    dataDog.LogError($"[ERROR] [MainForm2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error in auto purge Doc Transaction: {ex.Message}");
                }
            }
            // Launching autopurge for documents
            if (SettingsManager.SETTINGS.SamplePurgeToggle)
            {
                // Same pattern for samples. It runs after the report purge and swaps the static
                // logger once more.
                try
                {
                    EraseDocSample();
                }
                catch (Exception ex)
                {
                    logger.Error(ex, $"[ERROR] [MainForm2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error in auto purge Doc Sample: {ex.Message}");
                    dataDog.LogError($"[ERROR] [MainForm2] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Error in auto purge Doc Sample: {ex.Message}");
                }
            }
        }



        protected Guid UnitKey { get; set; }

        /// <summary>
        /// Sets FlowSettingsManager.CurrentFlowId from the chosen flow. Both sides of the
        /// comparison are typed as object, so == compares references; a match needs the very string
        /// instances that SetupFlowSelector put into the combo box. If nothing matches,
        /// FirstOrDefault returns null, the WorkflowId access throws, and the general catch shows
        /// the message.
        /// </summary>
        private void ComboBoxFlow_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                object flowName;
                // SelectedItem is null after Items.Clear or when nothing is chosen, and then the
                // current flow id is left as it is.
                if (comboBoxFlow.SelectedItem != null)
                {
                    flowName = comboBoxFlow.SelectedItem;
                    FlowSettingsManager.CurrentFlowId = flowList.FirstOrDefault(f => (object)f.FlowName == flowName).WorkflowId;
                }
            }
            catch (FormatException ex)
            {
                System.Windows.Forms.MessageBox.Show("Invalid flow ID format: " + ex.Message);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Unexpected error: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes saved transaction reports, plain and redacted, that are older than the
        /// configured age, and stamps each deleted entry with a deletion date. The unit comes from
        /// PurgeDocsTransactionTimeLapse and must be exactly "Days", "Weeks", "Months" or "Years";
        /// any other value deletes nothing. Example: "Weeks" with 2 gives a cut-off 14 days back,
        /// so a report created 15 days ago is deleted and one created 13 days ago stays.
        /// </summary>
        private void EraseDocTransaction()
        {
            // From here on the shared static logger writes under this name, in this method and in
            // every later one.
            logger = LogManager.GetLogger("TransactionRep AutoPurge");
            dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Erase Document transaction status: ON");
            string timeLapse = SettingsManager.SETTINGS.PurgeDocsTransactionTimeLapse;
            int timeNum = SettingsManager.SETTINGS.PurgeDocsTransactionTimeNum;

            PurgeDataAcces purgeAccess = new PurgeDataAcces();
            logger.Info("Obtaining Files");
            dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Obtaining Files");
            // Entries come from the purge store by kind. The two lists are joined so that one loop
            // handles both report types.
            List<SavedDocuments> reportFiles = purgeAccess.GetSavedDocuments("TransactionReport");
            List<SavedDocuments> reportFilesCensored = purgeAccess.GetSavedDocuments("TransactionReportCensored");
            reportFiles.AddRange(reportFilesCensored);

            if (timeLapse == "Days")
            {
                logger.Info("Timelapse in Days");
                dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Days");
                foreach (SavedDocuments currentFile in reportFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // Strict less-than: with 30 days, a file created exactly 30 days ago to the
                    // tick is kept, and a file older than that is deleted.
                    if (currentFile.CreationDate < DateTime.Now.AddDays(-timeNum))
                    {
                        try
                        {
                            // FileInfo.Delete does not throw when the file is already gone, so an
                            // entry whose file was removed by hand is still stamped.
                            savedFile.Delete();
                            // Runs only if Delete succeeded, because both calls are in the same
                            // try. An entry whose delete failed stays unstamped and is tried again
                            // on the next start-up.
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            // The loop goes on with the next file after logging.
                            logger.Info("[EraseDocTransaction] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Weeks")
            {
                logger.Info("Timelapse in Weeks");
                dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Weeks");
                foreach (SavedDocuments currentFile in reportFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // Weeks are turned into days: 3 weeks gives 21 days.
                    int num = timeNum * 7;
                    if (currentFile.CreationDate < DateTime.Now.AddDays(-num))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocTransaction] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Months")
            {
                logger.Info("Timelapse in Months");
                dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Months");
                foreach (SavedDocuments currentFile in reportFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // AddMonths clamps to the end of the month: one month back from the 31st lands
                    // on the last day of the month before.
                    if (currentFile.CreationDate < DateTime.Now.AddMonths(-timeNum))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocTransaction] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Years")
            {
                logger.Info("Timelapse in Years");
                dataDog.LogInfo($"[INFO] [EraseDocTransaction] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Years");
                foreach (SavedDocuments currentFile in reportFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // Whole calendar years back from now. AddYears also clamps the 29th of
                    // February to the 28th in years that have no leap day.
                    if (currentFile.CreationDate < DateTime.Now.AddYears(-timeNum))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocTransaction] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same age-based purge as EraseDocTransaction, but for entries of kind "Sample". It takes
        /// its unit and count from the Sample purge settings, and an unknown unit again deletes
        /// nothing.
        /// </summary>
        private void EraseDocSample()
        {
            // The shared logger is renamed again, so later messages from the whole form use this
            // name.
            logger = LogManager.GetLogger("SampleAutoPurge");
            dataDog.LogInfo($"[INFO] [EraseDocSample] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Erase Document sample status: ON");
            string timeLapse = SettingsManager.SETTINGS.PurgeDocsSampleTimeLapse;
            int timeNum = SettingsManager.SETTINGS.PurgeDocsSampleTimeNum;

            PurgeDataAcces purgeAccess = new PurgeDataAcces();
            logger.Info("Obtaining Sample Files");
            // Only the "Sample" kind is read here; reports are left to EraseDocTransaction.
            List<SavedDocuments> sampleFiles = purgeAccess.GetSavedDocuments("Sample");
            if (timeLapse == "Days")
            {
                logger.Info("Timelapse in days");
                dataDog.LogInfo($"[INFO] [EraseDocSample] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in days");
                foreach (SavedDocuments currentFile in sampleFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // Same strict cut-off as the report purge: only files older than the cut-off
                    // are deleted.
                    if (currentFile.CreationDate < DateTime.Now.AddDays(-timeNum))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocSample] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Weeks")
            {
                logger.Info("Timelapse in Weeks");
                dataDog.LogInfo($"[INFO] [EraseDocSample] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Weeks");
                foreach (SavedDocuments currentFile in sampleFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    // Weeks become days: timeNum 4 gives 28 days.
                    int num = timeNum * 7;
                    if (currentFile.CreationDate < DateTime.Now.AddDays(-num))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            // In the weeks branch the failure is logged as an info line plus a
                            // warning with the exception text. The entry is left unstamped for a
                            // later retry.
                            logger.Info("There was a problem deleting the file");
                            logger.Warn(ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Months")
            {
                logger.Info("Timelapse in Months");
                dataDog.LogInfo($"[INFO] [EraseDocSample] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Months");
                foreach (SavedDocuments currentFile in sampleFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    if (currentFile.CreationDate < DateTime.Now.AddMonths(-timeNum))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocSample] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
            else if (timeLapse == "Years")
            {
                logger.Info("Timelapse in Years");
                dataDog.LogInfo($"[INFO] [EraseDocSample] [UnitId: {LicenseSettings.GlobalUnitId}] [MachineName: {Environment.MachineName}] Timelapse in Years");
                foreach (SavedDocuments currentFile in sampleFiles)
                {
                    LiteDB.ObjectId id = currentFile.Id;
                    FileInfo savedFile = new FileInfo(currentFile.Path);
                    if (currentFile.CreationDate < DateTime.Now.AddYears(-timeNum))
                    {
                        try
                        {
                            savedFile.Delete();
                            purgeAccess.SetDeletionDate(id, DateTime.Now);
                        }
                        catch (Exception ex)
                        {
                            logger.Info("[EraseDocSample] There was a problem deleting the file: " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the unit registration call in MainForm2_Load goes ahead. It returns true
        /// only when the engine is Sentinel and registration is needed. Veridocs, and any other
        /// engine type, returns false, so no registration request is made for them. Program.ENGINE
        /// must already be set by InitializeDocEngine.
        /// </summary>
        private bool CheckEngineOnRegistration(bool needsRegistration)
        {
            // Logs the flag passed in before the engine is looked at.
            logger.Info($"Checking engine: [REGISTRATION] - {needsRegistration}");
            if (Program.ENGINE.EngineType == enumEngines.Sentinel && needsRegistration)
            {
                logger.Info("Engine in use: Sentinel");
                dataDog.LogInfo($"[INFO] [CheckEngineOnRegistration] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Engine in use: Sentinel");
                return true;
            }
            if (Program.ENGINE.EngineType == enumEngines.Veridocs && needsRegistration)
            {
                logger.Info("Engine in use: Veridocs");
                dataDog.LogInfo($"[INFO] [CheckEngineOnRegistration] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Engine in use: Veridocs");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Makes sure the root folder and its Samples, Reports and ReportsRedacted subfolders
        /// exist. A save-to setting still holding "./" is pointed at its folder and saved, but only
        /// at the moment that folder is created. Folders that already exist leave the settings
        /// alone. Any exception is logged and start-up goes on.
        /// </summary>
        private void CreateDefaultFolders()
        {
            try
            {
                //if Documents does not contain the folder PalidinDocuments we want to create it
                if (!Directory.Exists(PalidinDocFolderPath))
                {
                    // Builds the same path as PalidinDocFolderPath from the Documents folder.
                    Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Palidin"));
                    logger.Trace("[CreateDefaultFolders] PalidinDocuments folder created in Documents folder");
                }
                //if the folder PalidinDocuments exists in Documents and does not contain the folder Samples we want to create it
                if (Directory.Exists(PalidinDocFolderPath))
                {
                    if (!Directory.Exists(SamplesPath))
                    {
                        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Palidin\Samples"));
                        logger.Trace("[CreateDefaultFolders] Samples folder created in Documents folder");
                        // "./" is treated as the unset placeholder. Any other value, including an
                        // empty one, is left for MainForm2_Shown to fill in.
                        if (SettingsManager.TOPSETTINGS.SampleSaveToPath == "./")
                        {
                            SettingsManager.TOPSETTINGS.SampleSaveToPath = SamplesPath;
                            // The new path is written into TOPSETTINGS, and UVSettingMgr.Save is
                            // then given SettingsManager.SETTINGS.
                            UVSettingMgr.Save(SettingsManager.SETTINGS);
                            logger.Trace("[CreateDefaultFolders] Samples save path set to Samples folder in Documents folder");
                        }
                    }
                    if (!Directory.Exists(TransRepPath))
                    {
                        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Palidin\Reports"));
                        logger.Trace("[CreateDefaultFolders] TransactionReports folder created in Documents folder");
                        if (SettingsManager.TOPSETTINGS.ReportSaveToPath == "./")
                        {
                            SettingsManager.TOPSETTINGS.ReportSaveToPath = TransRepPath;
                            UVSettingMgr.Save(SettingsManager.SETTINGS);
                            logger.Trace("[CreateDefaultFolders] Transaction Reports save path set to Transaction Reports folder in Documents folder");
                        }
                    }
                    if (!Directory.Exists(TransRepPathCensored))
                    {
                        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Palidin\ReportsRedacted"));
                        logger.Trace("[CreateDefaultFolders] TransactionReports Censored folder created in Documents folder");

                        if (SettingsManager.TOPSETTINGS.ReportSaveToPathCensored == "./")
                        {
                            SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = TransRepPathCensored;
                            UVSettingMgr.Save(SettingsManager.SETTINGS);
                            logger.Trace("[CreateDefaultFolders] Transaction Reports save path set to Transaction Reports Censored folder in Documents folder");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "[CreateDefaultFolders] Error creating Palidin folder in Documents folder: " + ex.Message);

            }
        }

        /// <summary>
        /// Sets Program.ENGINE from the engine name stored for this unit. A stored value of
        /// "ERROR", empty or "ENGINE" is first retried through the engine API. After upper-casing,
        /// VERIDOCS and VS2 map to Veridocs and ACUANT and AT1 map to Sentinel. If the name is
        /// still "ENGINE" or "ERROR", the user sees a message and the application is told to exit.
        /// Any other name falls back to Sentinel and logs an error.
        /// </summary>
        private void InitializeDocEngine()
        {
            // Client for the API lookup below. The empty string is passed to its constructor as
            // is.
            EngineService engineApi = new EngineService("");
            string DocEngine = QUATAVOUtility.GetDocEngine();
            // Sends the three failure forms of the stored value to the API lookup by unit key.
            if (DocEngine == "ERROR" || string.IsNullOrEmpty(DocEngine) || DocEngine == "ENGINE")
            {
                dataDog.LogInfo($"[INFO] [InitializeDocEngine] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Problem in the registry, now attemping to get engine by API.");
                DocEngine = engineApi.CheckEngineByApi(QUATAVOUtility.GetZENVILIXUnitKey());
            }

            logger.Trace("[InitializeDocEngine] - Doc Engine found: " + DocEngine + ".");
            dataDog.LogInfo($"[INFO] [InitializeDocEngine] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Doc Engine found: {DocEngine}.");
            // Upper-casing makes the match case-insensitive: "vs2" and "VS2" both pick Veridocs.
            switch (DocEngine.ToUpper())
            {
                case "VERIDOCS":
                    // Each engine receives this form and the presenter, so Presenter must exist
                    // before this call.
                    Program.ENGINE = new Code.DocEngines.Veridocs.Veridocs(this, Presenter);
                    break;
                case "VS2":
                    Program.ENGINE = new Code.DocEngines.Veridocs.Veridocs(this, Presenter);
                    break;
                case "ACUANT":
                    Program.ENGINE = new Code.DocEngines.Sentinel(this, Presenter);
                    break;
                case "AT1":
                    Program.ENGINE = new Code.DocEngines.Sentinel(this, Presenter);
                    break;
                case "ENGINE":// ENGINE
                    logger.Error($"[InitializeDocEngine] - Error reading Engine from Registry. TenantId: {TenantDetailsManager.TenantDetails.TenantId}. Machine name: {Environment.MachineName}");
                    MessageBox.Show("There was an error while loading the ENGINE, please contact support.", "Error loading ENGINE", MessageBoxButtons.OK);
                    dataDog.LogError($"[ERROR] [InitializeDocEngine] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] There was an error while loading the ENGINE");
                    // Application.Exit returns to the caller. If Program.ENGINE was still null,
                    // MainForm2_Load sees that and returns without running the rest of start-up.
                    System.Windows.Forms.Application.Exit();
                    break;
                case "ERROR":// ERROR
                    logger.Error($"[InitializeDocEngine] - Error reading Engine from Registry. TenantId: {TenantDetailsManager.TenantDetails.TenantId}. Machine name: {Environment.MachineName}");
                    MessageBox.Show("There was an error while loading the ENGINE, please contact support.", "Error loading ENGINE", MessageBoxButtons.OK);
                    dataDog.LogError($"[ERROR] [InitializeDocEngine] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] There was an error while loading the ENGINE");
                    // Same handling as the "ENGINE" case.
                    System.Windows.Forms.Application.Exit();
                    break;
                default:// ANY OTHER
                    // The fallback engine is set before the error is logged, so start-up goes on
                    // with Sentinel.
                    Program.ENGINE = new Code.DocEngines.Sentinel(this, Presenter);
                    logger.Error($"[InitializeDocEngine] - Error reading Engine from Registry. Defaulted to Sentinel. TenantId: {TenantDetailsManager.TenantDetails.TenantId}. Machine name: {Environment.MachineName}");
                    dataDog.LogError($"[ERROR] [InitializeDocEngine] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [TenantId: {TenantDetailsManager.TenantDetails.TenantId}] Error reading Engine from Registry. Defaulted to Sentinel.");
                    break;
            }
        }

        /// <summary>
        /// Resets the current user, then removes the whole Settings tab unless any user may change
        /// settings or the user is an admin. The page is looked up by its Name "pvpSettingsParent".
        /// Nothing in this form adds it back, so it stays hidden until the form is created again.
        /// </summary>
        private void Check_Permissions()
        {
            QUATAVOUtility.SetCurrentUser(new List<string>(), string.Empty);
            if (!SettingsManager.SETTINGS.AllowAnyUserToModify && !UVSettingMgr.IsUserAdmin)
            {
                // Layout is suspended around the removal so rpvTop lays out only once.
                SuspendLayout();
                rpvTop.Pages.Remove(rpvTop.Pages["pvpSettingsParent"]);
                ResumeLayout();
            }
        }

        /// <summary>
        /// Start-up steps before the window shows: one instance, the document engine, the default
        /// folders, the Settings tab rights, the version labels, the unit's registration and
        /// licence checks and the Windows start-up entry. A failed registration, a failed licence
        /// check of an Enterprise unit or an exception from either ends the program.
        /// </summary>
        private void MainForm2_Load(object sender, EventArgs e)
        {
            // Runs first, so a second instance is stopped before any engine is created.
            Check_Instances();
            InitializeDocEngine();
            // Null here only when InitializeDocEngine hit the "ENGINE" or "ERROR" case and no
            // engine was set before.
            if (Program.ENGINE == null)
            {
                return;
            }
            // The engine session is set up before the version labels and the registration calls,
            // which use it.
            Program.ENGINE.SetupEngineSession();
            CreateDefaultFolders();
            Check_Permissions();
            // Fills the status-strip version and licence labels from assureSession.
            SetAssureVersionStrings();
            try
            {
                // RepairUnitEnterpriseRegistration receives the tenant edition, and its result
                // becomes needsRegistration. Because of &&, RegisterZENVILIXUnit is called only
                // when CheckEngineOnRegistration returns true, and the exception below is thrown
                // only when that call returns false.
                if (CheckEngineOnRegistration(Presenter.RepairUnitEnterpriseRegistration(TenantDetailsManager.TenantDetails.Edition))
                    && !Presenter.RegisterZENVILIXUnit())
                {
                    throw new EnterpriseValidationException("Unit Subscription Registration request failed");
                }
                // ValidateEnterpriseRegistration is the left operand, so it runs for every tenant.
                // A false result is fatal only when the tenant is Enterprise.
                if (!Presenter.ValidateEnterpriseRegistration() && TenantDetailsManager.IsEnterprise)
                {
                    throw new EnterpriseValidationException("Unit Subscription Validation failed");
                }
            }
            catch (Exception ex)
            {
                // Catches the two exceptions above and any exception from the presenter calls. The
                // user sees its message and the application exits.
                logger.Error(ex, $"[MainForm2_Load] Unit registration failed: {ex.Message}");
                MessageBox.Show(ex.Message, "License", MessageBoxButtons.OK);
                System.Windows.Forms.Application.Exit();
                return;
            }
            // Only Enterprise tenants get their workflows loaded. For others the flow combo box
            // stays empty.
            if (TenantDetailsManager.IsEnterprise)
            {
                SetupFlowSelector();
            }
            // Applies the launch-at-start-up setting at each start.
            Presenter.SetWindowsStartup(SettingsManager.SETTINGS.LaunchAtWindowsStartup);
            // Created here and used by Restore and OnAutoHideTimerTick. Restore reaches it without
            // a null check, so it must not be called before Load has run this far.
            autoHideTimer = new System.Windows.Forms.Timer();
            autoHideTimer.Tick += OnAutoHideTimerTick;
        }

        /// <summary>
        /// Runs once, when the form is first shown, after MainForm2_Load. It fills settings left
        /// empty, checks the Sentinel library, records licence data, starts a background health
        /// check, warns when the licence has expired and refreshes the reader.
        /// </summary>
        private void MainForm2_Shown(object sender, EventArgs e)
        {
            // Clears the current user.
            QUATAVOUtility.SetCurrentUser(new List<string>(), string.Empty);
            ShowStatusBarMessage(string.Empty);
            // History purge and the calibration warning run before any settings are filled in.
            Presenter.PurgeHistoryData();
            WarnTransactionCounter();
            // Copies the scanner serial number from SETTINGS to TOPSETTINGS when only SETTINGS has
            // one, and saves.
            if (string.IsNullOrEmpty(SettingsManager.TOPSETTINGS.ScannerSerialNo) && !string.IsNullOrEmpty(SettingsManager.SETTINGS.ScannerSerialNo))
            {
                SettingsManager.TOPSETTINGS.ScannerSerialNo = SettingsManager.SETTINGS.ScannerSerialNo;
                UVSettingMgr.Save(SettingsManager.SETTINGS, false);
            }
            // Default save to path for samples
            // If sampleSaveToPath is null use default location and set that to save to.
            if (string.IsNullOrEmpty(SettingsManager.TOPSETTINGS.SampleSaveToPath))
            {
                // Plain string concatenation, so the path separator has to come from the
                // SystemFolders entry.
                var defaultSamplePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[SaveToType.SampleFile];
                // Called with an empty file name to prepare the default folder before it may
                // become the save path.
                FileName.PrepareDirectoryAndFilename(defaultSamplePath, string.Empty);
                var sampleSaveToPath = SettingsManager.SETTINGS.SampleSaveToPath;
                // SETTINGS wins when it holds a non-empty path that is not the default. Otherwise
                // the default is used. Example: an empty SETTINGS value selects the default
                // folder.
                if (sampleSaveToPath != defaultSamplePath && !string.IsNullOrEmpty(sampleSaveToPath))
                {
                    SettingsManager.TOPSETTINGS.SampleSaveToPath = SettingsManager.SETTINGS.SampleSaveToPath;
                }
                else
                {
                    SettingsManager.TOPSETTINGS.SampleSaveToPath = defaultSamplePath;
                }
                // Saved only when TOPSETTINGS was empty on entry.
                UVSettingMgr.Save(SettingsManager.SETTINGS, false);
            }
            // Default save to path for reports
            // If reportSaveToPath is null use default location and set that to save to.
            if (string.IsNullOrEmpty(SettingsManager.TOPSETTINGS.ReportSaveToPath))
            {
                // The same three-way choice as for samples, for transaction reports.
                var defaultReportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[SaveToType.TransactionReport];
                FileName.PrepareDirectoryAndFilename(defaultReportPath, string.Empty);
                var reportSaveToPath = SettingsManager.SETTINGS.ReportSaveToPath;
                if (reportSaveToPath != defaultReportPath && !string.IsNullOrEmpty(reportSaveToPath))
                {
                    SettingsManager.TOPSETTINGS.ReportSaveToPath = SettingsManager.SETTINGS.ReportSaveToPath;
                }
                else
                {
                    SettingsManager.TOPSETTINGS.ReportSaveToPath = defaultReportPath;
                }
                UVSettingMgr.Save(SettingsManager.SETTINGS, false);
            }
            //Censored Reports
            if (string.IsNullOrEmpty(SettingsManager.TOPSETTINGS.ReportSaveToPathCensored))
            {
                // The same choice again for redacted reports, with their own SystemFolders entry.
                var defaultReportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UVGlobals.SystemFolders[SaveToType.TransactionReportCensored];
                FileName.PrepareDirectoryAndFilename(defaultReportPath, string.Empty);
                var reportSaveToPath = SettingsManager.SETTINGS.ReportSaveToPathCensored;
                if (reportSaveToPath != defaultReportPath && !string.IsNullOrEmpty(reportSaveToPath))
                {
                    SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = SettingsManager.SETTINGS.ReportSaveToPathCensored;
                }
                else
                {
                    SettingsManager.TOPSETTINGS.ReportSaveToPathCensored = defaultReportPath;
                }
                UVSettingMgr.Save(SettingsManager.SETTINGS, false);
            }
            // Only the Sentinel engine needs the library file at KeyStrings.LIBRARY_PATH. If it is
            // missing, the user is told and the application is asked to exit.
            if (Program.ENGINE.EngineType == enumEngines.Sentinel &&
                !SettingsManager.ValidateFile(KeyStrings.LIBRARY_PATH))
            {
                MessageBox.Show(@"PALIDIN was unable to find AssureID library. Please verify the installation.");
                logger.Error(@"[Error reading AssureID library] Library not found.");
                dataDog.LogError($"[ERROR] [MainForm2_Shown] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] [Error reading AssureID library] Library not found.");
                System.Windows.Forms.Application.Exit();
            }
            // Both licence values are stored globally. GetTenantId and GetLicenseExpirationDate
            // below read them.
            LicenseSettings.AcuantLicenseKeyExpirationDateGlobal = Program.ENGINE.GetLicenseExpirationDate();
            LicenseSettings.AcuantLicenseKey = Program.ENGINE.GetLicenseKey();
            // The engine's ToString result is passed as the engine name for the tenant lookup.
            GetTenantId(LicenseSettings.AcuantLicenseKey, Program.ENGINE.ToString());
            // Wait up to 7 seconds for version value, then continue after 7 seconds if it is unavailable.
            Task.Run(async () =>
            {
                // Runs on the thread pool, so Shown is not held up. It polls every 200 ms and
                // gives up once 7 seconds have passed, then runs the health check even if the
                // service version is still empty. Example: a version that appears after 1 second
                // is seen on about the sixth poll.
                DateTime startTime = DateTime.UtcNow;
                while (string.IsNullOrEmpty(Program.ENGINE.GetEngineServiceVersion()))
                {
                    // Break out of the loop if 7 seconds have elapsed
                    if ((DateTime.UtcNow - startTime).TotalSeconds >= 7)
                        break;

                    await Task.Delay(200);
                }
                // The version is read again here, so a value that arrived during the last delay is
                // still used.
                UVHealthChecker.DoUnitHealthCheck(Program.ENGINE.GetEngineLibraryVersion(), Program.ENGINE.GetEngineServiceVersion(), LicenseSettings.AcuantLicenseKey, Program.ENGINE.EngineType.ToString(), LicenseSettings.AcuantLicenseKeyExpirationDateGlobal);
            });
            this.GetLicenseExpirationDate();
            // The second test leaves out DateTime.MinValue, which means no date and is shown as
            // "offline" elsewhere. Only a real past date counts as expired.
            if (LicenseSettings.AcuantLicenseKeyExpirationDateGlobal < DateTime.Now && LicenseSettings.AcuantLicenseKeyExpirationDateGlobal != dt2)
            {
                // The label is never added to a control; only its Text goes into the message.
                Label lblLicenseKeyExpireMessage = new Label
                {
                    Text = "EXPIRED",
                    ForeColor = Color.Red,
                    BackColor = Color.Red
                };
                MessageBox.Show(@"Your License has " + lblLicenseKeyExpireMessage.Text + @". Please contact Solteto at: 1 (800) 555-0199 to renew your license.", @"Alert", MessageBoxButtons.OK);
            }
            // A deactivated unit does not refresh the reader status.
            if (!DeactivateUnit)
            {
                Program.ENGINE.RefreshReaderStatus();
            }
        }

        /// <summary>
        /// Fills in the tenant id only when the stored details have none. The tenant is looked up
        /// by licence key and engine name, and when a non-empty Guid comes back the details are
        /// saved and read again into TenantDetailsManager.TenantDetails. An empty Guid changes
        /// nothing. Any exception is logged as a warning and sent to dataDog.
        /// </summary>
        public void GetTenantId(string acuantLicenseKey, string doc_engine)
        {
            try
            {
                var ptd = TenantDetailsManager.GetPALIDINTenantDetails();

                if (ptd.TenantId == null ||
                    ptd.TenantId == Guid.Empty)
                {

                    Guid customerGuid = QUATAVOUtility.GetRalvaZaCustomerByDocEngineKey(acuantLicenseKey, doc_engine);
                    if (customerGuid != Guid.Empty)
                    {
                        ptd.TenantId = customerGuid;
                        TenantDetailsManager.SavePALIDINTenantDetails(ptd, logger);
                        // Reloaded so the static TenantDetails matches what was just saved.
                        TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn("Error retriving Tenant Id " + ex.Message);
                dataDog.LogError($"[ERROR] [GetTenantId] [UnitId: {QUATAVOUtility.GetZENVILIXUnitKey()}] [MachineName: {Environment.MachineName}] Error retriving Tenant Id: {ex.Message}.");
            }
        }

        /// <summary>
        /// Reads the locally stored expiry record, overwrites its expiry date, release version,
        /// unit id and auto-update flag, and upserts it. It depends on
        /// LicenseSettings.AcuantLicenseKeyExpirationDateGlobal having been set first in
        /// MainForm2_Shown.
        /// </summary>
        private void GetLicenseExpirationDate()
        {
            LocalDataAccess ldaLocal = new LocalDataAccess();
            ExpirationDate localExpDate = ldaLocal.GetLicenseExpiration();
            localExpDate.ExpirationDateValue = LicenseSettings.AcuantLicenseKeyExpirationDateGlobal;
            localExpDate.PalidinVersion = Program.RELEASE_VERSION;
            localExpDate.UnitId = QUATAVOUtility.GetZENVILIXUnitKey();
            localExpDate.AutoUpdatesEnabled = SettingsManager.SETTINGS.EnableAutoUpdate;
            ldaLocal.UpsertExpirationDate(localExpDate);
        }

        /// <summary>
        /// Single-instance check with a mutex whose name starts with "Global\", so it is seen
        /// across all sessions on the machine. createdNew is false when another process already
        /// created the mutex. Any exception is also treated as another instance. In both cases the
        /// user is told and Application.Exit is called; the method then returns, and Load goes on
        /// until the exit takes effect.
        /// </summary>
        private void Check_Instances()
        {
            try
            {
                bool createdNew;
                // initiallyOwned is false. The test relies on the mutex existing, not on owning
                // it.
                mutex = new Mutex(false, "Global\\PALIDIN-DESKTOP-APP-MUTEX", out createdNew);
                if (!createdNew)
                {
                    MessageBox.Show(@"There is another Instance of PALIDIN running on this machine");
                    System.Windows.Forms.Application.Exit();
                }

                // Keeps the mutex reachable up to this point. The field holds it for as long as
                // the form lives.
                GC.KeepAlive(mutex);
            }
            catch (Exception)
            {
                MessageBox.Show(@"There is another Instance of PALIDIN running on this machine");
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Fills the version and licence labels. If assureSession reports a library (major version
        /// not 0), its maintenance expiry date is used; otherwise the global licence expiry is
        /// used. For the chosen date, DateTime.MinValue shows "DOC AUTH ENGINE OFFLINE", a past
        /// date shows "LICENSE EXPIRED!", and anything else shows the date as month abbreviation,
        /// two-digit day and four-digit year next to the machine name. The red states also show the
        /// machine name in lblUnitId.
        /// </summary>
        private void SetAssureVersionStrings()
        {
            lblExpDate.ForeColor = Color.Black;
            if (assureSession.LibraryVersion.Major != 0)
            {
                lblAssureVersion.Text = $@" v.{GetSentinelFileVersion()}            Library v.{assureSession.LibraryVersion} ";
                // Being equal to dt2 already means being earlier than now, so this branch runs
                // exactly when the date is DateTime.MinValue.
                if (assureSession.LicenseInfo.MaintenanceExpirationDate < DateTime.Now &&
                    assureSession.LicenseInfo.MaintenanceExpirationDate == dt2)
                {
                    // DOC AUTH ENGINE OFFLINE!
                    lblExpDate.Text = "  " + "DOC AUTH ENGINE OFFLINE";
                    lblExpDate.ForeColor = Color.Red;
                    lblUnitId.Text = "      Device: " + Environment.MachineName;
                    // In the connected branch lblUnitId is moved. In the not-connected branch
                    // below, lblVersion is moved instead.
                    lblUnitId.Location = new Point(585, 8);
                }
                else if (assureSession.LicenseInfo.MaintenanceExpirationDate < DateTime.Now)
                {
                    lblExpDate.Text = "  " + "LICENSE EXPIRED!";
                    lblExpDate.ForeColor = Color.Red;
                    lblUnitId.Text = "      Device: " + Environment.MachineName;
                    lblUnitId.Location = new Point(585, 8);
                }
                else
                {
                    lblExpDate.Text = $@"  Lic. Expiration: {assureSession.LicenseInfo.MaintenanceExpirationDate:MMM dd, yyyy}          Device: {Environment.MachineName}";
                    lblUnitId.Text = "";
                    lblExpDate.ForeColor = Color.Black;
                }
            }
            else
            {
                // "not connected" is written whenever the library major version is 0.
                lblAssureVersion.Text = "AssureID v." + GetSentinelFileVersion() + @"    Library version: not connected";

                if (LicenseSettings.AcuantLicenseKeyExpirationDateGlobal < DateTime.Now &&
                    LicenseSettings.AcuantLicenseKeyExpirationDateGlobal == dt2)
                {
                    // DOC AUTH ENGINE OFFLINE!
                    lblExpDate.Text = "  " + "DOC AUTH ENGINE OFFLINE";
                    lblExpDate.ForeColor = Color.Red;
                    lblUnitId.Text = "      Device: " + Environment.MachineName;
                    lblVersion.Location = new Point(450, 8);
                }
                else if (LicenseSettings.AcuantLicenseKeyExpirationDateGlobal < DateTime.Now)
                {
                    lblExpDate.Text = "  " + "LICENSE EXPIRED!";
                    lblExpDate.ForeColor = Color.Red;
                    lblUnitId.Text = "      Device: " + Environment.MachineName;
                    lblVersion.Location = new Point(450, 8);
                }
                else
                {
                    lblExpDate.Text = $@"  Lic. Expiration: {LicenseSettings.AcuantLicenseKeyExpirationDateGlobal:MMM dd, yyyy}          Device: {Environment.MachineName}";
                    lblUnitId.Text = "";
                    lblExpDate.ForeColor = Color.Black;
                }
            }
            // The library version string is stored in both branches, even when it is 0.
            TenantDetailsManager.LibraryVersion = assureSession.LibraryVersion.ToString();
        }

        /// <summary>
        /// Gets the sentinel file version.
        /// </summary>
        /// <returns>
        /// System.String.
        /// </returns>
        private string GetSentinelFileVersion()
        {
            // Returns the assembly version of the service executable under %ProgramW6432%. Any
            // failure, such as a missing file or a file that is not an assembly, falls back to the
            // legacy lookup.
            try
            {
                return AssemblyName.GetAssemblyName(GetSentinelFileLocationSetting()).Version.ToString();
            }
            catch (Exception)
            {
                return GetSentinelFileVersionLegacy();
            }
        }

        /// <summary>
        /// Gets the sentinel file version.
        /// </summary>
        /// <returns>
        /// System.String.
        /// </returns>
        private string GetSentinelFileVersionLegacy()
        {
            try
            {
                // On failure the returned text is shown in the label in place of a version.
                return AssemblyName.GetAssemblyName(GetSentinelFileLocationLegacy()).Version.ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Cannot read Sentinel location");
                return "Cannot read Sentinel location";
            }
        }

        /// <summary>
        /// Looks for the "Sentinel_Location" application setting and returns its DefaultValue, not
        /// the value currently stored. If no such setting exists, it returns the path under the
        /// 32-bit Program Files folder and logs a warning.
        /// </summary>
        private string GetSentinelFileLocationLegacy()
        {
            foreach (System.Configuration.SettingsProperty setting in Properties.Settings.Default.Properties)
            {
                if (setting.Name == "Sentinel_Location")
                {
                    return setting.DefaultValue.ToString();
                }
            }
            var defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) +
                              @"\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";
            logger.Warn($"Customer with Tenant ID: {TenantDetailsManager.TenantId } has a previous version of Sentinel 6.0.6");
            return defaultPath;
        }

        /// <summary>
        /// Environment.ExpandEnvironmentVariables leaves an unknown variable as it is, so without
        /// %ProgramW6432% the path is invalid. GetAssemblyName then throws, which leads to the
        /// legacy lookup.
        /// </summary>
        private string GetSentinelFileLocationSetting()
        {
            return
                Environment.ExpandEnvironmentVariables("%ProgramW6432%") +
                @"\Acuant\AssureID\bin\AssureTec.AssureID.Platform.Service.exe";
        }

        /// <summary>
        /// Empties every Results page and puts back only a fresh general panel, then disables the
        /// Results tab and clears the status bar. It runs when leaving Results, when the auto-clear
        /// timer fires, and at the start of ProcessDocumentComplete.
        /// </summary>
        private void ResetAllResults()
        {
            if (transReportViewerPanel != null)
            {
                // ClearMemory is called before Dispose, and the field is nulled so later code
                // rebuilds the panel.
                transReportViewerPanel.ClearMemory();
                transReportViewerPanel.Dispose();
                transReportViewerPanel = null;
            }
            // Remove all the children
            // Main Results
            DisposeAll(pvpResultsMain);
            // Images
            DisposeAll(pvpResultsImages);
            // Biographic
            DisposeAll(pvpResultsBiographic);
            // DMV
            DisposeAll(pvpResultsDMV);
            // Authentication
            DisposeAll(pvpResultsAuthentication);
            // Transaction report
            DisposeAll(pvpResultsReport);
            //Censored Report
            DisposeAll(pvpResultsReportCensored);

            DisposeAll(pvpResultsChip);

            // Now re-add the first three levels
            generalResultsPanel = new ResultsGeneral(this);
            // This fresh instance is not placed on a page. The Biographic tab handler sees the
            // page empty and creates its own.
            bioResultsPanel = new ResultsBiographicDynamic();
            pvpResultsMain.Controls.Add(generalResultsPanel);
            generalResultsPanel.Dock = DockStyle.Fill;
            // The Results tab stays disabled until ProcessDocumentComplete turns it on for a
            // document.
            pvpResultsParent.Enabled = false;
            ShowStatusBarMessage(string.Empty);
            // The new panel needs the theme applied because it was added after the form's tree was
            // themed.
            ThemeResolutionService.ApplyThemeToControlTree(generalResultsPanel, Program.ThemeName);
        }

        /// <summary>
        /// Whole days from today to the given date, counting dates only and ignoring times. A date
        /// three days ahead gives 3 at any hour, today gives 0, and past dates give negative
        /// numbers. A null argument throws ArgumentException.
        /// </summary>
        public int DaysUntilSuspendedDate(DateTime? suspendedDateTask)
        {
            var todayDate = DateTime.Now.Date;
            if (!suspendedDateTask.HasValue)
                throw new ArgumentException("Suspended date cannot be null");
            var suspendedTaskDate = suspendedDateTask.Value.Date;
            var days = suspendedTaskDate.Date - todayDate;
            return days.Days;
        }

        /// <summary>
        /// Shows the status bar message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void ShowStatusBarMessage(string msg)
        {
            // Invoke runs the update on the UI thread and blocks the caller until it is done, so
            // engine threads can call this safely. It needs the form's window handle to exist.
            Invoke(new MethodInvoker(() => { lblExceptionMessage.Text = msg; }));
        }

        /// <summary>
        /// Shows the main form message.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        public void ShowMainFormMessage(string msg)
        {
            // Same marshalling, for the large message on the Home tab.
            Invoke(new MethodInvoker(() => { lblEventMessages.Text = msg; }));
        }

        public void ShowScannerStatusMessage(string msg)
        {
            // Same marshalling, for the scanner status label, which the designer starts hidden.
            Invoke(new MethodInvoker(() => { lblScannerStatus.Text = msg; }));
        }

        public void SetEngineVersionLabels()
        {
            // The engine builds the whole label text, which replaces what SetAssureVersionStrings
            // wrote.
            Invoke(new MethodInvoker(() => { lblAssureVersion.Text = Program.ENGINE.GetEngineVersionLabels(); }));
        }

        /// <summary>
        /// A reset date earlier than the fixed cut-off in the code counts as unset and becomes now.
        /// When the threshold is above 0 and the scan count is over it, the user is asked whether
        /// to reset. Example: threshold 5000 and count 5001 ask; Yes sets the count to 0 and the
        /// date to now. A threshold of 0 turns the warning off.
        /// </summary>
        private void WarnTransactionCounter()
        {
            if (SettingsManager.TOPSETTINGS.TransactionResetDate < new DateTime(2016, 1, 1))
            {
                SettingsManager.TOPSETTINGS.TransactionResetDate = DateTime.Now;
                UVSettingMgr.Save(SettingsManager.TOPSETTINGS, false);
            }
            if (SettingsManager.TOPSETTINGS.ScannerUsageThreshold > 0 &&
                SettingsManager.TOPSETTINGS.TransactionCount > SettingsManager.TOPSETTINGS.ScannerUsageThreshold)
            {
                if (MessageBox.Show(
                    $"This unit has completed {SettingsManager.TOPSETTINGS.TransactionCount} scans since {SettingsManager.TOPSETTINGS.TransactionResetDate.GetValueOrDefault().ToShortDateString()}, and should now be re-calibrated. Do you want to reset the counter now?",
                    "Scanner Transaction Counter", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SettingsManager.TOPSETTINGS.TransactionCount = 0;
                    SettingsManager.TOPSETTINGS.TransactionResetDate = DateTime.Now;
                    UVSettingMgr.Save(SettingsManager.TOPSETTINGS, false);
                }
            }
        }

        /// <summary>
        /// Handles the custom field form close.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs" /> instance containing the event data.</param>
        public void HandleCustomFieldFormClose(object sender, FormClosedEventArgs e)
        {
            // Was everything completed
            if (Program.ValidCustomFields)
            {
                // Completes the document only when all custom fields are valid. When a required
                // field was skipped, the user is warned and no results are shown; in any other
                // case nothing happens.
                ProcessDocumentComplete();
            }
            else if (Program.SkippedReqdCustomFields)
            {
                ShowMainFormMessage("Insert a document to begin scanning.");
                MessageBox.Show("Required custom field was skipped.", "Warning", MessageBoxButtons.OK);
                ShowStatusBarMessage("Warning : Required custom field was skipped. Cannot display document results.");
            }
        }

        /// <summary>
        /// Handles the result ready.
        /// </summary>
        public void HandleResultReady()
        {
            // Called from the engine side. Invoke moves the whole result processing onto the UI
            // thread and waits for it.
            Invoke(new MethodInvoker(() => { ProcessDocumentComplete(); }));
        }

        /// <summary>
        /// Processes the completed socket.
        /// </summary>
        public void ProcessDocumentComplete()
        {

            // Rebuilds the Results area for the document the engine just finished. If the flip was
            // cancelled, only the flag and the message are reset. Otherwise it enables Results,
            // shows or hides the Chip and the two report tabs, fills the general panel, saves a
            // sample, records history, switches to Results and may arm the auto-clear timer.
            comboBoxFlow.Visible = false;

            // Populate the tree
            ResetAllResults();
            // Forces a collection and waits for finalizers, so the controls disposed just above
            // are finalized before new panels are built.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            // Set when the user cancelled the flip. The flag is cleared at the end in both cases.
            if (!DaldaLor.Utils.EngineSettingsManager.DocumentCancelledFlip)
            {
                // Enable results
                pvpResultsParent.Enabled = true;

                // Show the chip info tab if we got any
                if (Program.ENGINE.DocumentHasChip())
                {
                    // ResetAllResults has just emptied this page, so a new chip panel is created
                    // here each time.
                    if (pvpResultsChip.Controls.Count == 0)
                    {
                        ChipDataPanel = new ResultsChipData();
                        pvpResultsChip.Controls.Add(ChipDataPanel);
                        ChipDataPanel.Dock = DockStyle.Fill;
                    }
                    pvpResultsChip.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                }
                else
                {
                    pvpResultsChip.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                // The report tabs follow the collection settings at the time of each document, not
                // at start-up.
                if (SettingsManager.SETTINGS.EnableReportCollection)
                {
                    pvpResultsReport.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                }
                else
                {
                    pvpResultsReport.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                if (SettingsManager.SETTINGS.EnableReportCollectionCensored)
                {
                    pvpResultsReportCensored.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                }
                else
                {
                    pvpResultsReportCensored.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                // Reset instructions
                ShowStatusBarMessage(string.Empty);
                ShowMainFormMessage("Insert a document to begin scanning.");

                // Collects notes that are appended to the status bar after the sample message.
                var errMsg = new StringBuilder();

                // Update the results panels
                generalResultsPanel.Dispose();
                generalResultsPanel = new ResultsGeneral(this);
                pvpResultsMain.Controls.Add(generalResultsPanel);
                generalResultsPanel.Dock = DockStyle.Fill;
                generalResultsPanel.SetResults();
                generalResultsPanel.Dispose();

                generalResultsPanel = new ResultsGeneral(this);
                pvpResultsMain.Controls.Add(generalResultsPanel);
                generalResultsPanel.Dock = DockStyle.Fill;
                generalResultsPanel.SetResults();

                // Sample saving runs on the UI thread and finishes before the errMsg check
                // further down reads it.
                if (Program.ENGINE.GetIsSampleAvailable())
                {
                    // Runs synchronously, so its status text is in the bar before errMsg is
                    // appended. A missing transaction date becomes DateTime's default value.
                    DoWorkSample(Program.ENGINE.GetFieldValueDate(Program.ENGINE.UVFields.TransactionDate).GetValueOrDefault(), Program.ENGINE.GetOverriddenResult().OverrideResult, SettingsManager.SETTINGS.SampleAutoCollect, SettingsManager.SETTINGS.SampleFilters);
                }
                else
                {
                    if (SettingsManager.SETTINGS.SampleAutoCollect)
                    {
                        // The note is added only when automatic sample collection is on.
                        errMsg.Append("Sample unavailable with this source. ");
                    }
                }

                ThemeResolutionService.ApplyThemeToControlTree(rpvResults, Program.ThemeName);
                // History is saved before the view switches to Results.
                Presenter.DoTransactionHistorySave();
                // Leaving from another page to Results does not reset anything, because
                // RpvTop_SelectedPageChanged skips the reset for pvpResultsParent.
                rpvTop.SelectedPage = pvpResultsParent;
                rpvResults.SelectedPage = pvpResultsMain;
                if (errMsg.Length > 0)
                {
                    lblExceptionMessage.Text += errMsg.ToString();
                }
                if (SettingsManager.SETTINGS.EnableAutoClearTransactionResult)
                {
                    if (autoClearTimer == null)
                    {
                        autoClearTimer = new System.Windows.Forms.Timer();
                    }
                    // A running timer is disposed and replaced, so a document that arrives before
                    // it fires gets a full new interval.
                    if (autoClearTimer.Enabled)
                    {
                        autoClearTimer.Dispose();
                        autoClearTimer = new System.Windows.Forms.Timer();
                    }
                    // Seconds from settings, 120 when unset: a setting of 30 gives 30000 ms.
                    autoClearTimer.Interval = (SettingsManager.SETTINGS.AutoClearTransactionResult.GetValueOrDefault(120)) * 1000;
                    autoClearTimer.Tick += OnAutoCloseTimerTick;
                    autoClearTimer.Start();
                }
            }
            // Cleared whether or not results were shown, so the next document starts clean.
            DaldaLor.Utils.EngineSettingsManager.DocumentCancelledFlip = false;
            ShowMainFormMessage("Insert a document to begin scanning.");
        }

        public void DocumentFlipForm_ContinueDocumentFlip(object sender, EventArgs e)
        {
            // Called by the flip dialog when the user continues. The engine goes on scanning the
            // other side.
            logger.Debug("DocumentFlipForm_ContinueDocumentFlip");
            Program.ENGINE.ContinueAfterFlip();
        }

        public void DocumentFlipForm_CancelDocumentFlip(object sender, EventArgs e)
        {
            logger.Debug("DocumentFlipForm_CancelDocumentFlip");
            // The engine handles the cancel. DocumentCancelledFlip then makes
            // ProcessDocumentComplete skip the results.
            Program.ENGINE.CancelDocumentFlip();
        }

        public void ShowMainTab()
        {
            // Any exception while switching to Home is swallowed, so callers never see a failure
            // from here.
            try
            {
                rpvTop.SelectedPage = pvpHomeParent;
                // The flow selector is shown even if the page change handler hid it.
                comboBoxFlow.Visible = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Removes and disposes the child controls of a container.
        /// </summary>
        /// <param name="C">The container.</param>
        private void DisposeAll(Control C)
        {
            // Each child is removed from the container and then disposed. Clear at the end empties
            // whatever the loop left.
            foreach (Control ctl in C.Controls)
            {
                C.Controls.Remove(ctl);
                ctl.Dispose();
            }
            C.Controls.Clear();
        }

        /// <summary>
        /// Builds a result panel the first time its tab is opened and refreshes most of them on
        /// every visit. The auto-clear timer is stopped on any result-tab change, so the results
        /// stay until the next document or until the user leaves Results. The target page is taken
        /// from the focused strip item, not from e.Page; without one, the current page is used.
        /// </summary>
        private void RpvResults_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            if (Presenter == null)
            {
                return;
            }
            if (autoClearTimer != null)
            {
                autoClearTimer.Stop();
            }
            RadPageViewPage currentPage = rpvResults.SelectedPage;
            RadPageViewPage newPage = null;
            if (sender is RadPageView && (sender as RadPageView).FocusedElement is RadPageViewStripItem)
            {
                newPage = ((sender as RadPageView).FocusedElement as RadPageViewStripItem).Page;
            }
            else
            {
                newPage = currentPage;
            }

            // Matches on the designer Name of each page. An unknown page falls through without
            // building anything.
            switch (newPage.Name)
            {
                case "pvpResultsMain":
                    // The Document Results panel is only built, not refilled, since
                    // ProcessDocumentComplete fills it.
                    if (newPage.Controls.Count == 0)
                    {
                        generalResultsPanel = new ResultsGeneral(this);
                        pvpResultsMain.Controls.Add(generalResultsPanel);
                        generalResultsPanel.Dock = DockStyle.Fill;
                    }
                    break;

                case "pvpResultsImages":
                    if (newPage.Controls.Count == 0)
                    {
                        imagesResultsPanel = new ResultsImages2();
                        pvpResultsImages.Controls.Add(imagesResultsPanel);
                        imagesResultsPanel.Dock = DockStyle.Fill;
                    }
                    break;

                case "pvpResultsBiographic":
                    if (newPage.Controls.Count == 0)
                    {
                        bioResultsPanel = new ResultsBiographicDynamic();
                        pvpResultsBiographic.Controls.Add(bioResultsPanel);
                        bioResultsPanel.Dock = DockStyle.Fill;
                    }
                    //Now biographic and MRZ information require recalculate every time panel tab is clicked because this information depends on MRZincluded,Front and Rear biographics setting.
                    bioResultsPanel.SetResults();
                    break;

                case "pvpResultsDMV":
                    if (newPage.Controls.Count == 0)
                    {
                        dmvResultsPanel = new ResultsDMV
                        {
                            Dock = DockStyle.Fill
                        };
                        pvpResultsDMV.Controls.Add(dmvResultsPanel);
                    }
                    // Pass the authentication flag so that Pass and Non comparable compare results can be counted as Passed
                    dmvResultsPanel.SetResults(SettingsManager.SETTINGS.ShowPassAuthInDetails);
                    break;

                case "pvpResultsAuthentication":
                    if (newPage.Controls.Count == 0)
                    {
                        authResultsPanel = new ResultsAuthentication
                        {
                            Dock = DockStyle.Fill
                        };
                        pvpResultsAuthentication.Controls.Add(authResultsPanel);
                    }
                    // Pass the authentication flag so that Pass and Non comparable compare results can be counted as Passed
                    authResultsPanel.SetResults(SettingsManager.SETTINGS.ShowPassAuthInDetails);
                    break;

                case "pvpResultsChip":
                    if (pvpResultsChip.Controls.Count == 0)
                    {
                        ChipDataPanel = new ResultsChipData();
                        pvpResultsChip.Controls.Add(ChipDataPanel);
                        ChipDataPanel.Dock = DockStyle.Fill;
                    }
                    // Refilled on every visit even when ProcessDocumentComplete already built the
                    // panel.
                    ChipDataPanel.SetResults();
                    break;

                case "pvpResultsReport":
                    if (pvpResultsReport.Controls.Count == 0)
                    {
                        transReportViewerPanel = new ResultsTransactionReport();
                        pvpResultsReport.Controls.Add(transReportViewerPanel);
                        transReportViewerPanel.Dock = DockStyle.Fill;
                    }
                    // The report is filled when the tab is opened, not when the document
                    // completes.
                    transReportViewerPanel.SetResults();
                    break;

                case "pvpResultsReportCensored":
                    if (pvpResultsReportCensored.Controls.Count == 0)
                    {
                        transReportViewerPanelCensored = new ResultsTransactionReportCensored();
                        pvpResultsReportCensored.Controls.Add(transReportViewerPanelCensored);
                        transReportViewerPanelCensored.Dock = DockStyle.Fill;
                    }
                    transReportViewerPanelCensored.SetResults();
                    // All six redaction values empty or zero mean nothing was found to redact, and
                    // the user is told.
                    if (string.IsNullOrEmpty(RedactionHelper.Coordinates.issuingStateCode) &&
                        string.IsNullOrEmpty(RedactionHelper.Coordinates.IdType) &&
                        RedactionHelper.Coordinates.portraitStartx1 == 0 &&
                        RedactionHelper.Coordinates.portraitEndx2 == 0 &&
                        RedactionHelper.Coordinates.portraitStarty1 == 0 &&
                        RedactionHelper.Coordinates.portraitEndy2 == 0)
                    {
                        MessageBox.Show("Unable to redact document. Support has been notified.", "Notice", MessageBoxButtons.OK);
                    }
                    break;
            }
            ThemeResolutionService.ApplyThemeToControlTree(rpvResults, Program.ThemeName);
        }

        /// <summary>
        /// Replaces the transaction report panel with a new one and fills it again. The redacted
        /// panel is taken out and put back as the same instance, without being refilled.
        /// </summary>
        public void RePrintPDF()
        {
            pvpResultsReport.Controls.Remove(transReportViewerPanel);
            pvpResultsReportCensored.Controls.Remove(transReportViewerPanelCensored);
            transReportViewerPanel = new ResultsTransactionReport();
            pvpResultsReport.Controls.Add(transReportViewerPanel);
            pvpResultsReportCensored.Controls.Add(transReportViewerPanelCensored);
            transReportViewerPanel.Dock = DockStyle.Fill;
            transReportViewerPanel.SetResults();
        }

        private void RpvTop_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            // The flow selector is hidden on every top-level change and shown again only for Home
            // on a unit that is not deactivated.
            comboBoxFlow.Visible = false;
            QUATAVOUtility.SetCurrentUser(new List<string>(), string.Empty);
            if (e.Page.Name == "pvpSettingsParent")
            {
                // Reloads the profile list before the Settings tab opens.
                SetupProfileSelector();
            }
            if (e.Page.Name == "pvpHomeParent" && !DeactivateUnit)
            {
                comboBoxFlow.Visible = true;
            }
        }

        /// <summary>
        /// The page view rpv top selected index changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RpvTop_SelectedPageChanged(object sender, EventArgs e)
        {
            // Going to any page other than Results clears the shown results and the engine's
            // completed document, so they cannot be reopened later.
            if (rpvTop.SelectedPage.Name != "pvpResultsParent" && Presenter != null)
            {
                ResetAllResults();
                Program.ENGINE.ClearCompletedDocument();
            }
            if (rpvTop.SelectedPage.Name == "pvpSettingsParent")
            {
                // Uses the settings page that is currently selected inside the Settings tab to
                // decide whether the profile drop-down is enabled.
                var thePage = rpvSettings.SelectedPage;
                SetupProfileSelector();
                ControlProfileSelector(thePage.Name);
            }
        }

        /// <summary>
        /// Handles the SelectedPageChanging event of the rpvSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RadPageViewCancelEventArgs" /> instance containing the event data.</param>
        private void RpvSettings_SelectedPageChanging(object sender, RadPageViewCancelEventArgs e)
        {
            // Colours the settings tabs and rebuilds the panel of the page being opened. Every
            // strip item is first set to the control colour, with grey text unless the page Tag is
            // "Available". The new tab is then coloured purple for General, Sample and Transaction
            // Report, and grey with white text for all others.
            if (Presenter == null)
            {
                return;
            }
            QUATAVOUtility.SetCurrentUser(new List<string>(), string.Empty);
            // Get the current page
            RadPageViewPage currentPage = rpvSettings.SelectedPage;
            RadPageViewPage newPage = null;
            // As in the results handler, the target comes from the focused strip item, while
            // e.Page is used for the colouring below.
            if (sender is RadPageView && (sender as RadPageView).FocusedElement is RadPageViewStripItem)
            {
                newPage = ((sender as RadPageView).FocusedElement as RadPageViewStripItem).Page;
            }
            else
            {
                newPage = currentPage;
            }
            // Make all the buttons gray
            foreach (RadPageViewPage page in (sender as RadPageView).Pages)
            {
                if (page.Item is RadPageViewStripItem)
                {
                    var b = page.Item as RadPageViewStripItem;
                    // Turning theming off keeps the theme from overriding the colours set here.
                    b.ShouldApplyTheme = false;
                    b.BackColor = SystemColors.Control;
                    if ((string)page.Tag != "Available")
                    {
                        b.ForeColor = Color.Gray;
                    }
                    else
                    {
                        b.ForeColor = SystemColors.ControlText;
                        b.BackColor = SystemColors.Control;
                    }
                }
            }

            // Make the new page button purple
            if (e.Page.Name == "pvpSettingsGeneral" || e.Page.Name == "pvpSettingsSampling" ||
                e.Page.Name == "pvpSettingsReport")
            {
                var b = e.Page.Item as RadPageViewStripItem;
                if (b != null)
                {
                    b.BackColor = Color.FromArgb(116, 52, 147);
                    b.ShouldApplyTheme = true;
                    b.ForeColor = Color.White;
                }
            }
            else
            {
                var b = e.Page.Item as RadPageViewStripItem;
                if (b != null)
                {
                    b.ShouldApplyTheme = true;
                    b.BackColor = Color.Gray;
                    b.ForeColor = Color.White;
                }
            }

            // After leaving Scan Profiles, the drop-down is reloaded so it lists the profiles as
            // they are now.
            if (currentPage.Name == "pvpScanProfiles")
            {
                SetupProfileSelector();
            }
            ControlProfileSelector(newPage.Name);
            // The new page's panel is disposed and built again on every visit, so it always reads
            // the current profile's settings.
            RePopulateSettingsPanels(newPage);
        }

        /// <summary>
        /// Worker that saves a transaction report. Its argument must be a Tuple of scan date,
        /// result, auto-collect flag and filters, in that order, or the cast throws.
        /// ShouldTakeReport decides; otherwise the result is empty. The save runs on a task that is
        /// waited for, and the result is set through Invoke on the UI thread.
        /// </summary>
        private void BackgroundWorkerReport_DoWork(object sender, DoWorkEventArgs e)
        {
            // get all the parameters.  They are wrapped up in a tuple
            var tuple = (Tuple<DateTime, PalidinAuthResult, bool, EnumSettingsFilters>)e.Argument;

            // Determine if we are supposed to save, if so
            // continue, else simply return
            if (Program.ENGINE.DocumentSettingsBehaviors.ShouldTakeReport(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4))
            {
                // The report is saved on a task that is waited for, so e.Result is set before
                // DoWork returns.
                Task.Run(() =>
                {
                    // Both arguments are passed as empty strings.
                    string xactReport = Presenter.SaveXactReport("", "");

                    // Best way to marshall data back (?)
                    Invoke(new MethodInvoker(() =>
                    {
                        // e.Result is written on the UI thread inside Invoke, before Wait returns.
                        e.Result = xactReport;
                    }));
                }).Wait();
            }
            else
            {
                e.Result = string.Empty;
            }
        }

        /// <summary>
        /// Synchronous version of the report save. Whatever it returns, even an empty string, is
        /// appended to the status bar with a space on each side: "Saved" becomes " Saved ".
        /// </summary>
        public void DoWorkReport(DateTime scanDate, PalidinAuthResult result, bool reportAutoCollect, EnumSettingsFilters reportFilters)
        {
            logger.Info("[DoWorkReport] Now saving transaction report");

            // Determine if we are supposed to save, if so
            // continue, else simply return
            string xactReport = "";
            if (Program.ENGINE.DocumentSettingsBehaviors.ShouldTakeReport(scanDate, result, reportAutoCollect, reportFilters))
            {
                xactReport = Presenter.SaveXactReport("", "");
            }
            else
            {
                xactReport = string.Empty;
            }
            string newSegment = string.Empty;

            newSegment = " " + xactReport.ToString() + " ";

            lblExceptionMessage.Text += newSegment;
        }



        /// <summary>
        /// Same as DoWorkReport, but it saves the redacted report through SaveXactReportCensored.
        /// </summary>
        public void DoWorkReportCensored(DateTime scanDate, PalidinAuthResult result, bool reportAutoCollect, EnumSettingsFilters reportFilters)
        {
            logger.Info("[DoWorkReportCensored] Now saving transaction report");

            // Determine if we are supposed to save, if so
            // continue, else simply return
            string xactReport = "";
            if (Program.ENGINE.DocumentSettingsBehaviors.ShouldTakeReport(scanDate, result, reportAutoCollect, reportFilters))
            {

                xactReport = Presenter.SaveXactReportCensored("", "");
            }
            else
            {
                xactReport = string.Empty;
            }
            string newSegment = string.Empty;

            newSegment = " " + xactReport.ToString() + " ";

            lblExceptionMessage.Text += newSegment;
        }

        /// <summary>
        /// Appends one status segment when the report worker ends: the error text, a cancel note,
        /// or the result surrounded by spaces.
        /// </summary>
        private void BackgroundWorkerReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = string.Empty;

            if (e.Error != null)
            {
                result = " There was an error creating the report: " + e.Error.Message + ". ";
            }
            else if (e.Cancelled)
            {
                result = " Transaction Report canceled. ";
            }
            else
            {
                result = " " + e.Result.ToString() + " ";
            }

            lblExceptionMessage.Text += result;
        }

        /// <summary>
        /// Sample worker with the same tuple contract as the report worker. It stores SaveSample's
        /// text, or an empty string when ShouldTakeSample says no.
        /// </summary>
        private void BackgroundWorkerSample_DoWork(object sender, DoWorkEventArgs e)
        {
            // get all the parameters.  They are wrapped up in a tuple
            var tuple = (Tuple<DateTime, PalidinAuthResult, bool, EnumSettingsFilters>)e.Argument;

            // Determine if we are supposed to save, if so
            // continue, else simply return
            if (Program.ENGINE.DocumentSettingsBehaviors.ShouldTakeSample(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4))
            {
                var result = Presenter.SaveSample(string.Empty);
                e.Result = result;
            }
            else
            {
                e.Result = string.Empty;
            }
        }

        /// <summary>
        /// Same three-way status text as for the report, worded for samples.
        /// </summary>
        private void BackgroundWorkerSample_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = string.Empty;

            if (e.Error != null)
            {
                result = " There was an error saving the sample: " + e.Error.Message + ". ";
            }
            else if (e.Cancelled)
            {
                result = " Sample canceled. ";
            }
            else
            {
                result = " " + e.Result.ToString() + " ";
            }

            lblExceptionMessage.Text += result;
        }

        /// <summary>
        /// Synchronous sample save, used by ProcessDocumentComplete. There the last two parameters
        /// carry the sample auto-collect flag and the sample filters, despite their names. The
        /// returned text is appended to the status bar with surrounding spaces.
        /// </summary>
        public void DoWorkSample(DateTime scanDate, PalidinAuthResult result, bool reportAutoCollect, EnumSettingsFilters reportFilters)
        {
            string saveSample = "";
            // Determine if we are supposed to save, if so
            // continue, else simply return
            if (Program.ENGINE.DocumentSettingsBehaviors.ShouldTakeSample(scanDate, result, reportAutoCollect, reportFilters))
            {
                saveSample = Presenter.SaveSample(string.Empty);
            }
            else
            {
                saveSample = string.Empty;
            }
            string newSegment = string.Empty;

            newSegment = " " + saveSample.ToString() + " ";

            lblExceptionMessage.Text += newSegment;
        }

        /// <summary>
        /// Collects version, unit, licence and settings-file data and shows them in the modal About
        /// dialog. A missing settings-applied date becomes DateTime.MinValue, and after formatting
        /// it equals the formatted dt2, so it is shown as "Not applied.". The unit id and licence
        /// key are also written into two labels before being passed on, and a null key becomes "".
        /// </summary>
        private void BtnAbout_Click(object sender, EventArgs e)
        {
            string formmatter = "{0:MMM dd,yyyy}";
            string settAppliedDate;
            string expectedSettingsAppliedDate;

            settAppliedDate = string.Format(formmatter, SettingsManager.TOPSETTINGS.SettingsFileAssignedDate.GetValueOrDefault());
            expectedSettingsAppliedDate = dt2.ToString("MMM dd,yyyy");
            if (settAppliedDate == expectedSettingsAppliedDate)
            {
                settAppliedDate = "Not applied.";
            }

            // Versions are read from the engine each time the dialog opens, not from the labels.
            string assureidVersion = "Engine v. " + Program.ENGINE.GetEngineServiceVersion() + "   Library v. " + Program.ENGINE.GetEngineLibraryVersion();

            string palidinVersion = "PALIDIN v." + Program.RELEASE_VERSION;
            string unitIdText = lblUnitIdAbout.Text = $@"Unit ID: {QUATAVOUtility.GetZENVILIXUnitKey()}";
            string licenseKeystring = (lblAcuLicenseKeyAbout.Text = LicenseSettings.AcuantLicenseKey??"");
            string settingsFileId = "Settings File ID: " + SettingsManager.TOPSETTINGS.SettingsFileId;
            string appliedDate = "Settings Applied on: " + settAppliedDate;
            FrmAbout aboutForm = new FrmAbout(assureidVersion, palidinVersion, unitIdText, licenseKeystring, settingsFileId, appliedDate);
            aboutForm.ShowDialog(this);
        }

        /// <summary>
        /// Fills the flow selector with the unit's workflows. The names put in are the same string
        /// instances that ComboBoxFlow_SelectedIndexChanged compares with.
        /// </summary>
        internal void SetupFlowSelector()
        {
            // Replaces the static flow list with the workflows of this unit.
            flowList = new DocumentFlowResultDataAccess().GetFlowList(QUATAVOUtility.GetZENVILIXUnitKey());
            comboBoxFlow.Items.Clear();
            // The names are added as the same instances that the selection handler compares
            // against, since the cast to object keeps each reference.
            comboBoxFlow.Items.AddRange(flowList.Select(f => (object)f.FlowName).ToArray());
        }

        /// <summary>
        /// Rebinds the profile drop-down to a fresh profile list, showing ProfileName and using it
        /// as the value too. Rebinding can move the selection and so raise
        /// DdlSettingsProfile_SelectedIndexChanged.
        /// </summary>
        internal void SetupProfileSelector()
        {
            var sp = UVDBMgr.GetProfileList();
            ddlSettingsProfile.DataSource = sp;
            ddlSettingsProfile.DisplayMember = "ProfileName";
            ddlSettingsProfile.ValueMember = "ProfileName";
        }

        /// <summary>
        /// Enables the profile drop-down only on the pages listed in profilePages. On any other
        /// page it is disabled.
        /// </summary>
        private void ControlProfileSelector(string nextPage)
        {
            if (profilePages.Any(pp => pp == nextPage))
            {
                ddlSettingsProfile.Enabled = true;
            }
            else
            {
                ddlSettingsProfile.Enabled = false;
            }
        }

        /// <summary>
        /// Logs the close reason and the call stack and closes the engine session if one exists.
        /// Environment.Exit(0) then ends the process at once with code 0, whatever the reason, so
        /// the close cannot be cancelled and nothing after this handler runs.
        /// </summary>
        private void MainForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            logger.Debug($"FormClosing triggered. Reason: {e.CloseReason}");
            var stackTrace = new StackTrace(true);
            logger.Debug("FormClosing call stack:");
            logger.Debug(stackTrace.ToString());

            Program.ENGINE?.CloseSession();
            logger.Debug("Session FormClosing");

            Environment.Exit(0);
        }

        /// <summary>
        /// Makes the chosen profile current, then rebuilds the visible settings page so it shows
        /// that profile. An item not bound to a ScanProfile leaves CURRENT_PROFILE as it was, but
        /// the page is still rebuilt.
        /// </summary>
        private void DdlSettingsProfile_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            if (ddlSettingsProfile.SelectedItem?.DataBoundItem is ScanProfile sp)
            {
                SettingsManager.CURRENT_PROFILE = sp.ProfileName;
            }
            var thePage = rpvSettings.SelectedPage;
            RePopulateSettingsPanels(thePage);
        }

        /// <summary>
        /// Disposes the page's children and adds a new settings panel chosen by the page Name, then
        /// themes it. The page must be one of the twelve names below for a panel to be created.
        /// </summary>
        private void RePopulateSettingsPanels(Control thePage)
        {
            Control ctl = null;
            DisposeAll(thePage);
            switch (thePage.Name)
            {
                case "pvpSettingsGeneral":
                    ctl = new SettingsGeneral();
                    break;

                case "pvpSettingsAuth":
                    ctl = new SettingsAuth();
                    break;

                case "pvpSettingsExpired":
                    ctl = new SettingsExpired();
                    break;

                case "pvpAgeVerification":
                    ctl = new SettingsAgeVerification();
                    break;

                case "pvpSettingsPopup":
                    ctl = new SettingsPopup();
                    break;

                case "pvpSettingsDisplay":
                    ctl = new SettingsDisplay();
                    break;

                case "pvpSettingsSampling":
                    ctl = new SettingsSampleCollection();
                    break;

                case "pvpSettingsReport":
                    ctl = new SettingsTransactionReport();
                    break;

                case "pvpDataManagement":
                    ctl = new SettingsDataManagement();
                    break;

                case "pvpCustomFields":
                    ctl = new SettingsCustomFields();
                    break;

                case "pvpEnterprise":
                    ctl = new SettingsEnterprise();
                    break;

                case "pvpScanProfiles":
                    ctl = new SettingsProfiles();
                    break;
            }
            // The new panel is added before Dock is set and before the theme is applied to the
            // whole page.
            thePage.Controls.Add(ctl);
            ctl.Dock = DockStyle.Fill;
            ThemeResolutionService.ApplyThemeToControlTree(thePage, Program.ThemeName);
        }

        /// <summary>
        /// Changes the aamva confirmation button visibility.
        /// </summary>
        /// <param name="dmvResult">if set to <c>true</c> [DMV result].</param>
        public void ChangeAAMVABtnVisibility(bool dmvResult)
        {
            // True puts the ID Field Details page back into rpvResults and clears removed. False
            // takes it out and empties it the first time only, since removed stops repeats. Any
            // exception while removing is shown to the user as a message box.
            if (dmvResult)
            {
                removed = false;
                rpvResults.Controls.Add(pvpResultsDMV);
            }
            else
            {
                try
                {
                    if (!removed)
                    {
                        rpvResults.Controls.Remove(pvpResultsDMV);
                        DisposeAll(pvpResultsDMV);
                        removed = true;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Called when [automatic close timer tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnAutoCloseTimerTick(object sender, EventArgs e)
        {
            // Stops the timer so it fires once per armed interval. Selecting Home already runs
            // ResetAllResults through RpvTop_SelectedPageChanged when the selection changes; the
            // direct call also covers the case where Home was already selected.
            autoClearTimer.Stop();
            rpvTop.SelectedPage = pvpHomeParent;
            ResetAllResults();
        }

        /// <summary>
        /// Brings the window back from the task bar and to the front, as the pop-up setting asks.
        /// </summary>
        public void Restore()
        {
            // Restores and activates the window on the UI thread. When PopupAutoHideDuration is
            // above 0, the auto-hide timer starts, for example 15 gives 15000 ms. A null or 0
            // duration starts no timer, so the window stays up.
            Invoke(new MethodInvoker(() =>
            {
                WindowState = FormWindowState.Normal;
                Activate();
                if (SettingsManager.SETTINGS.PopupAutoHideDuration > 0)
                {
                    autoHideTimer.Interval = SettingsManager.SETTINGS.PopupAutoHideDuration.Value * 1000;
                    autoHideTimer.Start();
                }
            }));
        }

        /// <summary>
        /// Called when [automatic hide timer tick].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnAutoHideTimerTick(object sender, EventArgs e)
        {
            // Stop and minimize
            autoHideTimer.Stop();
            // Fires once per Restore, because the timer is stopped above.
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds roundRectShape1, which was created with it. base.Dispose then
            // disposes the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
