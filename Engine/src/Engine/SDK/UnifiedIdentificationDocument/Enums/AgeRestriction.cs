namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  using System.ComponentModel;

  /// <summary>
  /// The age restriction on the document.
  /// </summary>
  public enum AgeRestriction
  {
    /// <summary>
    /// No age restriction.
    /// </summary>
    [Description("No Age Restriction")] None = 0, 

    /// <summary>
    /// Under 18.
    /// </summary>
    [Description("Under 18")] Under_18 = 1, 

    /// <summary>
    /// Under 19.
    /// </summary>
    [Description("Under 19")] Under_19 = 3, 

    /// <summary>
    /// Under 21.
    /// </summary>
    [Description("Under 21")] Under_21 = 2
  }
}
