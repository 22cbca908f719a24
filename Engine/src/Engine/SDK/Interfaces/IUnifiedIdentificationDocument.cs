namespace Engine.SDK.Interfaces
{
  using System.Collections.ObjectModel;

  using Engine.SDK.UnifiedIdentificationDocument.Classes;
  using Engine.SDK.UnifiedIdentificationDocument.Classes.Tests;
  using Engine.SDK.UnifiedIdentificationDocument.Enums;

  /// <summary>
  /// Defines a Unified Identification Document.
  /// </summary>
  internal interface IUnifiedIdentificationDocument
  {
    /// <summary>
    /// Gets or sets the information about the scanner.
    /// </summary>
    ScannerInfo ScannerInfo { get; set; }

    /// <summary>
    /// Gets or sets the scan details.
    /// </summary>
    ScanDetails ScanDetails { get; set; }

    /// <summary>
    /// Gets or sets the raw images.
    /// </summary>
    Collection<DocumentImage> RawImages { get; set; }

    /// <summary>
    /// Gets or sets the processed images.
    /// </summary>
    Collection<DocumentImage> ProcessedImages { get; set; }

    /// <summary>
    /// Gets or sets the document's capture barcodes.
    /// </summary>
    Collection<Barcode> Barcodes { get; set; }

    /// <summary>
    /// Gets or sets the document's captured MRZs.
    /// </summary>
    Collection<Detail> Mrzs { get; set; }

    /// <summary>
    /// Gets or sets the document's captured mag stripe data.
    /// </summary>
    Collection<Detail> MagStripes { get; set; }

    /// <summary>
    /// Gets or sets a document's classification information.
    /// </summary>
    ClassificationInfo ClassificationInfo { get; set; }

    /// <summary>
    /// Gets or sets a document's validation data.
    /// </summary>
    /// <value>
    /// The other fields.
    /// </value>
    Collection<Detail> DocumentDetails { get; set; }

    /// <summary>
    /// Gets or sets the document numbers.
    /// </summary>
    Collection<DocumentNumber> DocumentNumbers { get; set; }

    /// <summary>
    /// Gets or sets the names.
    /// </summary>
    Collection<Name> Names { get; set; }

    /// <summary>
    /// Gets or sets the addresses.
    /// </summary>
    Collection<Address> Addresses { get; set; }

    /// <summary>
    /// Gets or sets the genders.
    /// </summary>
    Collection<DocumentSex> Sexes { get; set; }

    /// <summary>
    /// Gets or sets the dates of birth.
    /// </summary>
    Collection<DocumentDate> DatesOfBirth { get; set; }

    /// <summary>
    /// Gets or sets the expiration dates.
    /// </summary>
    Collection<DocumentDate> ExpirationDates { get; set; }

    /// <summary>
    /// Gets or sets the issue dates.
    /// </summary>
    Collection<DocumentDate> IssueDates { get; set; }

    /// <summary>
    /// Gets or sets the document result.
    /// </summary>
    DocumentResult Result { get; set; }

    /// <summary>
    /// Gets or sets the cross match caches.
    /// </summary>
    Collection<CrossMatch> CrossMatches { get; set; }

    /// <summary>
    /// Gets or sets the authentication tests.
    /// </summary>
    Collection<AuthenticationTest> AuthenticationTests { get; set; }

    /// <summary>
    /// Gets or sets the data validation tests.
    /// </summary>
    Collection<DataValidationTest> DataValidationTests { get; set; }

    /// <summary>
    /// Gets or sets the data verification tests.
    /// </summary>
    Collection<VerificationTest> DataVerificationTests { get; set; }

    /// <summary>
    /// Gets or sets the log.
    /// </summary>
    /// <value>
    /// The log.
    /// </value>
    string Log { get; set; }
  }
}
