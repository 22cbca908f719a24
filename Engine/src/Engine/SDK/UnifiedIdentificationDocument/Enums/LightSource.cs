namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The light a page image was taken under.
  /// </summary>
  public enum LightSource
  {
    White,
    Infrared,
    Ultraviolet,
    Coaxial
  }
}
