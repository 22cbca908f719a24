namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The page an image belongs to.
  /// </summary>
  public enum PageName
  {

  }
}
