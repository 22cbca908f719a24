namespace Engine.SDK.DigitalID
{
  using System.ComponentModel;

  /// <summary>
  /// Device Engagement mode for how to connect the reader
  /// </summary>
  public enum DeviceEngagementMode
  {
    /// <summary>
    /// QR Code
    /// </summary>
    [Description("QR Code Device Engagement")]
    QR,

    /// <summary>
    /// Lightning cable or NFC in Android devices
    /// </summary>
    [Description("NFC Device Engagement")]
    NFC
  }
}
