namespace Engine.SDK.Helpers
{
  using System;
  using System.ComponentModel;

  using Engine.SDK.UnifiedIdentificationDocument.Enums;
  using Engine.SDK;

  /// <summary>
  /// Contains a collection of switches to be used with the <see cref="IClientCommunication.CallMethod(string, object[])"/>
  /// </summary>
  public static class Methods
  {
    /// <summary>
    /// Benicmarking only!! Only polls EDS for device changes.
    ///
    /// NOTE: If devices are not connected with EDS, triggering monitor poll will connect with device.
    /// Plug and Play device unfortunately starts processing the hash queue, but if Engine.SDK or application are closing or Scanner is detached, it will not notify polling.
    /// 
    /// Args -- None
    /// </summary>
    public const String PollForDeviceChanges = "PollForDeviceChanges";

    /// <summary>
    /// Attempts to scan a document instantly.
    /// Args - Bool [Optional]: Whether to prevent auto classification on the next scan
    /// </summary>
    public const String TriggerScan = "TriggerScan";

    /// <summary>
    /// Cancels the current active scan. 
    /// Args - None;
    /// </summary>
    public const String CancelScan = "CancelScan";

    /// <summary>
    /// Cancels the additional page prompt after a scan completion during the AdditionalPagesPrompt event. 
    /// Use this only if your host sends the AdditionalPagesPrompt event. 
    /// Args - None;
    /// </summary>
    public const String CancelAdditionalPages = "CancelAdditionalPages";

    /// <summary>
    /// Cancels processing if the hue of the document is not red and the system requests back of the document.
    /// Args - None;
    /// </summary>
    public const String CancelMagStripe = "CancelMagStripe";

    /// <summary>
    /// Forces the Engine.SDK to refresh the SupportedDocumentTypes internally. Use this only in data mode.
    /// 
    /// </summary>
    public const String RefreshDatabase = "RefreshDatabase";

    /// <summary>
    /// Ejects the document if one is in the feeder
    /// Args -- None 
    /// </summary>
    public const String EjectCard = "EjectCard";

    /// <summary>
    /// Captures media if a document is in the Feeder
    /// Args -- None
    /// </summary>
    public const String CaptureCard = "CaptureCard";

    /// <summary>
    /// Shuts down the Engine and all scanners. 
    /// Once shutdown, the device can not be restarted.
    /// </summary>
    public const String ShutdownEngine = "ShutdownEngine";

    /// <summary>
    /// Disables collection of samples permanently. No Args.
    /// </summary>
    public const String DisableSamples = "DisableSamples";

    /// <summary>
    /// Shuts down the Engine and all scanners. 
    /// Once shutdown, the device can not be restarted.
    /// </summary>
    public const String Shutdown = "Shutdown"; 
    
    /// <summary>
    /// Cancels the engagement override set by OverrideMdlEngagement, which applies to all devices.
    /// Commands are dispatched by this string through IClientCommunication.CallMethod, so the value
    /// must stay unchanged for existing clients.
    /// </summary>
    public const String CancelMdlEngagementOverride = "CancelMdlEngagementOverride";

    // Initalization and Configuration

    /// <summary>
    /// Sets a path to the Visual Protection Layer patterns. No Args.
    /// </summary>
    public const String SetVPLPath = "SetVPLPath";

    /// <summary>
    /// Sets whether VPL Checking is enabled. No Args.
    /// </summary>
    public const String SetVPLEnabled = "SetVPLEnabled";
    
    /// <summary>
    /// Enables logging debug strings in the system. No Args.
    /// </summary>
    public const String EnableLogging = "EnableLogging";

    /// <summary>
    /// Enables scanning the back of the document after the front scan is complete. No Args.
    /// </summary>
    public const String EnableDuplexMode = "EnableDuplexMode";

    /// <summary>
    /// Forces the scanner to scan back of the document on a passport after front is scanned. 
    /// NOTE: This is currently a beta feature see on log for worst case scenario. Improved version of reading back of passports is currently in development.
    /// 
    /// Arguments: True or False
    /// </summary>
    public const String EnableDuplexForPassports = "EnableDuplexForPassports";

    /// <summary>
    /// Enables processing Raw Images and adding them to the data model. No Args.
    /// </summary>
    public const String EnableRawImages = "EnableRawImages";

    /// <summary>
    /// Enables Samples and adds their JSON representation in the result of processing. No Args.
    /// </summary>
    public const String EnableSamples = "EnableSamples";

    /// <summary>
    /// Sets additional sample details that are added on top the standard sample details. 1 Arg. 
    /// </summary>
    public const String SetAdditionalSampleDetails = "SetAdditionalSampleDetails";

    /// <summary>
    /// Sets the Image Quality that are returned on doing a page image operation. Used on RawImages and GetPageImage methods.
    /// </summary>
    public const String SetImageQuality = "SetImageQuality";

    /// <summary>
    ///     Disable/Enable Autseject Operations.
    /// </summary>
    public const String SetAutoEject = "SetAutoEject";

    /// <summary>
    /// Sets a TriggerMoed of a Scanner. 1 Arg.
    /// </summary>
    public const String SetTriggerMode = "SetTriggerMode";

    /// <summary>
    /// Disables auto classification the next time a scan is triggered.
    /// </summary>
    public const String DisableClassificationNextScan = "DisableClassificationNextScan";

    /// <summary>
    /// Forces Engine.SDK to exclude devices from being connected.
    /// Params: Comma seperated list of Device IDs to exclude. Devices that are already excluded will not be included in the final list
    /// </summary>
    public const String ExcludeDevices = "ExcludeDevices";

    /// <summary>
    /// Adds an image (JPG/BMP/PNG) to the document results and passes it through the parsing engine.
    /// Params: The path to the document image.
    /// </summary>
    public const String SubmitDocument = "SubmitDocument";

    /// <summary>
    /// Mobile Driver's License data parse
    /// Params: JSON string containing the DriverLicense data as returned by mDL firmware.
    /// </summary>
    public const String SubmitMdl = "SubmitMdl";

    /// <summary>
    /// Command to enable any ScanPushNotifications
    /// </summary>
    public const String ScanNotificationsEnabled = "ScanNotificationsEnabled";

    /// <summary>
    /// Command to enable any ProcessingPushNotifications
    /// </summary>
    public const String ProcessingNotificationsEnabled = "ProcessingNotificationsEnabled";

    /// <summary>
    /// Command to enable any ScannerPushNotifications
    /// </summary>
    public const String ScannerConnectedNotificationsEnabled = "ScannerConnectedNotificationsEnabled";

    /// <summary>
    /// Updates the MDL configuration
    /// </summary>
    public const string SetMdlConfiguration = "SetMdlConfiguration";

    /// <summary>
    /// Overrides the Device Engagement Mode for the MDL engine for all devices - NFC vs. QR Code
    /// </summary>
    public const string OverrideMdlEngagement = "OverrideMdlEngagement";
  }
}
