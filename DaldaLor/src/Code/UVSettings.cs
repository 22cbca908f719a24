/*
 * Holds one settings profile as plain properties that Json.NET reads and writes for the settings
 * files and the server payloads. Initializers supply defaults for anything missing from the JSON,
 * including save paths read from MainForm2 statics when an instance is built. Properties marked
 * SyncSetting are copied to every profile in the group by UVSettingMgr.Save, so they act as
 * unit-wide values, while unmarked ones stay per profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using DaldaLor.Code.DocEngines;
using DaldaLor.Code.Enums;

namespace DaldaLor.Code
{
    public class UVSettings
    {
        /// <summary>
        /// Internal Use Only to turn on test options
        /// </summary>
        public string TurnOnSettingsForTests { get; set; } = "";

        /// <summary>
        /// Samples File Save Settings
        /// </summary>
        public string SampleSaveToPath { get; set; } = MainForm2.SamplesPath;
        /// <summary>
        /// Reports File Save Settings
        /// </summary>
        public string ReportSaveToPath { get; set; } = MainForm2.TransRepPath;
        /// <summary>
        /// Like the two paths above, the default comes from MainForm2 at construction, and
        /// UVSettingMgr.GetNewSettingsFile keeps all three paths from the local group over any
        /// downloaded value.
        /// </summary>
        public string ReportSaveToPathCensored { get; set; } = MainForm2.TransRepPathCensored;

        /// <summary>
        /// Both lists start empty, and UVSettingMgr.Load empties them again after reading the file.
        /// Downloads rewrite the name labels in ReportNamingElements to suit the document engine.
        /// </summary>
        public List<string> ReportNamingElements { get; set; } = new List<string>();
        public List<string> ReportNamingElementsCensored { get; set; } = new List<string>();

        public string PdfPassword { get; set; } = string.Empty;
        public List<CustomField> CustomFields { get; set; } = new List<CustomField>();

        public UVSettings() { }

        /// <summary>
        /// Turns each dictionary in objs into a CustomField by reflection. Each key must name a
        /// public property of CustomField, and null values are skipped so the property keeps its
        /// default. A value whose runtime type name contains "List" is treated as an ArrayList
        /// whose items are cast to strings. An unknown key makes GetProperty return null and
        /// SetValue throw, and a non-dictionary item throws InvalidCastException in the foreach.
        /// </summary>
        private List<CustomField> BuildCustomFields(ArrayList objs)
        {
            List<CustomField> output = new List<CustomField>();

            foreach (Dictionary<string, object> o in objs)
            {
                CustomField customField = new CustomField();

                foreach (KeyValuePair<string, object> g in o)
                {
                    if (g.Value != null)
                    {
                        if (!g.Value.GetType().Name.Contains("List"))
                        {
                            customField.GetType().GetProperty(g.Key).SetValue(customField, g.Value, null);
                        }
                        else
                        {
                            var val = ((ArrayList)g.Value).Cast<string>().ToList();
                            customField.GetType().GetProperty(g.Key).SetValue(customField, val, null);
                        }
                    }
                }
                output.Add(customField);
            }
            return output;
        }

        public string ProfileDescription { get; set; }

        /// <summary>
        /// UVSettingMgr.Save copies properties marked SyncSetting to every profile, so changing
        /// AllowAnyUserToModify on one profile and saving changes it on all of them.
        /// </summary>
        [SyncSetting] public bool AllowAnyUserToModify { get; set; }
        [SyncSetting] public int? AutoClearTransactionResult { get; set; }
        [SyncSetting] public bool EnableAutoClearTransactionResult { get; set; }
        [SyncSetting] public bool EnableContactlessChipCapture { get; set; }
        [SyncSetting] public bool? EnableDuplexCapture { get; set; }
        [SyncSetting] public bool PromptRetryOnScanFail { get; set; }
        [SyncSetting] public bool LaunchAtWindowsStartup { get; set; }
        /// <summary>
        /// Properties without SyncSetting, from here through FailImagesForTests, keep a separate
        /// value in each profile.
        /// </summary>
        public HistoryLevel TransactionHistorySaveLevel { get; set; }
        public bool DoHistoryPurge { get; set; }
        public int? TransactionHistoryRange { get; set; }
        public EnumRangeType TransactionHistoryRangeType { get; set; }
        public int ScannerUsageThreshold { get; set; }
        /// <summary>
        /// It is nullable, so a file without this key leaves it null; the health check reads it
        /// from SettingsManager.SETTINGS and sends it as AutoupdatesEnabled.
        /// </summary>
        public bool? EnableAutoUpdate { get; set; }
        public EnumUVFields HistoryFields { get; set; }
        /// <summary>
        /// Kept from the local group when a server file is applied, and reported by the health
        /// check, which sends "Scanner not detected" when it is null or empty.
        /// </summary>
        public string ScannerSerialNo { get; set; }
        public bool FailImagesForTests { get; set; }

        [SyncSetting] public int AuthenticationSensitivity { get; set; }
        [SyncSetting] public EnumStatusSetting ReportAttentionResultsAsPassOrFail { get; set; }
        [SyncSetting] public bool ShowPassAuthInDetails { get; set; }
        [SyncSetting] public bool CheckRealID { get; set; }
        [SyncSetting] public bool CheckLimitedTerm { get; set; }
        [SyncSetting] public bool AcceptExpiredId { get; set; }
        [SyncSetting] public int? ExpiredIdAcceptRange { get; set; }
        [SyncSetting] public EnumRangeType ExpiredIdAcceptRangeType { get; set; }
        [SyncSetting] public bool ReportExpiringId { get; set; }
        [SyncSetting] public int? ExpiringIdReportRange { get; set; }
        [SyncSetting] public EnumRangeType ExpiringIdReportRangeType { get; set; }
        [SyncSetting] public EnumSettingsFilters ExpiringIdReportStatusValue { get; set; }
        [SyncSetting] public bool SamplePurgeToggle { get; set; }
        [SyncSetting] public String PurgeDocsSampleTimeLapse { get; set; }
        [SyncSetting] public int PurgeDocsSampleTimeNum { get; set; }
        [SyncSetting] public bool TransactionPurgeToggle { get; set; }
        [SyncSetting] public String PurgeDocsTransactionTimeLapse { get; set; }
        [SyncSetting] public int PurgeDocsTransactionTimeNum { get; set; }

        [SyncSetting] public bool ReportOnAgeLimit { get; set; }
        [SyncSetting] public int? ReportAgeLimitValue { get; set; }
        [SyncSetting] public EnumSettingsFilters ReportAgeAsStatus { get; set; }

        [SyncSetting] public bool EnablePopup { get; set; }
        [SyncSetting] public EnumEventSetting PopupEventTrigger { get; set; }
        [SyncSetting] public int? PopupAutoHideDuration { get; set; }

        public EnumUVFields SelectedDisplayFields { get; set; }
        public EnumUVFields SelectedReportFields { get; set; }

        [SyncSetting] public bool EnableSampleCollection { get; set; }
        [SyncSetting] public bool SampleAutoCollect { get; set; }
        [SyncSetting] public EnumSettingsFilters SampleFilters { get; set; }

        /// <summary>
        /// The report collection flags are per profile, unlike the sample collection flags above,
        /// which carry SyncSetting.
        /// </summary>
        public bool EnableReportCollection { get; set; }
        public bool EnableReportCollectionCensored { get; set; }
        public bool ReportAutoCollect { get; set; }
        public bool ReportAutoCollectCensored { get; set; }

        public EnumSettingsFilters ReportFilters { get; set; }
        public bool UseEncryptedPDF { get; set; }
    }
}
