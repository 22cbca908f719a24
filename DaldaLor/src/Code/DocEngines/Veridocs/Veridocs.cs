/*
 * Connects an identification engine to the app's IDocEngine contract. SetupEngineSession creates
 * and initializes the engine once, subscribes handlers for each scan stage, and turns on sample
 * collection. As a scan moves forward, those handlers push status text to MAIN, and
 * engine_processingComplete stores the finished Document in DOCUMENT. Most query methods read
 * DOCUMENT and map engine results, data sources, fields and images onto the app's own types.
 * Several of them return empty values when no document is held, while others need a completed scan
 * first. ClearCompletedDocument resets DOCUMENT between scans, and GetDocEngineKey waits for a
 * license key before it resolves and persists the tenant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Engine.SDK;
using AuthenticationResult = AssureTec.AssureID.SDK.TransactionDocument.AuthenticationResult;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using Newtonsoft.Json;
using NLog;
using DaldaLor;
using DaldaLor.Code;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Forms;
using DaldaLor.Presenters;
using DaldaLor.Utils;
using Document = Engine.SDK.UnifiedIdentificationDocument.Document;
using DataSource = Engine.SDK.UnifiedIdentificationDocument.Enums.DataSource;
namespace DaldaLor.Code.DocEngines.Veridocs
{
    /// <summary>
    /// Engine adapter reported as enumEngines.Veridocs. Each instance holds one engine, the last
    /// completed document and the last collected sample.
    /// </summary>
    public class Veridocs : IDocEngine
    {
        /// <summary>
        /// Stays null until SetupEngineSession creates it, which is why the version getters check
        /// it before reading.
        /// </summary>
        private IdentificationEngine engine;
        /// <summary>
        /// Set by engine_processingComplete and cleared by ClearCompletedDocument. HasDocument and
        /// the guarded getters use its null state to tell whether a scan result is available.
        /// </summary>
        protected Document DOCUMENT;
        /// <summary>
        /// The last sample delivered through the engine's SampleProcessingComplete event. Both save
        /// methods write its bytes, so a sample must have arrived before they run.
        /// </summary>
        private SampleDocument sample;
        private MainForm2 MAIN { get; set; }
        private Logger logger { get; set; }
        private MainPresenter PRESENTER { get; set; }

        /// <summary>
        /// Builds a new fields object on every access, so each call site works with its own
        /// instance.
        /// </summary>
        public override PalidinFields UVFields => new VeridocsFields();

        /// <summary>
        /// Also builds a new instance on every access. The sample save methods use it for
        /// ApplyNamingConvention.
        /// </summary>
        public override DocumentSettingsBehaviors DocumentSettingsBehaviors =>
            new VeridocsSettingsBehaviors();

        /// <summary>
        /// RefreshReaderStatus uses this logger to record the scanner serial number along with the
        /// unit and machine identifiers.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        public override enumEngines EngineType { get; } = enumEngines.Veridocs;

        /// <summary>
        /// Returns the first scanner the engine reports, or null when there is no engine, no list
        /// or an empty list. With several scanners attached, only the first one feeds the status
        /// text and serial number.
        /// </summary>
        private ScannerInfo CurrentReader
        {
            get
            {
                if (engine == null || engine.Scanners == null || engine.Scanners.Count() == 0
                ) return null;

                var scanners = engine.Scanners;
                return scanners.First();
            }
        }

        /// <summary>
        /// Only stores the form, the presenter and the file logger. No engine exists until
        /// SetupEngineSession is called.
        /// </summary>
        public Veridocs(MainForm2 mainForm, MainPresenter P)
        {
            this.MAIN = mainForm;
            this.PRESENTER = P;
            this.logger = LogManager.GetLogger("file");
        }
        /// <summary>
        /// Once engine is set, later calls do nothing, so each instance subscribes its handlers and
        /// configures samples at most once.
        /// </summary>
        public override void SetupEngineSession()
        {
            if (engine == null)
            {
                engine = new IdentificationEngine();

                // If initialization fails, the application exits and no handlers are attached. The
                // engine field still keeps the new instance.
                if (!engine.Initialize(null))
                {
                    Application.Exit();
                    return;
                }
                // When the unit is deactivated, the engine exists but nothing is subscribed and
                // samples stay disabled. Scans then produce no status messages and never set
                // DOCUMENT.
                if (MAIN.DeactivateUnit == false)
                {
                    engine.EngineConnectionChanged += engine_connectionChanged;
                    engine.ScannerConnected += engine_ScannerConnected;
                    // Disconnect reuses the connect handler because both paths only call
                    // RefreshReaderStatus.
                    engine.ScannerDisconnected += engine_ScannerConnected;

                    engine.ScanStarted += engine_scanStarted;
                    engine.Classifying += engine_classifying;
                    engine.ScanCompleted += engine_scanCompleted;
                    engine.PromptAdditionalPages += this.Session_DocumentFlip;
                    engine.Parsing += engine_parsing;
                    engine.Authenticating += engine_authenticating;
                    engine.ProcessingComplete += engine_processingComplete;

                    engine.SampleProcessingComplete += Engine_SampleProccesingComplete;

                    // These name/value pairs go with each collected sample and record the app
                    // name, release version, machine name and user name.
                    List<AdditionalSampleDetail> additionalSampleDetails = new List<AdditionalSampleDetail>
                    {
                        new AdditionalSampleDetail(
                            name: "AppName",
                            value: "Palidin",
                            binaryData: null
                        ),
                        new AdditionalSampleDetail(
                            name: "AppVersion",
                            value: Program.RELEASE_VERSION,
                            binaryData: null
                        ),
                        new AdditionalSampleDetail(
                            name: "WorkStation",
                            value: Environment.MachineName,
                            binaryData: null
                        ),
                        new AdditionalSampleDetail(
                            name: "UserName",
                            value: Environment.UserName,
                            binaryData: null
                        )
                    };

                    SampleCollectionSettings settings = new SampleCollectionSettings {
                        AdditionalSampleDetails = additionalSampleDetails
                    };
                    // The sample passphrase is passed to the engine as a PassphraseKey setting
                    // whose options are written as a JSON string.
                    string vpk_passphrase = KeyStrings.VERIDOCS_SAMPLE_PASSWORD;
                    List<SampleKeySetting> sampleKeySettings = new List<SampleKeySetting>
                    {
                        new SampleKeySetting(
                            keyType: "PassphraseKey",
                            jsonSettings: "{\"Passphrase\":\"" + vpk_passphrase + "\"}"
                        )
                    };
                    settings.SampleKeySettings = sampleKeySettings;
                    // Enabling samples makes SamplesEnabled true, which GetIsSampleAvailable
                    // checks. SampleProcessingComplete then fills the sample field.
                    engine.EnableSamples(settings);
                }
            }
        }

        /// <summary>
        /// Removes exactly the handlers SetupEngineSession added. It dereferences engine, so the
        /// session must have been set up first.
        /// </summary>
        public override void UnsubscribeEngineSession()
        {
            engine.EngineConnectionChanged -= engine_connectionChanged;
            engine.ScannerConnected -= engine_ScannerConnected;
            engine.ScannerDisconnected -= engine_ScannerConnected;

            engine.ScanStarted -= engine_scanStarted;
            engine.Classifying -= engine_classifying;
            engine.ScanCompleted -= engine_scanCompleted;
            engine.PromptAdditionalPages -= this.Session_DocumentFlip;
            engine.Parsing -= engine_parsing;
            engine.Authenticating -= engine_authenticating;
            engine.ProcessingComplete -= engine_processingComplete;
            engine.SampleProcessingComplete -= Engine_SampleProccesingComplete;
        }

        public override void RestServ()
        {
            //don't do anything in VS.
        }

        public override void StartServ()
        {
            //Off for VS.
        }

        public override void StopServ()
        {
            //Off for VS.
        }

        /// <summary>
        /// The engine raises this when a document needs more pages. The form work runs through
        /// MAIN.Invoke on the UI thread. The flip form is created once, its continue and cancel
        /// events are wired to MAIN, and the same instance is reused on later flips.
        /// </summary>
        private void Session_DocumentFlip(object sender, EventArgs e)
        {
            try
            {
                logger.Debug("Session_DocumentFlip");
                MAIN.Invoke(new MethodInvoker(() =>
                {
                    if (MAIN.DocumentFlipForm == null)
                    {
                        MAIN.DocumentFlipForm = new FrmFlipDoc()
                        {
                            Owner = MAIN
                        };
                        MAIN.DocumentFlipForm.StartPosition = FormStartPosition.CenterParent;
                        MAIN.DocumentFlipForm.ContinueDocumentFlip += MAIN.DocumentFlipForm_ContinueDocumentFlip;
                        MAIN.DocumentFlipForm.CancelDocumentFlip += MAIN.DocumentFlipForm_CancelDocumentFlip;
                    }

                    // ShowDialog blocks inside the Invoke until the dialog closes or is hidden.
                    // engine_processingComplete hides it when the document finishes.
                    MAIN.DocumentFlipForm.ShowDialog(MAIN);

                }));
            }
            catch (Exception ex)
            {
                // A failure here is only shown in the status bar and does not stop the scan.
                MAIN.ShowStatusBarMessage(ex.Message);
            }
        }

        /// <summary>
        /// Returns true when the best-source expiration date lies before the current time, so an
        /// expiry one day in the past gives true. When no date is available, the lifted comparison
        /// with null is false and the method returns false.
        /// </summary>
        public override bool ValidateExpDate()
        {

            var expd = DOCUMENT.GetExpirationDateBySource(DataSource.Best);

            var currentDate = DateTime.Now;
            if (expd < currentDate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After this, HasDocument returns false and the guarded getters return empty values until
        /// the next processing completes.
        /// </summary>
        public override void ClearCompletedDocument()
        {
            DOCUMENT = null;
        }

        /// <summary>
        /// Final step of a scan. It stores the document, hides any open flip dialog, updates the
        /// messages and may restore the window. It shows a profile chooser when there are two or
        /// more profiles. If any custom field is enabled, it opens the custom field form and
        /// returns early; otherwise it calls MAIN.HandleResultReady directly.
        /// </summary>
        private void engine_processingComplete(object sender, Document e)
        {
            logger.Debug("engine_processingComplete start");
            // Stored before any dialog opens, so the document is already in place while the
            // profile and custom field forms run.
            DOCUMENT = e;
            MAIN.Invoke(new MethodInvoker(() =>
            {
                if (MAIN.DocumentFlipForm != null)
                {
                    MAIN.DocumentFlipForm.Hide();
                }
            }));

            MAIN.ShowStatusBarMessage(string.Empty);
            MAIN.ShowMainFormMessage("Processing Complete.");

            // Restores the main window only when popups are enabled and the chosen trigger is
            // Completed. The Inserted and Classified triggers are handled by the earlier events.
            if (SettingsManager.SETTINGS.EnablePopup &&
                SettingsManager.SETTINGS.PopupEventTrigger == EnumEventSetting.Completed)
            {
                MAIN.Restore();
            }

            // With zero or one profile, no chooser is shown.
            if (UVDBMgr.GetProfileList().Count() > 1)
            {
                var chooseProfileForm = new FrmChooseProfile();
                chooseProfileForm.StartPosition = FormStartPosition.CenterParent;
                MAIN.Invoke(new MethodInvoker(() =>
                {
                    chooseProfileForm.ShowDialog(MAIN);
                }));
            }

            if (SettingsManager.SETTINGS.CustomFields.Any(f => f.Enabled == true))
            {
                // Even when several custom fields are enabled, only the first one is passed to the
                // form.
                var customFieldForm = new FrmCustomField(MAIN, SettingsManager.SETTINGS.CustomFields.FirstOrDefault(a => a.Enabled == true));
                // HandleResultReady is not called on this path. Continuation depends on the
                // FormClosed handler attached here to MAIN.HandleCustomFieldFormClose.
                customFieldForm.FormClosed += MAIN.HandleCustomFieldFormClose;
                MAIN.Invoke(new MethodInvoker(() =>
                {

                    customFieldForm.ShowDialog(MAIN);
                }));

                return;
            }

            MAIN.HandleResultReady();
        }

        /// <summary>
        /// Like the other progress handlers, this logs the serialized event arguments and shows a
        /// one-line status on the main form.
        /// </summary>
        private void engine_scanCompleted(object sender, EventArgs e)
        {
            logger.Debug("engine_scanCompleted " + JsonConvert.SerializeObject(e));
            MAIN.ShowMainFormMessage("Scan completed, document may be removed.");
        }

        private void engine_parsing(object sender, EventArgs e)
        {
            logger.Debug("engine_parsing " + JsonConvert.SerializeObject(e));
            MAIN.ShowMainFormMessage("Engine is parsing document.");
        }

        private void engine_classifying(object sender, EventArgs e)
        {
            logger.Debug("engine_classifying " + JsonConvert.SerializeObject(e));
            MAIN.ShowMainFormMessage("Engine is classifying document.");
        }

        /// <summary>
        /// The Classified popup trigger restores the window here, at the authenticating event,
        /// rather than in engine_classifying.
        /// </summary>
        private void engine_authenticating(object sender, EventArgs e)
        {
            logger.Debug("engine_authenticating " + JsonConvert.SerializeObject(e));
            MAIN.ShowMainFormMessage("Engine is authenticating document.");
            if (DaldaLor.Utils.SettingsManager.SETTINGS.EnablePopup &&
                DaldaLor.Utils.SettingsManager.SETTINGS.PopupEventTrigger == DaldaLor.Code.Enums.EnumEventSetting.Classified)
            {
                MAIN.Restore();
            }
        }

        /// <summary>
        /// Starting a new scan replaces Program.CustomFieldAnswers with an empty list, so answers
        /// from the previous document do not carry over. It also switches to the main tab.
        /// </summary>
        private void engine_scanStarted(object sender, EventArgs e)
        {
            logger.Debug("engine_scanStarted " + JsonConvert.SerializeObject(e));
            Program.CustomFieldAnswers = new List<DaldaLor.Code.Entities.CustomFieldAnswer>();
            MAIN.ShowMainFormMessage("Now scanning a document...");
            MAIN.ShowMainTab();
            if (DaldaLor.Utils.SettingsManager.SETTINGS.EnablePopup &&
                SettingsManager.SETTINGS.PopupEventTrigger == EnumEventSetting.Inserted)
            {
                MAIN.Restore();
            }
        }

        /// <summary>
        /// When e is true (connected), it applies the duplex capture setting and a fixed image
        /// quality of 75. The version labels refresh on both connect and disconnect.
        /// </summary>
        private void engine_connectionChanged(object sender, bool e)
        {
            if (e == true)
            {
                logger.Debug("engine_connectionChanged");
                logger.Debug(JsonConvert.SerializeObject(e));
                engine.DuplexModeEnabled = (SettingsManager.SETTINGS.EnableDuplexCapture == true);
                engine.ImageQuality = 75;
            }

            MAIN.SetEngineVersionLabels();
        }

        /// <summary>
        /// Handles both ScannerConnected and ScannerDisconnected, since either one only needs the
        /// reader status redrawn.
        /// </summary>
        private void engine_ScannerConnected(object sender, ScannerInfo e)
        {
            RefreshReaderStatus();
        }

        /// <summary>
        /// Cancels both the running scan and the pending request for more pages. It then sets
        /// EngineSettingsManager.DocumentCancelledFlip so the cancellation can be seen elsewhere.
        /// </summary>
        public override void CancelDocumentFlip()
        {
            engine.CancelScan();
            engine.CancelAdditionalPages();
            MAIN.ShowMainTab();
            EngineSettingsManager.DocumentCancelledFlip = true;
        }

        /// <summary>
        /// The engine field keeps its instance after shutdown, so a later SetupEngineSession call
        /// will not create or initialize a new one.
        /// </summary>
        public override void CloseSession()
        {
            engine.Shutdown();
        }

        /// <summary>
        /// Not used by veridocs.
        /// </summary>
        public override void ContinueAfterFlip()
        {

        }

        public override bool CheckForWIS1000()
        {
            return false;
        }

        public override string GetEngineName()
        {
            return "veridocs";
        }

        /// <summary>
        /// Returns an empty string instead of reading a null engine when no session exists.
        /// GetEngineServiceVersion follows the same rule.
        /// </summary>
        public override string GetEngineLibraryVersion()
        {
            if (engine != null)
            {
                return engine.LibraryVersion;
            }
            return String.Empty;
        }

        public override string GetEngineServiceVersion()
        {
            if (engine != null)
            {
                return engine.Version;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads engine without a null check, so it needs a set-up session.
        /// </summary>
        public override string GetLicenseKey()
        {
            return engine.LicenseKey;
        }

        /// <summary>
        /// Builds the engine info text in one of three forms. An offline notice comes first when
        /// the engine process is not connected. Otherwise it shows "LICENSE EXPIRED!" when the
        /// license date has passed, or the actual expiration date. Because the offline check runs
        /// first, an offline engine never shows library or license details.
        /// </summary>
        public override string GetEngineVersionLabels()
        {
            var licenseExpiration = "LICENSE EXPIRED!";
            if (engine.EngineProcessConnected == false)
            {

                return "Engine  v. " + GetEngineServiceVersion() + " |  PALIDIN v." + Program.RELEASE_VERSION +
                       "  |    DOC AUTH ENGINE OFFLINE, PLEASE TURN ON YOUR ENGINE AND RESTART THE APP   |   Device: " + Environment.MachineName;
            }

            if (engine.LicenseExpirationDate < DateTime.Now)
            {
                return "Engine  v. " + GetEngineServiceVersion() + "    Library v. " + GetEngineLibraryVersion() +
                "    PALIDIN v." + Program.RELEASE_VERSION + "             " +
                $"Lic. Expiration: {licenseExpiration}  " + "                  Device: " + Environment.MachineName;
            }

            return "Engine  v. " + GetEngineServiceVersion() + "    Library v. " + GetEngineLibraryVersion() +
                   "    PALIDIN v." + Program.RELEASE_VERSION + "             " +
                   $"Lic. Expiration: {engine.LicenseExpirationDate}" + "                    Device: " + Environment.MachineName;
        }

        /// <summary>
        /// Collapses the engine result into the app's scale. None and unknown codes
        /// become Unknown, while Warning becomes Attention.
        /// </summary>
        public override PalidinAuthResult MapResultCodeToPalidin(int engineResult)
        {

            switch (engineResult)
            {
                case (int)DocumentResult.None:
                    return PalidinAuthResult.Unknown;
                case (int)DocumentResult.Passed:
                    return PalidinAuthResult.Passed;
                case (int)DocumentResult.Failed:
                    return PalidinAuthResult.Failed;
                case (int)DocumentResult.Unknown:
                    return PalidinAuthResult.Unknown;
                case (int)DocumentResult.Warning:
                    return PalidinAuthResult.Attention;
                default:
                    return PalidinAuthResult.Unknown;
            }
        }

        /// <summary>
        /// Maps per-alert authentication codes. Disabled becomes Skipped, and Unknown shares the
        /// default branch with any code not listed.
        /// </summary>
        public override PalidinAuthResult MapResultCodeToPalidinAlerts(int engineResult)
        {

            switch (engineResult)
            {
                case (int)AuthenticationResult.Passed:
                    return PalidinAuthResult.Passed;
                case (int)AuthenticationResult.Failed:
                    return PalidinAuthResult.Failed;
                case (int)AuthenticationResult.Disabled:
                    return PalidinAuthResult.Skipped;
                case (int)AuthenticationResult.Attention:
                    return PalidinAuthResult.Attention;
                case (int)AuthenticationResult.Unknown:
                default:
                    return PalidinAuthResult.Unknown;


            }
        }

        /// <summary>
        /// Parses by enum member name, so "Passed" yields PalidinAuthResult.Passed. The match is
        /// case-sensitive, and a name that is not a member makes Enum.Parse throw.
        /// </summary>
        public override PalidinAuthResult MapResultCodeToPalidin(string strResult)
        {
            return (PalidinAuthResult)Enum.Parse(typeof(PalidinAuthResult), strResult);
        }

        /// <summary>
        /// no need for veridocs.
        /// </summary>
        public override void OpenSession() { }

        /// <summary>
        /// Acts only when a scanner is present. It shows the ready status and insert prompt, logs
        /// the serial number with the unit id and machine name, writes the serial number into
        /// TOPSETTINGS and saves settings. With no scanner, nothing is updated and the earlier
        /// status text remains.
        /// </summary>
        public override void RefreshReaderStatus()
        {
            if (this.CurrentReader != null)
            {
                var ready = this.CurrentReader != null ? "Ready" : "No scanner detected.";
                MAIN.ShowScannerStatusMessage("Scanner Status : " + ready);
                MAIN.ShowMainFormMessage("Insert a document to begin scanning.");

                var serialNumber = this.CurrentReader.SerialNumber;

                dataDog.LogInfo($"[SERIAL NUMBER] [SerialNo: {serialNumber}] [UnitId: {LicenseSettings.GlobalUnitId}] [UnitName: {Environment.MachineName}] Scanner detected.");

                SettingsManager.TOPSETTINGS.ScannerSerialNo = this.CurrentReader.SerialNumber;
                UVSettingMgr.Save(SettingsManager.SETTINGS, true);
            }
        }

        /// <summary>
        /// Treats the document as chip-bearing when its first MRZ entry has a non-empty value. Any
        /// exception while reading that first entry, such as on an empty collection, is caught and
        /// gives false.
        /// </summary>
        public override bool DocumentHasChip()
        {
            var documentSecurityObjects = DOCUMENT.Mrzs;

            try
            {
                if (!string.IsNullOrEmpty(documentSecurityObjects[0].Value))
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True only when auto-collect is on in settings and the engine has samples enabled.
        /// SetupEngineSession enables samples unless the unit is deactivated.
        /// </summary>
        public override bool GetIsSampleAvailable()
        {
            return SettingsManager.SETTINGS.SampleAutoCollect && engine.SamplesEnabled;
        }

        public override void SaveSample(Stream fileStream)
        {
            _ = engine.SamplesEnabled;
        }

        /// <summary>
        /// Writes the bytes of the last engine sample to fileName. Any exception, including one
        /// from a sample that has not arrived yet, is written to the console and not rethrown.
        /// </summary>
        public override void SaveSampleManual(string fileName)
        {
            try
            {
                string namingConvention = DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, ".vpk");
                string fullPath = $"{SettingsManager.TOPSETTINGS.SampleSaveToPath}\\{namingConvention}";
                File.WriteAllBytes(fileName, sample.SampleFileData);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Keeps only the most recent sample; each new event replaces the previous one.
        /// </summary>
        private void Engine_SampleProccesingComplete(object sender, SampleDocument sample)
        {
            this.sample = sample;
        }

        /// <summary>
        /// Writes the last sample to fileName only when auto-collect is on. Unlike the manual save,
        /// exceptions here reach the caller.
        /// </summary>
        public void SaveSampleAuto(string fileName)
        {
            string namingConvention = DocumentSettingsBehaviors.ApplyNamingConvention(SettingsManager.SETTINGS.ReportNamingElements, ".vpk");
            string fullPath = $"{SettingsManager.TOPSETTINGS.SampleSaveToPath}\\{namingConvention}";
            if (SettingsManager.SETTINGS.SampleAutoCollect)
            {
                File.WriteAllBytes(fileName, sample.SampleFileData);
            }
        }

        public override RuleOverrideResult GetOverriddenResult()
        {
            RuleOverrideResult overridden = DOCUMENT.OverriddenResultGeneral();

            if (DOCUMENT != null)
                return overridden;
            else
                return null;
        }

        /// <summary>
        /// Returns true without inserting when there is no document. It also returns true when
        /// level is Count, because the || then skips UVDBMgr.InsertTransaction. Otherwise it
        /// returns whether the insert of a HistoryDocument at the requested level succeeded. With a
        /// document present, it may first prepare redaction data and a DMV transaction as side
        /// effects.
        /// </summary>
        public override bool InsertTransaction(System.Nullable<HistoryLevel> level,
            EnumUVFields customFields, List<CustomFieldAnswer> customFieldAnswers)
        {
            if (DOCUMENT != null)
            {

                // With either censored report option on, this resolves redaction coordinates for
                // the document type. Issue_Year holds the IssuingStateCode detail value, or empty.
                // It is sent with replacing_word to the redaction endpoint, and both the label and
                // the coordinates are stored in RedactionHelper.
                if (SettingsManager.SETTINGS.ReportAutoCollectCensored ||
                    SettingsManager.SETTINGS.EnableReportCollectionCensored)
                {
                    string Issue_Year = DOCUMENT.DocumentDetails.FirstOrDefault(f => f.Name == UVFields.IssuingStateCode)?.Value ?? string.Empty;

                    string cc = DOCUMENT.ClassificationInfo?.ClassCode.ToString();

                    if (cc == null)
                    {
                        cc = string.Empty;
                    }

                    // Example: ClassCode 3, Series A, type name Base and type id 17 give
                    // "3_A_Base_17". That string becomes the label only for Base types; other
                    // types use "TypeName (Series)".
                    string typeId = string.Format("{0}_{1}_{2}_{3}", DOCUMENT.ClassificationInfo.ClassCode, DOCUMENT.ClassificationInfo.Series, DOCUMENT.ClassificationInfo.DocumentTypeName, DOCUMENT.ClassificationInfo.DocumentTypeID);
                    string replacing_word = "";

                    var DocumentRedactedDataAccess = new DocumentRedactedDataAccess(BaseSettingsManager.DOCUMENT_REDACTED_URI);
                    if (DOCUMENT.ClassificationInfo.DocumentTypeName == "Base")
                    {
                        replacing_word = typeId;
                    }
                    else
                    {
                        replacing_word = DOCUMENT.ClassificationInfo.DocumentTypeName + " (" + DOCUMENT.ClassificationInfo.Series + ")";
                    }
                    RedactionHelper.IdTypeString = replacing_word;
                    RedactionHelper.Coordinates = DocumentRedactedDataAccess.GetDocCoordinates(QUATAVOUtility.GetZENVILIXUnitKey(), Issue_Year, "veridocs", replacing_word);
                }
                // When the DMV check is on, a Detailed history document is built regardless of the
                // requested level. The state is read through GetFieldValue for AddressState.
                if(EnterpriseInfo.DMVCheckEnabled == true)
                {
                    EnterpriseInfo.Dmv_transaction = new HistoryDocument(DOCUMENT, HistoryLevel.Detailed, customFields, customFieldAnswers);

                    EnterpriseInfo.ZenvilixStateId = GetFieldValue(UVFields.AddressState);
                }

                if (level == HistoryLevel.Count || UVDBMgr.InsertTransaction(new HistoryDocument(DOCUMENT, level, customFields, customFieldAnswers)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Wraps each engine document detail as a PalidinResultField, in the engine's order. The
        /// list is empty when there is no document.
        /// </summary>
        public override List<PalidinResultField> GetDocumentFields()
        {
            var ret = new List<PalidinResultField>();
            if (DOCUMENT != null)
            {
                var fields = DOCUMENT.DocumentDetails.ToList();
                foreach (var d in fields.ToList())
                {
                    ret.Add(new PalidinResultField(d));
                }
            }

            return ret;
        }

        /// <summary>
        /// Each data validation display name becomes the four characters right after its last dot,
        /// or from the start if there is no dot. The section text from UVGlobals.ChipDataSections
        /// is appended, so "Chip.DG01Hash" gives "DG01 " plus the entry for DG01. Both Select steps
        /// are deferred, so the substring and dictionary lookups run only when the caller
        /// enumerates the result.
        /// </summary>
        public override IEnumerable<string> GetDocumentEFFields()
        {
            var authfields = this.DOCUMENT.GetAllDataValidation().ToList().Select(f => f.DisplayName).ToList();

            var cleanNames = authfields.Select(n => n.Substring(n.LastIndexOf(".") + 1, 4));

            var curEFFields = cleanNames.Select(n => n + " " + UVGlobals.ChipDataSections[n]);

            return curEFFields;
        }

        /// <summary>
        /// A null name falls back to "Document Security Object". The first detail with a matching
        /// name supplies its RegionData; with no match, an empty array is returned.
        /// </summary>
        public override byte[] GetFieldValueBytes(string name)
        {
            name = name ?? "Document Security Object";
            var detail = this.DOCUMENT.DocumentDetails.ToList().ToArray().FirstOrDefault(f => f.Name == name);

            if (detail != null)
            {
                return detail.RegionData;
            }

            return new byte[0];
        }

        public override string GetDocumentTypeName()
        {
            if (DOCUMENT != null)
            {
                return DOCUMENT.ClassificationInfo.DocumentTypeName;
            }

            return String.Empty;
        }

        public override string GetDocumentTypeIssue()
        {
            if (DOCUMENT != null)
            {
                return DOCUMENT.ClassificationInfo.Series;
            }

            return String.Empty;
        }

        /// <summary>
        /// Resolves a field name to display text. Identity fields use the engine's best-source
        /// getters, and dates become short date strings. Classification fields come from
        /// ClassificationInfo, and the rest are matched by name in DocumentDetails. Names not
        /// handled here, and a null DOCUMENT, return an empty string.
        /// </summary>
        public override string GetFieldValue(string fieldName)
        {

            if (this.DOCUMENT == null)
            {
                return string.Empty;
            }

            else if (fieldName == this.UVFields.Sex)
            {
                return this.DOCUMENT.GetSexBySource(DataSource.Best);
            }
            else if (fieldName == this.UVFields.DateOfBirth)
            {
                return (this.DOCUMENT.GetDOBBySource(DataSource.Best)?.ToShortDateString()) ?? string.Empty;
            }
            else if (fieldName == this.UVFields.ExpirationDate)
            {
                return (this.DOCUMENT.GetExpirationDateBySource(DataSource.Best)?.ToShortDateString()) ?? string.Empty;
            }
            else if (fieldName == this.UVFields.IssueDate)
            {
                return (this.DOCUMENT.GetIssueDateBySource(DataSource.Best)?.ToShortDateString()) ?? string.Empty;
            }
            else if (fieldName == this.UVFields.DocumentClassName)
            {
                return DOCUMENT.ClassificationInfo?.DocumentTypeName ?? string.Empty;
            }
            else if (fieldName == this.UVFields.DocumentClassCode)
            {
                return this.DOCUMENT.ClassificationInfo?.ClassCode.ToString() ?? string.Empty;
            }
            else if (fieldName == this.UVFields.DocumentNumber)
            {
                return this.DOCUMENT.GetDocumentNumberBySource(DataSource.Best);
            }
            else if (fieldName == this.UVFields.IssuingStateName)
            {
                return this.DOCUMENT.ClassificationInfo?.StateProvince ?? string.Empty;
            }
            else if (fieldName == this.UVFields.IssuingStateCode)
            {
                // The state code is used first. Only when it is null does the country code stand
                // in, for example on a document classified without a state.
                return this.DOCUMENT.ClassificationInfo?.StateProvinceCode ?? this.DOCUMENT.ClassificationInfo?.CountryCode ??
                       string.Empty;
            }
            else if (fieldName == this.UVFields.Surname || fieldName == "Last Name")
            {
                return this.DOCUMENT.GetSurnameBySource(DataSource.Best);
            }
            else if (fieldName == this.UVFields.FirstName || fieldName == this.UVFields.GivenName)
            {
                return this.DOCUMENT.GetFirstNameBySource(DataSource.Best);
            }
            else if (fieldName == this.UVFields.FullName)
            {
                return this.DOCUMENT.GetFullNameBySource(DataSource.Best);
            }
            else if (fieldName == this.UVFields.AddressLine1 || fieldName == this.UVFields.AddressCity ||
                     fieldName == this.UVFields.AddressState || fieldName == this.UVFields.AddressPostalCode ||
                     fieldName == this.UVFields.AddressCountry)
            {
                // The UVFields name itself is passed to the engine, which uses it to pick which
                // address part to return.
                return this.DOCUMENT.GetAddressFieldBySource(fieldName, DataSource.Best);
            }
            else if (fieldName == this.UVFields.ZipCode)
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == this.UVFields.ZipCode)?.Value ?? string.Empty;
            }
            else if (fieldName == this.UVFields.TransactionDate)
            {
                // Transaction date and time both come from when the scan started, not from when
                // processing completed.
                return this.DOCUMENT.ScanDetails?.ScanStarted.ToShortDateString() ?? string.Empty;
            }
            else if (fieldName == this.UVFields.TransactionTime)
            {
                return this.DOCUMENT.ScanDetails?.ScanStarted.ToShortTimeString() ?? string.Empty;
            }
            else if (fieldName == this.UVFields.Result)
            {
                return this.DOCUMENT.OverriddenResult()?.OverrideResult.ToString() ?? string.Empty;
            }
            else if (fieldName == this.UVFields.HairColor)
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == this.UVFields.HairColor)?.Value ?? string.Empty;
            }
            else if (fieldName == this.UVFields.EyeColor)
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == this.UVFields.EyeColor)?.Value ?? string.Empty;
            }
            else if (fieldName == this.UVFields.Height)
            {
                // A height containing a feet mark has its dashes turned into spaces and an inch
                // mark appended, so 5'-10 becomes 5' 10". Values without an apostrophe pass
                // through unchanged.
                string returned_height = this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == this.UVFields.Height)?.Value ?? string.Empty;
                if (returned_height.Contains(@"'"))
                {
                    returned_height = returned_height.Replace("-", " ");
                    returned_height = returned_height + "\"";
                }
                return returned_height;
            }
            else if (fieldName == this.UVFields.Weight)
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == this.UVFields.Weight)?.Value ?? string.Empty;
            }
            else if (fieldName == "Discriminator Number" || fieldName == "DD Number")
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == @"DD Number" || @dd.Name == "Discriminator Number")?.Value ?? string.Empty; ;
            }
            else if (fieldName == "REAL ID Compliant" || fieldName == "DHS Compliance Type")
            {
                return this.DOCUMENT.DocumentDetails.FirstOrDefault(dd => dd.Name == @"REAL ID Compliant" || @dd.Name == "DHS Compliance Type")?.Value ?? string.Empty; ;
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns raw nullable dates for the date fields. TransactionDate and TransactionTime both
        /// return the scan start timestamp. Other names, and any exception such as one from a null
        /// DOCUMENT, give null.
        /// </summary>
        public override DateTime? GetFieldValueDate(string fieldName)
        {
            try
            {

                if (fieldName == this.UVFields.DateOfBirth)
                {
                    return this.DOCUMENT.GetDOBBySource(DataSource.Best);
                }
                else if (fieldName == this.UVFields.ExpirationDate)
                {
                    return this.DOCUMENT.GetExpirationDateBySource(DataSource.Best);
                }
                else if (fieldName == this.UVFields.IssueDate)
                {
                    return this.DOCUMENT.GetIssueDateBySource(DataSource.Best);
                }
                else if (fieldName == this.UVFields.TransactionDate)
                {
                    return this.DOCUMENT.ScanDetails?.ScanStarted;
                }
                else if (fieldName == this.UVFields.TransactionTime)
                {
                    return this.DOCUMENT.ScanDetails?.ScanStarted;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }

            return null;
        }

        /// <summary>
        /// An empty or whitespace format falls back to MM/dd/yyyy. A null date from
        /// GetFieldValueDate gives an empty string instead of a formatted value.
        /// </summary>
        public override String GetFieldValueDateString(string fieldName, string dateFormat = "")
        {
            DateTime? date = GetFieldValueDate(fieldName);
            if (date != null)
            {
                if (string.IsNullOrWhiteSpace(dateFormat))
                {
                    dateFormat = "MM/dd/yyyy";
                }
                return date.Value.ToString(dateFormat);
            }
            else
            {
                return string.Empty;
            }
        }

        public override bool HasDocument()
        {
            return this.DOCUMENT != null;
        }

        /// <summary>
        /// Unless includePassingAlerts is true, only alerts whose result is Passed are removed.
        /// Failed, Attention, Skipped and Unknown alerts are all kept.
        /// </summary>
        public override List<PalidinAlert> GetDocumentAlerts(bool includePassingAlerts)
        {
            var ret = new List<PalidinAlert>();
            var allalerts = new List<PalidinAlert>();

            allalerts = this.DOCUMENT.GetAllAlerts().ToList();

            if (!includePassingAlerts)
            {
                ret = allalerts.Where(f => f.Result != PalidinAuthResult.Passed).ToList();
            }
            else
            {
                ret = allalerts;
            }

            var scanDets = this.DOCUMENT.ScanDetails;

            return ret;
        }

        /// <summary>
        /// Returns the chip data validation entries as alerts, with no result filtering, unlike
        /// GetDocumentAlerts.
        /// </summary>
        public override List<PalidinAlert> GetDocumentChipAletrs()
        {
            var list = new List<PalidinAlert>();

            list = this.DOCUMENT.GetAllDataValidation().ToList();

            return list;
        }

        /// <summary>
        /// includePortraits is passed through to the engine. Without a document, an empty list is
        /// returned.
        /// </summary>
        public override List<BasicImage> GetAllDocumentImages(bool includePortraits)
        {
            if (this.DOCUMENT != null)
            {
                return this.DOCUMENT.AllImages(includePortraits).ToList().ToList();
            }

            return new List<BasicImage>();
        }

        /// <summary>
        /// Returns the image named Photo. If images exist but none has that name, First throws
        /// InvalidOperationException. Only an empty image list falls back to the NoPhoto resource.
        /// </summary>
        public override BasicImage PortraitImage()
        {
            var images = this.DOCUMENT.AllImages(true).ToList().ToList();

            if (images.Any())
            {
                return images.First(i => i.Name == "Photo");
            }

            // Default image
            return new BasicImage(Properties.Resources.NoPhoto, "White", "Photo");
        }

        /// <summary>
        /// Creates one PalidinDocRegion for each document detail, in engine order.
        /// </summary>
        public override List<PalidinDocRegion> GetDocumentRegions()
        {
            var list = this.DOCUMENT.DocumentDetails.ToList().Select(r => new PalidinDocRegion(r)).ToList();
            return list;
        }

        /// <summary>
        /// True only when both the class is Military_ID and the country is exactly "United States".
        /// False when there is no document.
        /// </summary>
        public override bool IsUSMilitaryId()
        {
            if (DOCUMENT == null)
            {
                return false;
            }
            return DOCUMENT.ClassificationInfo.ClassName ==
                   DocumentClassName.Military_ID
                   && DOCUMENT.ClassificationInfo.Country == "United States";
        }

        /// <summary>
        /// A type name "Driver License" with country code USA gives "Driver License (USA)". Without
        /// a document, the result is empty.
        /// </summary>
        public override string GetFullDocumentTypeString()
        {
            if (DOCUMENT != null)
            {
                return DOCUMENT.ClassificationInfo.DocumentTypeName + " (" +
                       DOCUMENT.ClassificationInfo.CountryCode + ")";
            }
            else
            {
                return string.Empty;
            }
        }

        #region Helpers

        /// <summary>
        /// Best, Mrz and Visual all map to VisualInspectionZone, while Ocr maps to
        /// MachineReadableZone. Scanner and any unlisted code become Other.
        /// </summary>
        public override PalidinDocumentDataSource MapDocumentRegionSourceToPalidin(int sourceCode)
        {

            switch ((DataSource)sourceCode)
            {
                case DataSource.Best:
                    return PalidinDocumentDataSource.VisualInspectionZone;
                case DataSource.MagStripe:
                    return PalidinDocumentDataSource.MagneticStripe;
                case DataSource.Mrz:
                    return PalidinDocumentDataSource.VisualInspectionZone;
                case DataSource.Rfid:
                    return PalidinDocumentDataSource.ContactlessChip;
                case DataSource.Barcode2D:
                    return PalidinDocumentDataSource.Barcode2D;
                case DataSource.Barcode1D:
                    return PalidinDocumentDataSource.Barcode1D;
                case DataSource.Ocr:
                    return PalidinDocumentDataSource.MachineReadableZone;
                case DataSource.Visual:
                    return PalidinDocumentDataSource.VisualInspectionZone;
                case DataSource.Scanner:
                    return PalidinDocumentDataSource.Other;
                default:
                    return PalidinDocumentDataSource.Other;
            }
        }

        #endregion

        /// <summary>
        /// Sets up the engine and waits up to 40 polls of 50 ms, about two seconds, for a license
        /// key. It then resolves the tenant id, first from QUATAVOUtility.GetTenantID and, if that
        /// leaves it empty, from the customer lookup for the engine's license key. A non-empty
        /// tenant id is saved and reloaded into TenantDetailsManager. The key parameter is
        /// returned, and it is replaced by the engine's license key only on the lookup path.
        /// </summary>
        public override string GetDocEngineKey(string key, TenantDetails details, NLog.Logger logger, string machineName, string doc_engine)
        {
            Guid tid;
            int i;

            try
            {
                tid = Guid.Empty;
                i = 0;
                this.SetupEngineSession();

                /// Wait for engine to connect
                do
                {
                    // Leaves the loop as soon as a key appears. After 40 tries it goes on with
                    // whatever LicenseKey holds, which may still be null.
                    if (engine.LicenseKey != null) break;

                    System.Threading.Thread.Sleep(50);

                    i++;
                } while (i != 40);
                try
                {
                    // A tenant id string that is not a valid Guid throws here. That failure is
                    // logged, and details.TenantId keeps its incoming value.
                    tid = Guid.Parse(QUATAVOUtility.GetTenantID());
                    details.TenantId = tid;
                    logger.Info($"[INFO] [TENANTID2] TenantID from registry: {tid} - License Key *** - Machine: {machineName} - Document Engine: VS2");
                }
                catch (Exception EE)
                {
                    logger.Log(LogLevel.Error, $"Error trying to retrieve TenandID from registry - TenantID: {tid} - Acuant License Key *** - Machine: {machineName} - Document Engine: VS2. Ex: {EE.Message} ");
                }

                // The lookup runs only when TenantId is null or Guid.Empty. With a null license
                // key, tid keeps its earlier value, usually Guid.Empty.
                if (details.TenantId == null || details.TenantId == Guid.Empty)
                {
                    key = this.engine.LicenseKey;
                    if (key != null)
                    tid = QUATAVOUtility.GetRalvaZaCustomerByDocEngineKey(key, doc_engine);

                    details.TenantId = tid;
                    logger.Info($"[INFO] [TENANTID] TenantID from endpoint: {tid} - License Key *** - Machine: {machineName} - Document Engine: VS2");
                }
                // Only a real tenant id is saved, so a failed lookup leaves the stored tenant
                // details unchanged.
                if (!(details.TenantId == null || details.TenantId == System.Guid.Empty))
                {
                    TenantDetailsManager.SavePALIDINTenantDetails(details, logger);
                    TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
                }

            }
            catch (Exception)
            {
                // Any other failure is logged with the tenant id already known to
                // TenantDetailsManager, and the incoming key is still returned.
                logger.Log(LogLevel.Error,
                    $"Error trying to retrieve TenandID from key - TenantID: {TenantDetailsManager.TenantId.GetValueOrDefault()} - License Key *** - Machine: {machineName} - Document Engine: Veridocs ");
            }

            return key;
        }

        /// <summary>
        /// Reads the engine directly, so SetupEngineSession must have run first.
        /// </summary>
        public override System.DateTime GetLicenseExpirationDate()
        {
            return engine.LicenseExpirationDate;
        }
    }
}
