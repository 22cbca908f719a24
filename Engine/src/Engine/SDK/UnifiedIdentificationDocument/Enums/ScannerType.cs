namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The kind of scanner; excluded types are passed to the engine by name.
  /// </summary>
  public enum ScannerType
  {
    Generic,
    MiCheckScanner
  }
}
