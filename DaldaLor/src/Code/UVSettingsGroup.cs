/*
 * Holds the settings file's contents: scan profiles keyed by name, plus unit-wide dates, counters
 * and save paths, along with small types used by the settings and forms. Get and Update read and
 * write profiles by exact name, and ProfileList rebuilds ScanProfile entries from the dictionary
 * on each read. Int32Converter is a read-only Json.NET converter that makes whole numbers come
 * back as int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaLor.Code.Enums;
using Newtonsoft.Json;

namespace DaldaLor.Code
{
    /// <summary>
    /// The settings file: every profile's UVSettings by profile name, with the unit-wide values
    /// beside them.
    /// </summary>
    public class UVSettingsGroup
    {
        /// <summary>
        /// The default string comparer is ordinal and case-sensitive, so names that differ only in
        /// case are separate profiles.
        /// </summary>
        public Dictionary<string, UVSettings> Profiles { get; set; } = new Dictionary<string, UVSettings>();

        /// <summary>Name and description of each profile, taken from Profiles.</summary>
        public List<ScanProfile> ProfileList =>
            Profiles.Select(p => new ScanProfile { ProfileName = p.Key, ProfileDescription = p.Value.ProfileDescription }).ToList();

        public string SettingsFileId { get; set; } = Guid.Empty.ToString();
        public DateTime? LastLocalEditDate { get; set; }
        public DateTime? SettingsFileAssignedDate { get; set; }
        public DateTime? LastHealthCheckDate { get; set; }
        public DateTime? TransactionResetDate { get; set; }
        public int TransactionCount { get; set; }
        public int ScannerUsageThreshold { get; set; }
        public string ScannerSerialNo { get; set; }
        public string SampleSaveToPath { get; set; }
        public string ReportSaveToPath { get; set; }
        public string ReportSaveToPathCensored { get; set; }

        /// <summary>The profile of that name, or null.</summary>
        public UVSettings Get(string name)
        {
            // A null name makes the dictionary throw ArgumentNullException instead of returning
            // null.
            return Profiles.TryGetValue(name, out var settings) ? settings : null;
        }

        public void Update(string name, UVSettings settings)
        {
            // Adds the profile or replaces one of the same name; ProfileList shows the change on
            // its next read.
            Profiles[name] = settings;
        }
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
        /// Both limits start at 1, so a field left at its defaults allows answers of exactly one
        /// character.
        /// </summary>
        public int MinFieldLength { get; set; } = 1;
        public int MaxFieldLength { get; set; } = 1;
        public string InvalidCharacterUserPrompt { get; set; }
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

    /// <summary>
    /// A marker with no members, allowed only on properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SyncSetting : Attribute
    {
    }

    /// <summary>Reads whole JSON numbers as Int32 rather than Int64, for loosely typed dictionaries.</summary>
    public class Int32Converter : JsonConverter
    {
        /// <summary>
        /// Claiming object as well lets the converter act on values in loosely typed containers
        /// such as Dictionary&lt;string, object&gt;, where Json.NET would otherwise read whole
        /// numbers as long.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(int) || objectType == typeof(long) || objectType == typeof(object);

        /// <summary>
        /// With CanWrite false, Json.NET uses its normal writer and does not call WriteJson.
        /// </summary>
        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Only integer tokens are converted; strings, floats and nested objects go back to the
            // serializer. A value outside the Int32 range, such as 3000000000, makes
            // Convert.ToInt32 throw OverflowException.
            return reader.TokenType == JsonToken.Integer ? Convert.ToInt32(reader.Value) : serializer.Deserialize(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
