namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The sex printed on a document.
  /// </summary>
  public enum Sex
  {

  }
}
