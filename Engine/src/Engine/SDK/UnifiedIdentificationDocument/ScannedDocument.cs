/*
 * Holds one raw scan: the scanner type, reader name and serial number, a scan Guid, the captured
 * images and the data items read. It also checks the scan before further use. IsValid is a static
 * check that evaluates every rule, builds a reason string naming each failure and returns true
 * only when all pass. Copy produces a new instance with new lists and new image and data item
 * objects carrying the copied properties and the same ScanId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument
{
    [Serializable]
    public class ScannedDocument
    {
        [DataMember]
        public ScannerType ScannerType { get; set; } = ScannerType.Generic;

        [DataMember]
        public string ReaderName { get; set; } = string.Empty;

        [DataMember]
        public string ReaderSerialNumber { get; set; } = string.Empty;

        /// <summary>
        /// Each new instance gets a fresh Guid; Copy overwrites it with the source's value, so a
        /// copy keeps the original scan's identity.
        /// </summary>
        [DataMember]
        public Guid ScanId { get; set; } = Guid.NewGuid();

        [DataMember]
        public List<ScannedImage> Images { get; set; } = new List<ScannedImage>();

        [DataMember]
        public List<ScanData> DataItems { get; set; } = new List<ScanData>();

        /// <summary>
        /// Throws if doc or doc.Images is null, since both are dereferenced without checks. Among
        /// the image rules, an empty image list fails only the white page 1 rule.
        /// </summary>
        public static bool IsValid(ScannedDocument doc, out string reason)
        {
            // A reader name is required only when the scanner type is Generic; any other type
            // passes regardless of the name.
            var readerNameChecks =
                (doc.ScannerType != ScannerType.Generic || !string.IsNullOrWhiteSpace(doc.ReaderName));

            var frontWhiteCheck = doc.Images.Any(c => c.LightSource == LightSource.White && c.PageNumber == 1);
            // A DPI of exactly 96 on either axis is rejected; any other value, including zero,
            // passes.
            var containsInvalidDpi = doc.Images.Any(c => c.DpiX == 96 || c.DpiY == 96);

            var whiteImageCount = doc.Images.Count(c => c.LightSource == LightSource.White);
            var infraredImageCount = doc.Images.Count(c => c.LightSource == LightSource.Infrared);
            var ultravioletImageCount = doc.Images.Count(c => c.LightSource == LightSource.Ultraviolet);
            var coaxialImageCount = doc.Images.Count(c => c.LightSource == LightSource.Coaxial);

            // For each of the four light sources, the image count must equal the number of
            // distinct page numbers. For example, two White images both on page 1 give 2 against 1
            // and fail. Images with any other light source are not checked.
            var documentContainsOnePairOfImagesPerLightSource =
                whiteImageCount == doc.Images.Where(c => c.LightSource == LightSource.White).Select(c => c.PageNumber)
                .Distinct().Count() &&
                infraredImageCount == doc.Images.Where(c => c.LightSource == LightSource.Infrared)
                .Select(c => c.PageNumber).Distinct().Count() &&
                ultravioletImageCount == doc.Images.Where(c => c.LightSource == LightSource.Ultraviolet)
                .Select(c => c.PageNumber).Distinct().Count() &&
                (coaxialImageCount ==
                 doc.Images.Where(c => c.LightSource == LightSource.Coaxial).Select(c => c.PageNumber)
                 .Distinct().Count());

            var containsNullImageBytes = doc.Images.Any(i => i.Image == null);

            // Every check has already been evaluated, so each failed rule appends its sentence and
            // reason lists all failures; it stays empty when the document is valid.
            reason = string.Empty;

            if (!readerNameChecks)
            {
                reason += "Reader Name is invalid or empty. ";
            }

            if (!frontWhiteCheck)
            {
                reason += "A White, Page 1 image is required. ";
            }

            if (!documentContainsOnePairOfImagesPerLightSource)
            {
                reason +=
                    "Cannot have multiple images with the same light source and page number. All light source and page number combinations must be unique. ";
            }

            if (containsNullImageBytes)
            {
                reason += "Cannot contain null image byte arrays.";
            }

            if (containsInvalidDpi)
            {
                // Adds one sentence per image with a 96 DPI axis, naming its light source and
                // page.
                reason += String.Join(
                    " ",
                    doc.Images.Where(c => (c.DpiX == 96 || c.DpiY == 96))
                        .Select(
                            c => $"{c.LightSource.ToString()} page {c.PageNumber} does not have a valid DPI."));
            }

            return (readerNameChecks
                    && frontWhiteCheck
                    && documentContainsOnePairOfImagesPerLightSource
                    && !containsNullImageBytes
                    && !containsInvalidDpi);
        }

        internal ScannedDocument Copy()
        {
            // Image, ASCIIData and BinaryData are assigned as they are rather than cloned here.
            return new ScannedDocument()
            {
                DataItems = CreateNewDataItems(DataItems),
                Images = CreateNewImages(Images),
                ReaderName = ReaderName,
                ReaderSerialNumber = ReaderSerialNumber,
                ScanId = ScanId,
                ScannerType = ScannerType
            };
        }

        private List<ScannedImage> CreateNewImages(List<ScannedImage> images)
        {
            return images.Select(i => new ScannedImage()
            {
                DpiX = i.DpiX,
                DpiY = i.DpiY,
                Image = i.Image,
                LightSource = i.LightSource,
                PageNumber = i.PageNumber
            }).ToList();
        }

        private List<ScanData> CreateNewDataItems(List<ScanData> dataItems)
        {
            return dataItems.Select(d => new ScanData()
            {
                DataType = d.DataType,
                ASCIIData = d.ASCIIData,
                BinaryData = d.BinaryData
            }).ToList();
        }
    }
}
