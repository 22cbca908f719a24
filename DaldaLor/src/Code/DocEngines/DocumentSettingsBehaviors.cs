using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DaldaLor.Code.Enums;

namespace DaldaLor.Code.DocEngines
{
    /// <summary>
    /// The settings rules an engine applies to a scan: file naming, and which results the
    /// report, sample and history filters let through. No filter ticked lets every result through.
    /// </summary>
    public class DocumentSettingsBehaviors
    {
        /// <summary>
        /// Joins the current document's values of the named fields with "_" (empty values are
        /// left out, characters a file name can't hold are dropped) and appends ext.
        /// </summary>
        public static string ApplyNamingConvention(List<string> elements, string ext)
        {
            var values = elements.Select(e => Program.ENGINE.GetFieldValue(e.Trim())).Where(v => !string.IsNullOrWhiteSpace(v));
            var name = string.Join("_", values);
            return new string(name.Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray()) + ext;
        }

        public virtual bool PassesFilters(DateTime date, PalidinAuthResult result, EnumSettingsFilters filters, DateTime start, DateTime end)
        {
            if (date < start || date > end)
                return false;
            if (filters == EnumSettingsFilters.None)
                return true;
            switch (result)
            {
                case PalidinAuthResult.Passed:
                    return filters.HasFlag(EnumSettingsFilters.PassResult);
                case PalidinAuthResult.Failed:
                    return filters.HasFlag(EnumSettingsFilters.FailedResult);
                case PalidinAuthResult.Attention:
                case PalidinAuthResult.Caution:
                    return filters.HasFlag(EnumSettingsFilters.AttentionResult);
                default:
                    return filters.HasFlag(EnumSettingsFilters.UnClassified);
            }
        }

        public virtual bool ShouldTakeReport(DateTime scanDate, PalidinAuthResult result, bool autoCollect, EnumSettingsFilters filters)
        {
            return autoCollect && PassesFilters(scanDate, result, filters, DateTime.MinValue, DateTime.MaxValue);
        }

        public virtual bool ShouldTakeSample(DateTime scanDate, PalidinAuthResult result, bool autoCollect, EnumSettingsFilters filters)
        {
            return autoCollect && PassesFilters(scanDate, result, filters, DateTime.MinValue, DateTime.MaxValue);
        }
    }

    /// <summary>The Veridocs engine follows the same rules.</summary>
    public class VeridocsSettingsBehaviors : DocumentSettingsBehaviors
    {
    }

    public static class NamingConventionExtensions
    {
        public static string ApplyNamingConvention(this List<string> elements, string ext)
        {
            return DocumentSettingsBehaviors.ApplyNamingConvention(elements, ext);
        }
    }
}
