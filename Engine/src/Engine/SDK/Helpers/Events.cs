namespace Engine.SDK.Helpers
{
  using System;

  /// <summary>
  /// Contains a collection of event strings to be used with the <see cref="IClientCommunication"/> interface
  /// </summary>
  public static class Events
  {
    /// <summary>
    /// Occurs when scanning was started.
    /// </summary>
    public const String ScanStarted = "ScanStarted";
    
    /// <summary>
    /// Occurs when scanning was failure.
    /// </summary>
    public const String ScanError = "ScanError";

    /// <summary>
    /// Occurs when scanning was complete.
    /// </summary>
    public const String ScanCompleted = "ScanCompleted";

    /// <summary>
    /// Occurs when document processing started with classification.
    /// </summary>
    public const String Classifying = "Classifying";

    /// <summary>
    /// Occurs when document processing started with template parsing.
    /// </summary>
    public const String Parsing = "Parsing";

    /// <summary>
    /// Occurs when document processing started with authentication.
    /// </summary>
    public const String Authenticating = "Authenticating";

    /// <summary>
    /// Occurs when the current document's processing is complete.
    /// </summary>
    public const String ProcessingComplete = "ProcessingComplete";
    
    /// <summary>
    /// Occurs when sample processing is completed. This is not always sent.
    /// </summary>
    public const String SampleProcessingComplete = "SampleProcessingComplete";

    /// <summary>
    /// Occurs when the scanner gets connected
    /// </summary>
    public const string ScannerConnected = "ScannerConnected";

    /// <summary>
    /// Occurs when the scanner gets disconnected.
    /// </summary>
    public const string ScannerDisconnected = "ScannerDisconnected";

    /// <summary>
    /// The engine sends this event when it asks for more pages of the current document. A host that
    /// shows this prompt can dismiss it with Methods.CancelAdditionalPages. Clients compare the
    /// event name as a string, so changing the value breaks their handlers.
    /// </summary>
    public const string PromptAdditionalPages = "PromptAdditionalPages";

    /// <summary>
    /// The engine sends this event when it asks for the back of the document. The host can end that
    /// request with Methods.CancelMagStripe, which cancels processing.
    /// </summary>
    public const string PromptMagStripe = "PromptMagStripe";

    /// <summary>
    /// Occurs when any setting value is changed.
    /// </summary>
    public const string PropertyChanged = "PropertyChanged";

    /// <summary>
    /// Occurs when the feeder cover opens.
    /// </summary>
    public const string CoverOpen = "CoverOpen";

    /// <summary>
    /// Occurs when the feeder cover closes
    /// </summary>
    public const string CoverClosed = "CoverClosed";

    /// <summary>
    /// Occurs when a document is inserted into the feeder.
    /// </summary>
    public const string DocumentInserted = "DocumentInserted";

    /// <summary>
    /// Occurs when a document was removed from the feeder.
    /// </summary>
    public const string DocumentRemoved = "DocumentRemoved";

    /// <summary>
    /// Occurs when the feeder is jammed (i.e. document in the feeder was not properly cleared)
    /// </summary>
    public const string ScannerJammed = "ScannerJammed";

    /// <summary>
    /// Occurs when the jammed condition is cleared.
    /// </summary>
    public const String JamCleared = "JamCleared";

    /// <summary>
    /// Occurs when the device is initially disconnected or when the mDL attempts to open a connection
    /// The message notification is 'Waiting for the DigitalID app to establish a connection...'
    /// </summary>
    public const String MdlConnecting = "MdlConnecting";

    /// <summary>
    /// Occurs when a connection with an mDL device has established.
    /// </summary>
    public const String MdlReceiving = "MdlReceiving";

    /// <summary>
    /// Occurs when the user has attempted to connect with the mDL and it takes long to retrieve data.
    /// The message notification is 'Connected. Waiting for the Driver\'s License.'
    /// </summary>
    public const String MdlRequestSent = "MdlRequestSent"; 
    
    /// <summary>
    /// Prompts the user to bring the device to an NFC Tap target if neceassary
    /// </summary>
    public const string MdlPromptForNfc = "MdlPromptForNfc";

    /// <summary>
    /// Lets the host know that NFC engagement mode was requested, but NFC is not supported or enabled on this device.
    /// </summary>
    public const string MdlNfcNotAvailable = "MdlNfcNotAvailable";

    /// <summary>
    /// The device consent was either not established or was declined
    /// </summary>
    public const string MdlConsentDeclined = "MdlConsentDeclined";

    /// <summary>
    /// This event relates to the engagement override that Methods.OverrideMdlEngagement sets and
    /// Methods.CancelMdlEngagementOverride cancels. The modes are the DeviceEngagementMode values,
    /// QR or NFC.
    /// </summary>
    public const string OverrideMdlEngagementChanged = "OverrideMdlEngagementChanged";
  }
}
