namespace Engine.SDK.DigitalID
{
  /// <summary>
  /// Age restriction levels for DigitalID sampling.
  /// </summary>
  public enum AgeRestriction : byte
  {
    /// <summary>
    /// No age restriction.
    /// </summary>
    None = 0,

    /// <summary>
    /// Age restriction level is 18.
    /// </summary>
    AgeOver18 = 18,

    /// <summary>
    /// Age restriction level is 21.
    /// </summary>
    AgeOver21 = 21,

    /// <summary>
    /// Age restriction level is 25.
    /// </summary>
    AgeOver25 = 25
  }
}
