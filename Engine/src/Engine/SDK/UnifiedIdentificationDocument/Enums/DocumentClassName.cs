namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  using System.ComponentModel;

  /// <summary>
  /// Enumeration of the document class names.
  /// </summary>
  public enum DocumentClassName
  {
    /// <summary>
    /// The None. Used for unclassified documents.
    /// </summary>
    None = 0, 

    /// <summary>
    /// Identification Card.
    /// </summary>
    [Description("Identification Card")] Identification_Card = 2, 

    /// <summary>
    /// Passport.
    /// </summary>
    Passport = 3, 

    /// <summary>
    /// Visa.
    /// </summary>
    Visa = 4, 

    /// <summary>
    /// Military ID.
    /// </summary>
    [Description("Military ID")] Military_ID = 5,

    /// <summary>
    /// Drivers Card.
    /// </summary>
    [Description("Drivers Only")] Drivers_Only = 6,

    /// <summary>
    /// Mobile Driver License
    /// </summary>
    [Description("Mobile Driving License")] MobileDrivingLicense = 7,

    /// <summary>
    /// Driver's License
    /// </summary>
    [Description("Driver's License")] Drivers_License = 8
  }
}
