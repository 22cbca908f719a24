using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.DocEngines.AssureId
{
    /// <summary>
    /// Reads an AssureID document by the field names of PalidinFields, for Sentinel and for
    /// HistoryDocument.
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// The first field of that name, whatever its source. Dates come as short dates.
        /// </summary>
        public static string GetFieldValue(this Document doc, string fieldName)
        {
            var date = doc.GetFieldValueDate(fieldName);
            if (date != null)
            {
                return date.Value.ToShortDateString();
            }
            return doc.Fields.FirstOrDefault(f => f.Name == fieldName)?.Value ?? string.Empty;
        }

        /// <summary>
        /// Null for any field that is not one of the document's dates, or whose text is no date.
        /// </summary>
        public static DateTime? GetFieldValueDate(this Document doc, string fieldName)
        {
            var fields = new PalidinFields();
            if (fieldName != fields.DateOfBirth && fieldName != fields.ExpirationDate && fieldName != fields.IssueDate)
            {
                return null;
            }
            var text = doc.Fields.FirstOrDefault(f => f.Name == fieldName)?.Value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// The page images, new on each call (a portrait is named "Photo" and is left out unless
        /// asked for).
        /// </summary>
        public static IEnumerable<BasicImage> AllImages(this Document doc, bool includePortraits)
        {
            return doc.Images.Where(i => includePortraits || i.Side != DocumentImage.Photo)
                .Select(i => new BasicImage(new Bitmap(new MemoryStream(i.Data)), i.Light, i.Side));
        }

        /// <summary>
        /// The document's result after the settings rules; the scan id gives the locator.
        /// AuthenticationResult has PalidinAuthResult's names and numbers.
        /// </summary>
        public static RuleOverrideResult OverriddenResult(this Document doc, string scanId = null)
        {
            var fields = new PalidinFields();
            Guid.TryParse(scanId, out var id);
            return new RuleOverrideResult((PalidinAuthResult)doc.Result, doc.GetFieldValueDate(fields.ExpirationDate),
                doc.GetFieldValueDate(fields.DateOfBirth), id);
        }
    }
}
