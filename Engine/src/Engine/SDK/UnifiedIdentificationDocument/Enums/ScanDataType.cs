namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The kind of data read from a document.
  /// </summary>
  public enum ScanDataType
  {
    PDF417,
    Barcode1D,
    QRCode,
    Mrz,
    Rfid_Mrz
  }
}
