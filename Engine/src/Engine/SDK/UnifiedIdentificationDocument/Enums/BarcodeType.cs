namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// Type of barcode.
  /// </summary>
  public enum BarcodeType
  {
    /// <summary>
    /// Default barcode type.
    /// </summary>
    Default = 0, 

    /// <summary>
    /// 1D Linear barcode.
    /// </summary>
    Barcode1D = 1, 

    /// <summary>
    /// Barcode type 2D/PDF417.
    /// </summary>
    PDF417 = 2, 

    /// <summary>
    /// Barcode type 2D/QRCode.
    /// </summary>
    QRCode = 3
  }
}
