namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The kind of image.
  /// </summary>
  public enum ImageType
  {

  }
}
