/*
 * Drives an AssureID SDK session for the program: it subscribes to the reader's events, keeps the
 * last processed document and transaction, and answers the document queries from them. A scan runs
 * from insertion, through an optional flip dialog, to processing. There the document is stored,
 * profile and custom field prompts may be shown on the UI thread, and MainForm2 is told the result
 * is ready. Field reads go through DocumentExtensions, and the result goes through
 * RuleOverrideResult and the settings rules. GetDocumentEFFields, GetFieldValueBytes,
 * GetDocumentAlerts and SaveSample read DOCUMENT directly and need a processed document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AssureTec.AssureID.SDK;
using AssureTec.AssureID.SDK.TransactionDocument;
using NLog;
using DaldaLor.Code.DataAccess;
using DaldaLor.Code.DocEngines.AssureId;
using DaldaLor.Code.Entities;
using DaldaLor.Code.Enums;
using DaldaLor.Code.NewModels;
using DaldaLor.Forms;
using DaldaLor.Presenters;
using DaldaLor.Utils;
using Document = AssureTec.AssureID.SDK.TransactionDocument.Document;

namespace DaldaLor.Code.DocEngines
{
    /// <summary>
    /// Adapts the AssureID SDK session to IDocEngine, as Veridocs does for the engine SDK.
    /// DOCUMENT and TRANSACTION hold the latest processed document until ClearCompletedDocument.
    /// </summary>
    public class Sentinel : IDocEngine
    {
        /// <summary>
        /// The one SDK session of this instance; OpenSession, CloseSession and the event
        /// subscriptions all act on it.
        /// </summary>
        private readonly AssureIDSession session = new AssureIDSession();
        /// <summary>
        /// Set on the first SetupEngineSession call and never cleared, so later calls, including
        /// ones after UnsubscribeEngineSession, neither resubscribe nor reopen the reader.
        /// </summary>
        private bool sessionSetUp = false;
        /// <summary>
        /// Replaced on each processed scan and nulled by ClearCompletedDocument; the query members
        /// read this shared value.
        /// </summary>
        protected Document DOCUMENT;
        /// <summary>
        /// Set and cleared together with DOCUMENT; the transaction fields and the scan id for the
        /// result come from it, so it must not be null while DOCUMENT is set.
        /// </summary>
        private TransactionInfo TRANSACTION;
        private MainForm2 MAIN { get; set; }
        private Logger logger { get; set; }
        private MainPresenter PRESENTER { get; set; }

        /// <summary>
        /// A new PalidinFields on each access; its names are constants, so comparisons against them
        /// stay stable.
        /// </summary>
        public override PalidinFields UVFields => new PalidinFields();

        /// <summary>
        /// Also a new instance per access; the class has no fields, so nothing is lost between
        /// accesses.
        /// </summary>
        public override DocumentSettingsBehaviors DocumentSettingsBehaviors =>
            new DocumentSettingsBehaviors();

        /// <summary>
        /// Sends the scanner serial number line from RefreshReaderStatus.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("PALIDIN-Desktop");

        public override enumEngines EngineType { get; } = enumEngines.Sentinel;

        /// <summary>
        /// Only stores the form, presenter and logger; no session is opened until
        /// SetupEngineSession runs.
        /// </summary>
        public Sentinel(MainForm2 mainForm, MainPresenter P)
        {
            this.MAIN = mainForm;
            this.PRESENTER = P;
            this.logger = LogManager.GetLogger("file");
        }

        /// <summary>
        /// Subscribes once per instance and opens the reader. A deactivated unit gets no handlers,
        /// so its scans never reach this class.
        /// </summary>
        public override void SetupEngineSession()
        {
            if (sessionSetUp) return;
            // The flag is set before subscribing and opening, so a failing Open is not retried by
            // a second call.
            sessionSetUp = true;
            // A deactivated unit still gets duplex set and the session opened; only the handlers
            // are left off.
            if (MAIN.DeactivateUnit == false)
            {
                session.ReaderStatusChanged += Session_ReaderStatusChanged;
                session.DocumentInserted += Session_DocumentInserted;
                session.SecondSideNeeded += Session_DocumentFlip;
                session.DocumentProcessed += Session_DocumentProcessed;
            }
            // Applied before Open on the first setup only; a later settings change does not reach
            // the session through this method.
            session.DuplexEnabled = (SettingsManager.SETTINGS.EnableDuplexCapture == true);
            OpenSession();
        }

        public override void UnsubscribeEngineSession()
        {
            // Removes the same four handlers that setup adds; the session itself stays open.
            session.ReaderStatusChanged -= Session_ReaderStatusChanged;
            session.DocumentInserted -= Session_DocumentInserted;
            session.SecondSideNeeded -= Session_DocumentFlip;
            session.DocumentProcessed -= Session_DocumentProcessed;
        }

        public override void OpenSession()
        {
            session.Open();
        }

        public override void CloseSession()
        {
            session.Close();
        }

        public override void RestServ()
        {
            // Closes and reopens this session; the service process is not touched.
            StopServ();
            StartServ();
        }

        public override void StartServ()
        {
            OpenSession();
        }

        public override void StopServ()
        {
            CloseSession();
        }

        /// <summary>
        /// Shown modally through Invoke, so the reader waits for the answer; the form is created
        /// once and reused, as in Veridocs.
        /// </summary>
        private void Session_DocumentFlip(object sender, EventArgs e)
        {
            try
            {
                logger.Debug("Session_DocumentFlip");
                MAIN.Invoke(new MethodInvoker(() =>
                {
                    // The flip form and its two handlers are created once, so repeated flips reuse
                    // one form without stacking handlers.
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

                    MAIN.DocumentFlipForm.ShowDialog(MAIN);
                }));
            }
            catch (Exception ex)
            {
                // Any failure, including one from Invoke, is shown on the status bar and not
                // rethrown into the SDK.
                MAIN.ShowStatusBarMessage(ex.Message);
            }
        }

        private void Session_DocumentInserted(object sender, EventArgs e)
        {
            logger.Debug("Session_DocumentInserted");
            // Answers are reset on every insertion, so the custom field prompts of this scan start
            // empty.
            Program.CustomFieldAnswers = new List<CustomFieldAnswer>();
            MAIN.ShowMainFormMessage("Now scanning a document...");
            MAIN.ShowMainTab();
            // Only the Inserted trigger restores the window here; Classified and Completed restore
            // it in Session_DocumentProcessed.
            if (SettingsManager.SETTINGS.EnablePopup &&
                SettingsManager.SETTINGS.PopupEventTrigger == EnumEventSetting.Inserted)
            {
                MAIN.Restore();
            }
        }

        /// <summary>
        /// DOCUMENT is assigned before any UI work so that the prompts and HandleResultReady read
        /// this scan's document.
        /// </summary>
        private void Session_DocumentProcessed(object sender, DocumentProcessedEventArgs e)
        {
            logger.Debug("Session_DocumentProcessed start");
            DOCUMENT = e.Document;
            TRANSACTION = e.Transaction;
            // A flip form left open is hidden, not closed, so Session_DocumentFlip can show it
            // again.
            MAIN.Invoke(new MethodInvoker(() =>
            {
                if (MAIN.DocumentFlipForm != null)
                {
                    MAIN.DocumentFlipForm.Hide();
                }
            }));

            MAIN.ShowStatusBarMessage(string.Empty);
            MAIN.ShowMainFormMessage("Processing Complete.");

            if (SettingsManager.SETTINGS.EnablePopup &&
                (SettingsManager.SETTINGS.PopupEventTrigger == EnumEventSetting.Classified ||
                 SettingsManager.SETTINGS.PopupEventTrigger == EnumEventSetting.Completed))
            {
                MAIN.Restore();
            }

            // The profile chooser appears only when more than one profile exists, and blocks this
            // handler until it closes.
            if (UVDBMgr.GetProfileList().Count() > 1)
            {
                var chooseProfileForm = new FrmChooseProfile();
                chooseProfileForm.StartPosition = FormStartPosition.CenterParent;
                MAIN.Invoke(new MethodInvoker(() =>
                {
                    chooseProfileForm.ShowDialog(MAIN);
                }));
            }

            // The close handler of the custom field form takes over result handling.
            if (SettingsManager.SETTINGS.CustomFields.Any(f => f.Enabled == true))
            {
                // Only the first enabled custom field is handed to the form.
                var customFieldForm = new FrmCustomField(MAIN, SettingsManager.SETTINGS.CustomFields.FirstOrDefault(a => a.Enabled == true));
                customFieldForm.FormClosed += MAIN.HandleCustomFieldFormClose;
                MAIN.Invoke(new MethodInvoker(() =>
                {
                    customFieldForm.ShowDialog(MAIN);
                }));

                return;
            }

            // Reached only when no custom field is enabled.
            MAIN.HandleResultReady();
        }

        private void Session_ReaderStatusChanged(object sender, bool connected)
        {
            // The connected flag is ignored; RefreshReaderStatus asks the session itself.
            RefreshReaderStatus();
        }

        public override void CancelDocumentFlip()
        {
            // After cancelling, the main tab is shown and the shared DocumentCancelledFlip flag is
            // raised for whatever reads EngineSettingsManager.
            session.CancelFlip();
            MAIN.ShowMainTab();
            EngineSettingsManager.DocumentCancelledFlip = true;
        }

        public override void ContinueAfterFlip()
        {
            session.ContinueAfterFlip();
        }

        /// <summary>
        /// True when the document is expired; an undated document counts as not expired.
        /// </summary>
        public override bool ValidateExpDate()
        {
            return GetFieldValueDate(UVFields.ExpirationDate) < DateTime.Now;
        }

        public override void ClearCompletedDocument()
        {
            // Both are cleared together; afterwards HasDocument is false and the field queries
            // return empty values.
            DOCUMENT = null;
            TRANSACTION = null;
        }

        public override bool CheckForWIS1000()
        {
            // This engine never reports that check as present.
            return false;
        }

        public override string GetEngineName()
        {
            return "sentinel";
        }

        public override string GetEngineLibraryVersion()
        {
            return session.LibraryVersion.ToString();
        }

        public override string GetEngineServiceVersion()
        {
            return session.ServiceVersion;
        }

        public override string GetLicenseKey()
        {
            return session.LicenseInfo.LicenseKey;
        }

        public override DateTime GetLicenseExpirationDate()
        {
            return session.LicenseInfo.MaintenanceExpirationDate;
        }

        /// <summary>
        /// Library major version 0 means no AssureID library is connected, as in MainForm2.
        /// </summary>
        public override string GetEngineVersionLabels()
        {
            if (session.LibraryVersion.Major == 0)
            {
                return "Engine  v. " + GetEngineServiceVersion() + " |  PALIDIN v." + Program.RELEASE_VERSION +
                       "  |    DOC AUTH ENGINE OFFLINE, PLEASE TURN ON YOUR ENGINE AND RESTART THE APP   |   Device: " + Environment.MachineName;
            }

            // An expired licence is shown as text instead of a date; the date uses the current
            // culture's default format.
            var licenseExpiration = GetLicenseExpirationDate() < DateTime.Now ? "LICENSE EXPIRED!" : GetLicenseExpirationDate().ToString();
            return "Engine  v. " + GetEngineServiceVersion() + "    Library v. " + GetEngineLibraryVersion() +
                   "    PALIDIN v." + Program.RELEASE_VERSION + "             " +
                   $"Lic. Expiration: {licenseExpiration}" + "                    Device: " + Environment.MachineName;
        }

        public override PalidinAuthResult MapResultCodeToPalidin(int engineResult)
        {
            // Each SDK result maps to the member of the same name; any other code gives Unknown.
            switch (engineResult)
            {
                case (int)AuthenticationResult.Passed:
                    return PalidinAuthResult.Passed;
                case (int)AuthenticationResult.Failed:
                    return PalidinAuthResult.Failed;
                case (int)AuthenticationResult.Skipped:
                    return PalidinAuthResult.Skipped;
                case (int)AuthenticationResult.Caution:
                    return PalidinAuthResult.Caution;
                case (int)AuthenticationResult.Attention:
                    return PalidinAuthResult.Attention;
                default:
                    return PalidinAuthResult.Unknown;
            }
        }

        public override PalidinAuthResult MapResultCodeToPalidinAlerts(int engineResult)
        {
            // Alerts use the document result mapping unchanged.
            return MapResultCodeToPalidin(engineResult);
        }

        public override PalidinAuthResult MapResultCodeToPalidin(string strResult)
        {
            // This Enum.Parse overload is case-sensitive and throws ArgumentException for text
            // that names no member; "Failed" gives PalidinAuthResult.Failed.
            return (PalidinAuthResult)Enum.Parse(typeof(PalidinAuthResult), strResult);
        }

        /// <summary>
        /// Shows the engine's version labels and the reader's state; the serial number is logged
        /// and kept on each connect.
        /// </summary>
        public override void RefreshReaderStatus()
        {
            // Labels are refreshed on every status change, even with no reader.
            MAIN.SetEngineVersionLabels();
            if (!session.ReaderConnected)
            {
                MAIN.ShowScannerStatusMessage("Scanner Status : No scanner detected.");
                return;
            }
            MAIN.ShowScannerStatusMessage("Scanner Status : Ready");
            MAIN.ShowMainFormMessage("Insert a document to begin scanning.");

            // Each connected status change logs the serial number and saves the settings, even
            // when the number is unchanged.
            var serialNumber = session.ReaderSerialNumber;

            dataDog.LogInfo($"[SERIAL NUMBER] [SerialNo: {serialNumber}] [UnitId: {LicenseSettings.GlobalUnitId}] [UnitName: {Environment.MachineName}] Scanner detected.");

            SettingsManager.TOPSETTINGS.ScannerSerialNo = serialNumber;
            UVSettingMgr.Save(SettingsManager.SETTINGS, true);
        }

        public override bool DocumentHasChip()
        {
            // A document counts as chipped when any of its fields was read from the chip.
            return DOCUMENT != null && DOCUMENT.Fields.Any(f => f.DataSource == DataSource.Chip);
        }

        public override bool GetIsSampleAvailable()
        {
            // Sampling needs automatic sample collection on and a processed document; if either is
            // lacking, no sample is offered.
            return SettingsManager.SETTINGS.SampleAutoCollect && DOCUMENT != null;
        }

        public override void SaveSample(Stream fileStream)
        {
            // Needs DOCUMENT set; the caller owns the stream.
            DOCUMENT.SaveSample(fileStream);
        }

        public override void SaveSampleManual(string fileName)
        {
            // FileMode.Create replaces an existing file of that name, and FileShare.None keeps
            // others from opening it while the sample is written.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveSample(stream);
            }
        }

        public override RuleOverrideResult GetOverriddenResult()
        {
            // The transaction id is passed as the scan id, and text that is not a Guid leaves
            // Guid.Empty for the locator; with no document the result is null.
            return DOCUMENT?.OverriddenResult(TRANSACTION.Id);
        }

        public override bool InsertTransaction(HistoryLevel? level,
            EnumUVFields customFields, List<CustomFieldAnswer> customFieldAnswers)
        {
            // Without a document there is nothing to store, and the call reports success.
            if (DOCUMENT == null)
            {
                return true;
            }

            // Redaction data is looked up only when censored report collection is on.
            if (SettingsManager.SETTINGS.ReportAutoCollectCensored ||
                SettingsManager.SETTINGS.EnableReportCollectionCensored)
            {
                var DocumentRedactedDataAccess = new DocumentRedactedDataAccess(BaseSettingsManager.DOCUMENT_REDACTED_URI);
                // The document type string is stored on RedactionHelper before the lookup, so both
                // static values describe this scan.
                RedactionHelper.IdTypeString = GetFullDocumentTypeString();
                RedactionHelper.Coordinates = DocumentRedactedDataAccess.GetDocCoordinates(QUATAVOUtility.GetZENVILIXUnitKey(), GetFieldValue(UVFields.IssuingStateCode), GetEngineName(), RedactionHelper.IdTypeString);
            }
            if (EnterpriseInfo.DMVCheckEnabled == true)
            {
                // The DMV copy is always built at Detailed level, whatever level the caller
                // passed.
                EnterpriseInfo.Dmv_transaction = new HistoryDocument(DOCUMENT, TRANSACTION, HistoryLevel.Detailed, customFields, customFieldAnswers);

                // The state is read from the holder's address, not from the issuing state.
                EnterpriseInfo.ZenvilixStateId = GetFieldValue(UVFields.AddressState);
            }

            // At Count level nothing is written to the database and the call reports success.
            return level == HistoryLevel.Count || UVDBMgr.InsertTransaction(new HistoryDocument(DOCUMENT, TRANSACTION, level, customFields, customFieldAnswers));
        }

        public override List<PalidinResultField> GetDocumentFields()
        {
            var ret = new List<PalidinResultField>();
            if (DOCUMENT != null)
            {
                // Each field keeps the SDK's data source name as text; with no document the list
                // is empty.
                ret.AddRange(DOCUMENT.Fields.Select(f => new PalidinResultField { DisplayName = f.Name, DataSource = f.DataSource.ToString(), Value = f.Value }));
            }
            return ret;
        }

        /// <summary>
        /// The chip's data groups (fields read from the chip under a UVGlobals section name).
        /// </summary>
        public override IEnumerable<string> GetDocumentEFFields()
        {
            // Needs a processed document. Example: a chip field named N whose section name is S
            // gives "N S", and repeats collapse through Distinct.
            return DOCUMENT.Fields.Where(f => f.DataSource == DataSource.Chip && UVGlobals.ChipDataSections.ContainsKey(f.Name))
                .Select(f => f.Name + " " + UVGlobals.ChipDataSections[f.Name]).Distinct();
        }

        public override byte[] GetFieldValueBytes(string name)
        {
            var value = DOCUMENT.Fields.FirstOrDefault(f => f.Name == name)?.Value;
            // A field that is absent gives an empty array, otherwise the UTF-8 bytes of its text.
            return value == null ? new byte[0] : Encoding.UTF8.GetBytes(value);
        }

        public override string GetDocumentTypeName()
        {
            return DOCUMENT?.DocumentInfo.DocumentType.Name ?? string.Empty;
        }

        public override string GetDocumentTypeIssue()
        {
            return DOCUMENT?.DocumentInfo.DocumentType.Issue ?? string.Empty;
        }

        /// <summary>
        /// Transaction date and time come from the transaction, the result from the override
        /// rules, and every other field from the document.
        /// </summary>
        public override string GetFieldValue(string fieldName)
        {
            if (DOCUMENT == null)
            {
                return string.Empty;
            }
            else if (fieldName == UVFields.TransactionDate)
            {
                // Both transaction values use the current culture's short date and time patterns.
                return TRANSACTION.Timestamp.ToShortDateString();
            }
            else if (fieldName == UVFields.TransactionTime)
            {
                return TRANSACTION.Timestamp.ToShortTimeString();
            }
            else if (fieldName == UVFields.Result)
            {
                // The result is recomputed through the settings rules on every call, so it can
                // differ from the SDK's own result.
                return GetOverriddenResult().OverrideResult.ToString();
            }
            else if (fieldName == UVFields.Height)
            {
                // Feet notation is reformatted: "5'-10" becomes "5' 10\"".
                string height = DOCUMENT.GetFieldValue(fieldName);
                return height.Contains("'") ? height.Replace("-", " ") + "\"" : height;
            }
            return DOCUMENT.GetFieldValue(fieldName);
        }

        public override DateTime? GetFieldValueDate(string fieldName)
        {
            if (DOCUMENT == null)
            {
                return null;
            }
            if (fieldName == UVFields.TransactionDate || fieldName == UVFields.TransactionTime)
            {
                // Either transaction name gives the full timestamp, date and time together.
                return TRANSACTION.Timestamp;
            }
            // Other names go through DocumentExtensions, which returns dates only for the issue,
            // expiry and birth fields.
            return DOCUMENT.GetFieldValueDate(fieldName);
        }

        public override string GetFieldValueDateString(string fieldName, string dateFormat = "")
        {
            DateTime? date = GetFieldValueDate(fieldName);
            if (date == null)
            {
                return string.Empty;
            }
            // The default format gives a two-digit month and day and a four-digit year; "/" is
            // replaced by the current culture's date separator.
            return date.Value.ToString(string.IsNullOrWhiteSpace(dateFormat) ? "MM/dd/yyyy" : dateFormat);
        }

        public override bool HasDocument()
        {
            return DOCUMENT != null;
        }

        /// <summary>
        /// Passing alerts are dropped unless requested.
        /// </summary>
        public override List<PalidinAlert> GetDocumentAlerts(bool includePassingAlerts)
        {
            // The SDK alert name fills both Name and DisplayName; the filter works on the mapped
            // result, so only alerts mapped to Passed are dropped.
            return DOCUMENT.Alerts.Select(a => new PalidinAlert
            {
                Name = a.Name,
                DisplayName = a.Name,
                Description = a.Description,
                Disposition = a.Disposition,
                Result = MapResultCodeToPalidinAlerts((int)a.Result)
            }).Where(a => includePassingAlerts || a.Result != PalidinAuthResult.Passed).ToList();
        }

        public override List<PalidinAlert> GetDocumentChipAletrs()
        {
            // This engine returns no separate chip alerts.
            return new List<PalidinAlert>();
        }

        public override List<BasicImage> GetAllDocumentImages(bool includePortraits)
        {
            // Every call decodes new bitmaps from the document data.
            return DOCUMENT?.AllImages(includePortraits).ToList() ?? new List<BasicImage>();
        }

        public override BasicImage PortraitImage()
        {
            // Decodes all images to find the portrait; with none, a white-light placeholder named
            // as the photo side is returned.
            return GetAllDocumentImages(true).FirstOrDefault(i => i.Name == DocumentImage.Photo)
                   ?? new BasicImage(Properties.Resources.NoPhoto, "White", DocumentImage.Photo);
        }

        public override List<PalidinDocRegion> GetDocumentRegions()
        {
            // This engine returns no regions.
            return new List<PalidinDocRegion>();
        }

        public override bool IsUSMilitaryId()
        {
            // Both the type of issue and the issuing state name must match exactly.
            return DOCUMENT != null && DOCUMENT.DocumentInfo.DocumentType.TypeOfIssue == "Military ID" &&
                   GetFieldValue(UVFields.IssuingStateName) == "United States";
        }

        public override string GetFullDocumentTypeString()
        {
            if (DOCUMENT == null)
            {
                return string.Empty;
            }
            return DOCUMENT.DocumentInfo.DocumentType.Name + " (" + DOCUMENT.DocumentInfo.DocumentType.Issue + ")";
        }

        public override PalidinDocumentDataSource MapDocumentRegionSourceToPalidin(int sourceCode)
        {
            // The int is cast to the SDK's DataSource; None maps to Unknown, and any unlisted
            // value, including numbers outside the enum, maps to Other.
            switch ((DataSource)sourceCode)
            {
                case DataSource.VIZ:
                    return PalidinDocumentDataSource.VisualInspectionZone;
                case DataSource.MRZ:
                    return PalidinDocumentDataSource.MachineReadableZone;
                case DataSource.Barcode1D:
                    return PalidinDocumentDataSource.Barcode1D;
                case DataSource.Barcode2D:
                    return PalidinDocumentDataSource.Barcode2D;
                case DataSource.Magnetic:
                    return PalidinDocumentDataSource.MagneticStripe;
                case DataSource.Chip:
                    return PalidinDocumentDataSource.ContactlessChip;
                case DataSource.None:
                    return PalidinDocumentDataSource.Unknown;
                default:
                    return PalidinDocumentDataSource.Other;
            }
        }

        /// <summary>
        /// Sets up the session, then takes the tenant from the registry, else from the licence
        /// key. Tenant details are saved only when a tenant results.
        /// </summary>
        public override string GetDocEngineKey(string key, TenantDetails details, NLog.Logger logger, string machineName, string doc_engine)
        {
            try
            {
                // Setup runs only once per instance, so a repeated call only looks the tenant up.
                this.SetupEngineSession();
                try
                {
                    // Guid.Parse throws on null, empty or malformed registry text; the catch logs
                    // it and leaves TenantId as it was.
                    details.TenantId = Guid.Parse(QUATAVOUtility.GetTenantID());
                    logger.Info($"[INFO] [TENANTID2] TenantID from registry: {details.TenantId} - License Key *** - Machine: {machineName} - Document Engine: {doc_engine}");
                }
                catch (Exception EE)
                {
                    logger.Log(LogLevel.Error, $"Error trying to retrieve TenandID from registry - Machine: {machineName} - Document Engine: {doc_engine}. Ex: {EE.Message} ");
                }

                if (details.TenantId == null || details.TenantId == Guid.Empty)
                {
                    // Only on this path is the caller's key replaced by the licence key, and that
                    // is the key returned.
                    key = GetLicenseKey();
                    if (key != null)
                        details.TenantId = QUATAVOUtility.GetRalvaZaCustomerByDocEngineKey(key, doc_engine);
                    logger.Info($"[INFO] [TENANTID] TenantID from endpoint: {details.TenantId} - License Key *** - Machine: {machineName} - Document Engine: {doc_engine}");
                }
                // Details are saved and read back only when a tenant id was found.
                if (!(details.TenantId == null || details.TenantId == Guid.Empty))
                {
                    TenantDetailsManager.SavePALIDINTenantDetails(details, logger);
                    TenantDetailsManager.TenantDetails = TenantDetailsManager.GetPALIDINTenantDetails();
                }
            }
            catch (Exception)
            {
                // Any failure, such as one in setup or saving, is logged, and the key is returned
                // as it stood.
                logger.Log(LogLevel.Error,
                    $"Error trying to retrieve TenandID from key - TenantID: {TenantDetailsManager.TenantId.GetValueOrDefault()} - License Key *** - Machine: {machineName} - Document Engine: {doc_engine} ");
            }
            return key;
        }
    }
}
