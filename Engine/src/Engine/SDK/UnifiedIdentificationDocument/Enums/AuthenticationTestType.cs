namespace Engine.SDK.UnifiedIdentificationDocument.Enums
{
  using System.ComponentModel;

  /// <summary>
  /// Enumeration of the Authentication Test Types.
  /// </summary>
  public enum AuthenticationTestType
  {
    /// <summary>
    /// The pattern match authentication test type.
    /// </summary>
    [Description("Pattern Match")] PatternMatch = 1, 

    /// <summary>
    /// The presence authentication test type.
    /// </summary>
    [Description("Presence")] Presence = 3, 

    /// <summary>
    /// The negative presence authentication test type.
    /// </summary>
    [Description("Non Presence")] NonPresence = 4, 

    /// <summary>
    /// The ultraviolet presence authentication test type.
    /// </summary>
    [Description("UV Presence")] UV_Presence = 2, 

    /// <summary>
    /// The ultraviolet negative presence authentication test type.
    /// </summary>
    [Description("UV Non Presence")] UV_NonPresence = 5, 

    /// <summary>
    /// The feature detection test type.
    /// </summary>
    [Description("Feature Detection")] FeatureDetection = 6, 

    /// <summary>
    /// The negative pattern authentication test type.
    /// </summary>
    [Description("Non-Pattern")] NonPattern = 7, 

    /// <summary>
    /// The overlay detection authenctication test type.
    /// </summary>
    [Description("UV Overlay Detection")] UV_OverlayDetection = 8, 

    /// <summary>
    /// Invalid pattern detection authenctication test type
    /// </summary>
    [Description("Invalid Pattern Detection")] Invalid_Pattern_Detection = 9
  }
}
