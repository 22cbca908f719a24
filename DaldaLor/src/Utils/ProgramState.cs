using System;
using System.Collections.Generic;

namespace DaldaLor.Utils
{
    /// <summary>The unit's licence as activation and the licence record leave it.</summary>
    public static class LicenseSettings
    {
        public static Guid GlobalUnitId { get; set; }
        public static string AcuantLicenseKey { get; set; }
        public static DateTime AcuantLicenseKeyExpirationDateGlobal { get; set; }
        public static int AcuantLicenseKeyScanCounter { get; set; }
    }

    /// <summary>The enterprise workflow the unit's scans run through.</summary>
    public static class FlowSettingsManager
    {
        public static Guid CurrentFlowId { get; set; }
    }

    public static class EngineSettingsManager
    {
        /// <summary>Set when the user cancels the flip of a document.</summary>
        public static bool DocumentCancelledFlip { get; set; }
    }

    public static class BaseSettingsManager
    {
        /// <summary>Base address of the redaction service; empty means the enterprise endpoint.</summary>
        public static string DOCUMENT_REDACTED_URI { get; set; } = string.Empty;
    }

    public class EnterpriseValidationException : Exception
    {
        public EnterpriseValidationException(string message) : base(message) { }
        public EnterpriseValidationException(string message, Exception inner) : base(message, inner) { }
    }

    public class EnterpriseValidationAccessException : Exception
    {
        public EnterpriseValidationAccessException(string message) : base(message) { }
        public EnterpriseValidationAccessException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>The tenant that a licence key belongs to.</summary>
    public class Customer
    {
        public Guid TenantId { get; set; }
    }
}

namespace DaldaLor.Code
{
    public static class UVGlobals
    {
        /// <summary>Folders under the user's documents for each kind of saved file.</summary>
        public static Dictionary<SaveToType, string> SystemFolders { get; } = new Dictionary<SaveToType, string>
        {
            { SaveToType.SampleFile, @"\Palidin\Samples" },
            { SaveToType.TransactionReport, @"\Palidin\Reports" },
            { SaveToType.TransactionReportCensored, @"\Palidin\ReportsRedacted" },
        };

        /// <summary>Display order of the biographic panels by field name; unlisted fields come first.</summary>
        public static Dictionary<string, int> PanelOrder { get; } = new Dictionary<string, int>();

        /// <summary>The data groups of an e-passport chip (ICAO 9303).</summary>
        public static Dictionary<string, string> ChipDataSections { get; } = new Dictionary<string, string>
        {
            { "COM", "Common data" }, { "SOD", "Document security object" },
            { "DG1", "Machine readable zone" }, { "DG2", "Encoded face" }, { "DG3", "Encoded fingerprints" },
            { "DG4", "Encoded irises" }, { "DG5", "Displayed portrait" }, { "DG6", "Reserved" },
            { "DG7", "Displayed signature" }, { "DG8", "Data features" }, { "DG9", "Structure features" },
            { "DG10", "Substance features" }, { "DG11", "Additional personal details" },
            { "DG12", "Additional document details" }, { "DG13", "Optional details" },
            { "DG14", "Security options" }, { "DG15", "Active authentication public key" },
            { "DG16", "Persons to notify" },
        };
    }
}
