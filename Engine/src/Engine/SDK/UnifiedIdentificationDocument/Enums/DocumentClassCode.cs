namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  using System.ComponentModel;

  /// <summary>
  /// Enumeration of the document class codes.
  /// </summary>
  public enum DocumentClassCode
  {
    /// <summary>
    /// The None. Used for unclassified documents.
    /// </summary>
    None = 0, 

    /// <summary>
    /// Identification Card.
    /// </summary>
    [Description("Identification Card")] ID = 2,

    /// <summary>
    /// Passport.
    /// </summary>
    [Description("Passport")] P = 3, 

    /// <summary>
    /// Visa.
    /// </summary>
    [Description("Visa")] V = 4, 

    /// <summary>
    /// Military ID.
    /// </summary>
    [Description("Military ID")] MIL = 5,

    /// <summary>
    /// Drivers Card.
    /// </summary>
    [Description("Drivers Only")] DO = 6,

    /// <summary>
    /// Mobile Driving License
    /// </summary>
    [Description("mDL")] MDL = 7,

    /// <summary>
    /// Drivers License
    /// </summary>
    [Description("DL")] DL = 8
  }
}
