namespace Engine.SDK.Helpers
{
  using System;

  /// <summary>
  /// Contains a list of properties to be used with the <see cref="IClientCommunication.EnginePropertyChanged"/> 
  /// event.
  /// </summary>
  public static class Properties
  {
    /// <summary>
    /// Property name for the VPL pattern path. The matching command is Methods.SetVPLPath.
    /// </summary>
    public const String VPLPath = "VPLPath";

    /// <summary>
    /// The matching command is Methods.SetVPLEnabled.
    /// </summary>
    public const String VPLEnabled = "VPLEnabled";
    
    /// <summary>
    /// The matching command is Methods.EnableLogging. This differs from ScannerLoggingEnabled,
    /// which covers scanner driver logging.
    /// </summary>
    public const String LoggingEnabled = "LoggingEnabled";

    /// <summary>
    /// The matching command is Methods.EnableDuplexMode.
    /// </summary>
    public const String DuplexModeEnabled = "DuplexModeEnabled";

    /// <summary>
    /// The matching command is Methods.EnableDuplexForPassports.
    /// </summary>
    public const String DuplexForPassports = "DuplexForPassports";

    /// <summary>
    /// The matching command is Methods.SetImageQuality.
    /// </summary>
    public const string ImageQuality = "ImageQuality";

    /// <summary>
    /// The matching command is Methods.EnableRawImages.
    /// </summary>
    public const String RawImagesEnabled = "RawImagesEnabled";

    /// <summary>
    /// The matching command is Methods.SetAutoEject.
    /// </summary>
    public const String AutoEject = "AutoEject";

    /// <summary>
    /// This is the same string as the command Methods.ScanNotificationsEnabled.
    /// </summary>
    public const String ScanNotificationsEnabled = "ScanNotificationsEnabled";

    /// <summary>
    /// This is the same string as the command Methods.ProcessingNotificationsEnabled.
    /// </summary>
    public const String ProcessingNotificationsEnabled = "ProcessingNotificationsEnabled";

    /// <summary>
    /// This is the same string as the command Methods.ScannerConnectedNotificationsEnabled.
    /// </summary>
    public const String ScannerConnectedNotificationsEnabled = "ScannerConnectedNotificationsEnabled";

    /// <summary>
    /// The matching command is Methods.SetTriggerMode.
    /// </summary>
    public const String TriggerMode = "TriggerMode";

    /// <summary>
    /// The matching command is Methods.EnableSamples. This string differs from the EnableSamples
    /// property below, and handlers compare the exact name.
    /// </summary>
    public const String SamplesEnabled = "SamplesEnabled";

    /// <summary>
    /// The matching command is Methods.SetAdditionalSampleDetails.
    /// </summary>
    public const String AdditionalSampleDetails = "AdditionalSampleDetails";

    /// <summary>
    /// Gets the System's version.
    /// </summary>
    /// <returns>The system's version number as a <see cref="string" />.</returns>
    public const String Version = "Version";

    /// <summary>
    /// Gets the library version.
    /// </summary>
    /// <returns> the library version as a <see cref="string" />.</returns>
    public const String LibraryVersion = "LibraryVersion";

    /// <summary>
    /// Gets the system's license key.
    /// </summary>
    /// <returns>The license key as a <see cref="string" /> or <c>null</c> if no key is set.</returns>
    public const String LicenseKey = "LicenseKey";

    /// <summary>
    /// Gets the license activation UTC date.
    /// </summary>
    /// <returns>The license activation UTC date as a <see cref="DateTime" /> or <c>null</c> if no key is set.</returns>
    public const String LicenseActivationDate = "LicenseActivationDate";

    /// <summary>
    /// Gets the license maintenance UTC expiration date.
    /// </summary>
    /// <returns>The license maintenance UTC expiration date as a <see cref="DateTime" /> or <c>null</c> if no key is set.</returns>
    public const String LicenseMaintenanceExpirationDate = "LicenseMaintenanceExpirationDate";

    /// <summary>
    /// Gets the system's supported document types;
    /// </summary>
    public const String SupportedDocumentTypes = "SupportedDocumentTypes";

    /// <summary>
    /// Gets the list of Scanners currently connected to the Host computer.
    /// </summary>
    public const String Scanners = "Scanners";

    /// <summary>
    /// Gets a value indicating whether the engine is running in seperate process
    /// </summary>
    public const String EngineProcessConnected = "EngineProcessConnected";

    /// <summary>
    /// Gets a value indicatign whether the samples are enabled.
    /// </summary>
    /// <returns>Use the output value to make sure system is configured.</returns>
    public const String EnableSamples = "EnableSamples";

    /// <summary>
    /// Gets the system's scanner driver logging property.
    /// </summary>
    /// <returns>The enabled property value as a <see cref="bool" />.</returns>
    public const String ScannerLoggingEnabled = "ScannerLoggingEnabled";

    /// <summary>
    /// Gets a value indicating whether the system is licensed.
    /// </summary>
    /// <returns>The license status as a <see cref="bool" />.</returns>
    public const String IsLicensed = "IsLicensed";

    /// <summary>
    /// Gets the system's client ID
    /// </summary>
    public const String ClientID = "ClientID";

    /// <summary>
    /// Engine's MDL settings
    /// </summary>
    public const String MdlConfiguration = "MdlConfiguration";
  }
}
