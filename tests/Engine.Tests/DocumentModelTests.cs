/*
 * Checks the scanned document model and its wire format. A document with a white first page must
 * be valid with an empty reason, and Copy must give an independent image list. Validation must
 * gather every failure into one reason text, and a Document must survive JSON serialization inside
 * a JsonInvoke message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ELDAVAN;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using Newtonsoft.Json;
using Xunit;

namespace Engine.Tests
{
    public class DocumentModelTests
    {
        /// <summary>
        /// A three-byte image for the given light and page, at 300 DPI unless told otherwise.
        /// </summary>
        private static ScannedImage Image(LightSource light, int page, float dpi = 300) =>
            new ScannedImage { Image = new byte[] { 1, 2, 3 }, LightSource = light, PageNumber = page, DpiX = dpi, DpiY = dpi };

        [Fact]
        public void ValidDocumentPassesAndCopyIsDetached()
        {
            var doc = new ScannedDocument { ReaderName = "reader", ScanId = Guid.NewGuid() };
            doc.Images.Add(Image(LightSource.White, 1));
            doc.Images.Add(Image(LightSource.White, 2));
            doc.Images.Add(Image(LightSource.Infrared, 1));

            Assert.True(ScannedDocument.IsValid(doc, out var reason));
            Assert.Equal(string.Empty, reason);

            // Changing and removing images in the copy must leave the original's images untouched,
            // while the scan id and reader name carry over.
            var copy = doc.Copy();
            copy.Images[0].PageNumber = 5;
            copy.Images.RemoveAt(1);
            Assert.Equal(1, doc.Images[0].PageNumber);
            Assert.Equal(3, doc.Images.Count);
            Assert.Equal(doc.ScanId, copy.ScanId);
            Assert.Equal("reader", copy.ReaderName);
        }

        [Fact]
        public void InvalidDocumentListsEveryFailure()
        {
            // No reader name, no white page 1, two ultraviolet page 1 images with one at 96 DPI,
            // and a coaxial image with no bytes; the one reason text must name all of these.
            var doc = new ScannedDocument();
            doc.Images.Add(Image(LightSource.White, 2));
            doc.Images.Add(Image(LightSource.Ultraviolet, 1, 96));
            doc.Images.Add(Image(LightSource.Ultraviolet, 1));
            doc.Images.Add(new ScannedImage { Image = null, LightSource = LightSource.Coaxial, DpiX = 300, DpiY = 300 });

            Assert.False(ScannedDocument.IsValid(doc, out var reason));
            Assert.Contains("Reader Name is invalid", reason);
            Assert.Contains("A White, Page 1 image is required.", reason);
            Assert.Contains("Cannot have multiple images", reason);
            Assert.Contains("Cannot contain null image byte arrays.", reason);
            Assert.Contains("Ultraviolet page 1 does not have a valid DPI.", reason);
        }

        [Fact]
        public void DocumentCrossesTheWireThroughJsonInvoke()
        {
            var doc = new Document();
            doc.DocumentDetails.Add(new Detail(DataSource.Mrz, "Surname", "DOE", null, new Rectangle(1, 2, 3, 4), null));
            doc.DatesOfBirth.Add(new DocumentDate(DataSource.Mrz, new DateTime(1980, 5, 17)));
            doc.ClassificationInfo = new ClassificationInfo { Country = "Utopia", CountryCode = "UTO" };

            // Serialized with the ELDAVAN_Defaults settings, which must write the birth date as
            // 1980-05-17T00:00:00 with no offset.
            var message = JsonConvert.SerializeObject(new JsonInvoke { Method = "ProcessingComplete", Parameter = doc },
                Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            var invoke = JsonConvert.DeserializeObject<JsonInvoke>(message);
            // Parameter comes back without the Document type, so its JSON text is parsed a second
            // time as a Document, as a receiver of the message would.
            var received = JsonConvert.DeserializeObject<Document>(invoke.Parameter.ToString());

            Assert.Equal("ProcessingComplete", invoke.Method);
            Assert.Contains("\"1980-05-17T00:00:00\"", message);
            Assert.Equal("DOE", received.DocumentDetails[0].Value);
            Assert.Equal(new Rectangle(1, 2, 3, 4), received.DocumentDetails[0].ImageRectangle);
            Assert.Equal(new DateTime(1980, 5, 17), received.DatesOfBirth[0].Date);
            Assert.Equal("UTO", received.ClassificationInfo.CountryCode);
        }
    }
}
