namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// How a scanner starts a scan.
  /// </summary>
  public enum TriggerMode
  {
    Auto
  }
}
