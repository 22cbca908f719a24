/*
 * Configuration model: UVSettings carries report naming, PDF, custom-field, ID expiry, age, purge,
 * popup, sample and report-collection options, and CustomField describes one user-entered field
 * with length, character and regex rules. Many UVSettings properties carry the SyncSetting marker
 * declared at the end, which has no members and can only be detected by reflection.
 * BuildCustomFields turns a list of loosely typed dictionaries into CustomField objects by
 * matching each key to a property name and setting it through reflection. ScanProfile and
 * UploadSettingsResponse are small standalone shapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace PalidinMiddleWare.Models
{
    public class UVSettings
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a newly built instance can be read
        /// without a null check.
        /// </summary>
        public string TurnOnSettingsForTests { get; set; } = "";
        /// <summary>
        /// Both naming lists start empty rather than null, so callers can add to them or enumerate
        /// them on a new instance without a null check.
        /// </summary>
        public List<string> ReportNamingElements { get; set; } = new List<string>();
        public List<string> ReportNamingElementsCensored { get; set; } = new List<string>();
        public string PdfPassword { get; set; } = string.Empty;

        /// <summary>
        /// Starts as an empty list; BuildCustomFields produces the same element type from raw
        /// dictionaries.
        /// </summary>
        public List<CustomField> CustomFields { get; set; } = new List<CustomField>();

        /// <summary>
        /// Parameterless constructor keeps the type creatable by serializers and object
        /// initializers; every default comes from the property initializers.
        /// </summary>
        public UVSettings()
        {

        }

        /// <summary>
        /// Builds one CustomField per element of objs. Each element must be a string-keyed
        /// dictionary, or the foreach cast throws. Each key must name a CustomField property
        /// exactly, or GetProperty returns null and SetValue throws. Keys with null values are
        /// skipped and keep the property's default, so MinFieldLength sent as null stays 1.
        /// Example: {FieldName:"Badge", Required:true} yields a field with those two set and
        /// everything else at its default.
        /// </summary>
        List<CustomField> BuildCustomFields(ArrayList objs)
        {
            List<CustomField> fields = new List<CustomField>();

            foreach (Dictionary<string, object> o in objs)
            {
                CustomField field = new CustomField();
                foreach (var prop in o)
                {
                    if (prop.Value != null)
                    {
                        // Values whose runtime type name contains "List", such as ArrayList, take
                        // the list branch. Scalars are assigned as they are, so their runtime type
                        // must already match the property type or SetValue throws.
                        if (!prop.Value.GetType().Name.Contains("List"))
                        {

                            field.GetType().GetProperty(prop.Key).SetValue(field, prop.Value, null);
                        }
                        else
                        {
                            // The list branch expects an ArrayList of strings: Cast<string> throws
                            // on any non-string element. The copy is made a List<string> because
                            // that is the type of UnsupportedCharacters, the only list property on
                            // CustomField.
                            ArrayList arr = (ArrayList)prop.Value;

                            List<string> arrList = arr.Cast<string>().ToList();
                            field.GetType().GetProperty(prop.Key).SetValue(field, arrList, null);
                        }
                    }

                }
                fields.Add(field);
            }

            return fields;
        }

        public string ProfileDescription { get; set; }
        /// <summary>
        /// Properties tagged SyncSetting can be told apart by reflection from untagged ones such as
        /// ProfileDescription and the history, scanner and report path settings.
        /// </summary>
        [PalidinMiddleWare.Models.SyncSetting]
        public bool AllowAnyUserToModify { get; set; }

        /// <summary>
        /// Nullable, so an unset count stays distinct from zero; the
        /// EnableAutoClearTransactionResult flag is stored separately from it.
        /// </summary>
        [PalidinMiddleWare.Models.SyncSetting]
        public int? AutoClearTransactionResult { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool EnableAutoClearTransactionResult { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool EnableContactlessChipCapture { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public bool? EnableDuplexCapture { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public bool PromptRetryOnScanFail { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public bool LaunchAtWindowsStartup { get; set; }
        /// <summary>
        /// None of the history, scanner and test properties in this block carry the SyncSetting
        /// marker.
        /// </summary>
        public HistoryLevel TransactionHistorySaveLevel { get; set; }
        public bool DoHistoryPurge { get; set; }
        public int? TransactionHistoryRange { get; set; }
        public EnumRangeType TransactionHistoryRangeType { get; set; }
        public int ScannerUsageThreshold { get; set; }
        public bool? EnableAutoUpdate { get; set; }
        public EnumUVFields HistoryFields { get; set; }
        public string ScannerSerialNo { get; set; }
        public bool FailImagesForTests { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public int AuthenticationSensitivity { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumStatusSetting ReportAttentionResultsAsPassOrFail { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool ShowPassAuthInDetails { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool CheckRealID { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool CheckLimitedTerm { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool AcceptExpiredId { get; set; }

        /// <summary>
        /// Each nullable range count sits beside an EnumRangeType property, as
        /// ExpiringIdReportRange and TransactionHistoryRange also do.
        /// </summary>
        [PalidinMiddleWare.Models.SyncSetting]
        public int? ExpiredIdAcceptRange { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumRangeType ExpiredIdAcceptRangeType { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool ReportExpiringId { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public int? ExpiringIdReportRange { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumRangeType ExpiringIdReportRangeType { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumSettingsFilters ExpiringIdReportStatusValue { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool SamplePurgeToggle { get; set; }

        /// <summary>
        /// The purge lapse is a free-form string, while its paired count is a non-nullable int that
        /// defaults to 0.
        /// </summary>
        [PalidinMiddleWare.Models.SyncSetting]
        public string PurgeDocsSampleTimeLapse { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public int PurgeDocsSampleTimeNum { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool TransactionPurgeToggle { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public string PurgeDocsTransactionTimeLapse { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public int PurgeDocsTransactionTimeNum { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool ReportOnAgeLimit { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public int? ReportAgeLimitValue { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public EnumSettingsFilters ReportAgeAsStatus { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool EnablePopup { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumEventSetting PopupEventTrigger { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public int? PopupAutoHideDuration { get; set; }
        /// <summary>
        /// Shares the EnumUVFields type with HistoryFields, and like it carries no SyncSetting
        /// marker.
        /// </summary>
        public EnumUVFields SelectedDisplayFields { get; set; }
        public EnumUVFields SelectedReportFields { get; set; }
        [PalidinMiddleWare.Models.SyncSetting]
        public bool EnableSampleCollection { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public bool SampleAutoCollect { get; set; }

        [PalidinMiddleWare.Models.SyncSetting]
        public EnumSettingsFilters SampleFilters { get; set; }
        public string SampleSaveToPath { get; set; }
        public bool EnableReportCollection { get; set; }
        public bool EnableReportCollectionCensored { get; set; }
        public bool ReportAutoCollect { get; set; }
        public bool ReportAutoCollectCensored { get; set; }
        public EnumSettingsFilters ReportFilters { get; set; }
        public string ReportSaveToPath { get; set; }
        public string ReportSaveToPathCensored { get; set; }
        public bool UseEncryptedPDF { get; set; }

    }


    public class CustomField
    {
        public int Id { get; set; }
        public bool Enabled { get; set; }
        public string FieldName { get; set; }
        public EnumCustomFieldType CustomFieldType { get; set; }
        public bool StoreCustomFieldOnTransactionReport { get; set; }
        public bool StoreCustomFieldHistorically { get; set; }
        public bool SupportSpecialCharacters { get; set; }
        public bool DoNotSupportCertainCharacters { get; set; }
        public string UserPrompt { get; set; }
        /// <summary>
        /// Both length bounds default to 1 rather than 0. BuildCustomFields leaves them at 1 when
        /// the source value is null or absent.
        /// </summary>
        public int MinFieldLength { get; set; } = 1;
        public int MaxFieldLength { get; set; } = 1;
        public string InvalidCharacterUserPrompt { get; set; }
        /// <summary>
        /// Starts empty; it is the property BuildCustomFields fills from an ArrayList through its
        /// list branch.
        /// </summary>
        public List<string> UnsupportedCharacters { get; set; } = new List<string>();
        public bool Required { get; set; }
        public string Regex { get; set; }
        public bool UseRegex { get; set; }
    }

    public class ScanProfile
    {
        public string ProfileName { get; set; }
        public string ProfileDescription { get; set; }
        public bool CanEdit { get; set; }
    }
    public class UploadSettingsResponse
    {
        public string ID { get; set; }
    }

    /// <summary>
    /// AttributeUsage limits the marker to properties, so applying it to a class or field is a
    /// compile error.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SyncSetting : Attribute
    {
    }
}
