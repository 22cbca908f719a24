namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// What a scanner can do.
  /// </summary>
  public enum ScannerCapabilities
  {

  }
}
