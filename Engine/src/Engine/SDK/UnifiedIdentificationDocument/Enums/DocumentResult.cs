namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  /// <summary>
  /// The document result.
  /// </summary>
  public enum DocumentResult
  {
    /// <summary>
    /// The none.
    /// </summary>
    None = 0, 

    /// <summary>
    /// The passed.
    /// </summary>
    Passed, 

    /// <summary>
    /// The failed.
    /// </summary>
    Failed, 

    /// <summary>
    /// The unknown.
    /// </summary>
    Unknown, 

    /// <summary>
    /// The warning.
    /// </summary>
    Warning
  }
}
