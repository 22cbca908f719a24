namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The outcome of a test.
  /// </summary>
  public enum TestResult
  {

  }
}
