namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  using System.ComponentModel;

  /// <summary>
  /// The data source.
  /// </summary>
  public enum DataSource
  {
    /// <summary>
    /// Best.
    /// </summary>
    Best, 

    /// <summary>
    /// Magnetic stripe.
    /// </summary>
    [Description("Magnetic Stripe")] MagStripe, 

    /// <summary>
    /// Optical character recognition.
    /// </summary>
    Ocr, 

    /// <summary>
    /// RFID tag.
    /// </summary>
    Rfid, 

    /// <summary>
    /// 2D barcode.
    /// </summary>
    [Description("Barcode 2D")] Barcode2D, 

    /// <summary>
    /// 1D barcode.
    /// </summary>
    [Description("Barcode 1D")] Barcode1D, 

    /// <summary>
    /// MRZ.
    /// </summary>
    [Description("Machine Readable Zone")] Mrz, 

    /// <summary>
    /// Visual.
    /// </summary>
    Visual, 

    /// <summary>
    /// Passport Scanner.
    /// </summary>
    Scanner,

    /// <summary>
    /// Mobile Documents - i.e. mDL or ePassport
    /// </summary>
    Mdl
  }
}
