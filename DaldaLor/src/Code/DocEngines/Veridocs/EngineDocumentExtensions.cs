/*
 * Turns an Engine.SDK Document into the dates, names, address fields, overall result, alerts and
 * images that this program works with, all as extension methods on Document. Each field reader
 * goes through BySource, which takes the entry from the wanted DataSource and otherwise the first
 * entry. Date readers then fall back to parsing the date text, and string readers fall back to an
 * empty string. OverriddenResultGeneral maps the document result onto PalidinAuthResult and pairs
 * it with the Best-source expiration date, birth date and scan id. Alerts come from the
 * authentication and data validation tests, and images come from the processed or raw image lists,
 * decoded into bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Classes.Tests;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace DaldaLor.Code.DocEngines.Veridocs
{
    /// <summary>
    /// Reads an Engine.SDK document for Veridocs and HistoryDocument. A "BySource" reader takes the
    /// value read from that source, else the first one the engine gave.
    /// </summary>
    public static class EngineDocumentExtensions
    {
        /// <summary>
        /// When no item has the wanted source, the first item is returned, so a reader gets some
        /// value whenever the list has any entries; a null list gives null. Example: items from
        /// sources A and B, asked for C, gives the A item.
        /// </summary>
        private static T BySource<T>(IEnumerable<T> items, Func<T, DataSource> source, DataSource wanted) where T : class
        {
            return items?.FirstOrDefault(i => source(i) == wanted) ?? items?.FirstOrDefault();
        }

        /// <summary>
        /// A typed Date equal to default(DateTime) is treated as unset, so DateString is parsed
        /// with the current culture instead; a missing entry or an unparsable string gives null.
        /// </summary>
        private static DateTime? Date(IEnumerable<DocumentDate> dates, DataSource source)
        {
            var d = BySource(dates, x => x.DataSource, source);
            if (d == null) return null;
            if (d.Date != default(DateTime)) return d.Date;
            return DateTime.TryParse(d.DateString, out var parsed) ? parsed : (DateTime?)null;
        }

        public static DateTime? GetExpirationDateBySource(this Document doc, DataSource source) => Date(doc.ExpirationDates, source);
        public static DateTime? GetDOBBySource(this Document doc, DataSource source) => Date(doc.DatesOfBirth, source);
        public static DateTime? GetIssueDateBySource(this Document doc, DataSource source) => Date(doc.IssueDates, source);
        /// <summary>
        /// Sex is returned as its enum name text, and a missing entry gives an empty string, as in
        /// the string readers below.
        /// </summary>
        public static string GetSexBySource(this Document doc, DataSource source) => BySource(doc.Sexes, x => x.DataSource, source)?.Sex.ToString() ?? string.Empty;
        public static string GetDocumentNumberBySource(this Document doc, DataSource source) => BySource(doc.DocumentNumbers, x => x.DataSource, source)?.Number ?? string.Empty;
        /// <summary>
        /// Each name reader runs its own BySource over Names, so all three read the same entry; a
        /// null part of it becomes an empty string.
        /// </summary>
        public static string GetSurnameBySource(this Document doc, DataSource source) => BySource(doc.Names, x => x.DataSource, source)?.LastName ?? string.Empty;
        public static string GetFirstNameBySource(this Document doc, DataSource source) => BySource(doc.Names, x => x.DataSource, source)?.FirstName ?? string.Empty;
        public static string GetFullNameBySource(this Document doc, DataSource source) => BySource(doc.Names, x => x.DataSource, source)?.FullName ?? string.Empty;

        /// <summary>
        /// fieldName is compared with the names held by a new VeridocsFields; an unknown field name
        /// or no address at all gives an empty string.
        /// </summary>
        public static string GetAddressFieldBySource(this Document doc, string fieldName, DataSource source)
        {
            var a = BySource(doc.Addresses, x => x.DataSource, source);
            var f = new VeridocsFields();
            if (a == null) return string.Empty;
            if (fieldName == f.AddressLine1) return a.Address1 ?? string.Empty;
            if (fieldName == f.AddressCity) return a.City ?? string.Empty;
            if (fieldName == f.AddressState) return a.State ?? string.Empty;
            if (fieldName == f.AddressPostalCode) return a.PostalCode ?? string.Empty;
            if (fieldName == f.AddressCountry) return a.Country ?? string.Empty;
            return string.Empty;
        }

        /// <summary>The engine's result after the settings rules (RuleOverrideResult).</summary>
        public static RuleOverrideResult OverriddenResultGeneral(this Document doc)
        {
            PalidinAuthResult result;
            // Warning maps to Attention, and any result other than Passed, Failed or Warning
            // becomes Unknown.
            switch (doc.Result)
            {
                case DocumentResult.Passed: result = PalidinAuthResult.Passed; break;
                case DocumentResult.Failed: result = PalidinAuthResult.Failed; break;
                case DocumentResult.Warning: result = PalidinAuthResult.Attention; break;
                default: result = PalidinAuthResult.Unknown; break;
            }
            // Dates come from DataSource.Best, or from the first entry if there is no Best entry;
            // missing ScanDetails gives Guid.Empty as the scan id.
            return new RuleOverrideResult(result, doc.GetExpirationDateBySource(DataSource.Best),
                doc.GetDOBBySource(DataSource.Best), doc.ScanDetails?.ScanID ?? Guid.Empty);
        }

        /// <summary>
        /// Gives the same result as OverriddenResultGeneral, under a second name.
        /// </summary>
        public static RuleOverrideResult OverriddenResult(this Document doc) => doc.OverriddenResultGeneral();

        /// <summary>A test result by its name; names outside PalidinAuthResult count as Unknown.</summary>
        private static PalidinAuthResult Result(TestBase test)
        {
            // The result's name text is matched against PalidinAuthResult by name,
            // case-sensitively, and Warning is handled first because it is named Attention there.
            // Example: a result named Passed gives Passed.
            var name = test.Result.ToString();
            if (name == "Warning") return PalidinAuthResult.Attention;
            return Enum.TryParse(name, out PalidinAuthResult r) ? r : PalidinAuthResult.Unknown;
        }

        /// <summary>
        /// The test's Name fills both Name and DisplayName, and Description fills both Description
        /// and Disposition.
        /// </summary>
        private static PalidinAlert Alert(TestBase test) => new PalidinAlert
        {
            Name = test.Name,
            DisplayName = test.Name,
            Description = test.Description,
            Information = test.TestDescription,
            Disposition = test.Description,
            Result = Result(test),
        };

        public static IEnumerable<PalidinAlert> GetAllAlerts(this Document doc)
        {
            // Select is lazy, so each enumeration builds new alerts and decodes the reference
            // images again. A null or empty reference image leaves the alert without one.
            return doc.AuthenticationTests.Select(t =>
            {
                var alert = Alert(t);
                if (t.ReferenceImage != null && t.ReferenceImage.Length > 0)
                    alert.ReferenceImage = new BasicImage(new Bitmap(new MemoryStream(t.ReferenceImage)), "White", t.Name);
                return alert;
            });
        }

        /// <summary>
        /// Data validation alerts never get a reference image.
        /// </summary>
        public static IEnumerable<PalidinAlert> GetAllDataValidation(this Document doc) => doc.DataValidationTests.Select(Alert);

        /// <summary>
        /// The processed images (the raw ones when there are none), named by page and light; a
        /// portrait is named "Photo" and is left out unless asked for.
        /// </summary>
        public static IEnumerable<BasicImage> AllImages(this Document doc, bool includePortraits)
        {
            // Raw images are used only when the processed list is empty, and images with null or
            // empty data are skipped.
            var images = doc.ProcessedImages.Any() ? doc.ProcessedImages : doc.RawImages;
            foreach (var image in images.Where(i => i.Data != null && i.Data.Length > 0))
            {
                // A portrait is recognised by its type's name text, Portrait or Photo. It is
                // labelled Photo, while other images are labelled by page name, and each image
                // also carries its light source name.
                bool portrait = image.ImageType.ToString() == "Portrait" || image.ImageType.ToString() == "Photo";
                if (portrait && !includePortraits) continue;
                // Being an iterator, this decodes nothing until the caller enumerates, and it
                // decodes again on every pass.
                yield return new BasicImage(new Bitmap(new MemoryStream(image.Data)), image.LightSource.ToString(), portrait ? "Photo" : image.PageName.ToString());
            }
        }
    }
}
