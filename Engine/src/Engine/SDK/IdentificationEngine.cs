using Engine.SDK.Args;
using Engine.SDK.DigitalID;
using Engine.SDK.Helpers;
using Engine.SDK.Helpers.Comm;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using IEngineComm = Engine.SDK.Helpers.Comm.IClientCommunication;

namespace Engine.SDK
{
    /// <summary>
    /// Main engine class that communicates both with engine process and Document Engine Library
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class IdentificationEngine : INotifyPropertyChanged
    {
        private const string EngineEndpoint = "DocumentEngineService";

        /// <summary>
        /// Compared against EngineEndpoint when building launch arguments; only a different value
        /// is passed to the engine.
        /// </summary>
        private readonly string _endpoint = EngineEndpoint;

        private IEngineComm _comm;

        /// <summary>
        /// Values set while disconnected, keyed by property name, so each name holds at most one
        /// value. They are replayed and cleared when the engine connects.
        /// </summary>
        private readonly Dictionary<string, object> _offlineProperties = new Dictionary<string, object>();
        /// <summary>
        /// Keyed by method name, so at most one deferred argument is kept per method.
        /// </summary>
        private Dictionary<string, object> _offlineMethods = new Dictionary<string, object>();

        private string _vplPath;
        private bool _vplEnabled;
        private bool _loggingEnabled = false;
        private bool _duplexModeEnabled = false;
        private bool _duplexForPassports;
        private bool _rawImagesEnabled;
        private bool _samplesEnabled = false;
        private List<AdditionalSampleDetail> _additionalSampleDetails = new List<AdditionalSampleDetail>();
        private int _imageQuality;
        private string _version;
        private string _libraryVersion;
        private string _licenseKey;
        private DateTime _licenseActivationDate;
        private bool _autoEject = true;
        private TriggerMode _triggerMode = TriggerMode.Auto;
        private bool _scanNotificationsEnabled = false;
        private bool _processingNotificationsEnabled = false;
        private bool _scannerConnectedNotificationsEnabled = false;
        private List<ClassificationInfo> _supportedDocumentTypes;
        private ObservableCollection<ScannerInfo> _scanners = new ObservableCollection<ScannerInfo>();
        private readonly List<ScannerType> _excludedScanners = new List<ScannerType>();
        private MdlConfiguration _mdlConfiguration;
        private bool _engineProcessConnected;
        private List<NamedPipeImageServerManager> _imageManagers = new List<NamedPipeImageServerManager>();
        private const int AckTimeout = 60000;

        /// <summary>
        /// Occurs when the IdentificationEngine makes or loses connection with the engine process.
        /// </summary>
        public event EventHandler<bool> EngineConnectionChanged;

        /// <summary>
        /// Occurs when a document scan is starting.
        /// </summary>
        public event EventHandler<EventArgs> ScanStarted;

        /// <summary>
        /// Occurs when a document scan has encountered an error.
        /// </summary>
        public event EventHandler<EventArgs> ScanError;

        public event EventHandler<EventArgs> MdlPromptForNfc;
        public event EventHandler<EventArgs> MdlNfcNotAvailable;
        public event EventHandler<EventArgs> MdlConnecting;
        public event EventHandler<EventArgs> MdlReceiving;
        public event EventHandler<EventArgs> MdlRequestSent;
        public event EventHandler<EventArgs> MdlConsentDeclined;

        /// <summary>
        /// Occurs when a document scan has completed.
        /// </summary>
        public event EventHandler<EventArgs> ScanCompleted;

        /// <summary>
        /// Occurs when a document scan is starting the classification process.
        /// </summary>
        public event EventHandler<EventArgs> Classifying;

        /// <summary>
        /// Occurs when additional pages have been detected for a multi-page document.
        /// </summary>
        public event EventHandler<RescanEventArgs> PromptAdditionalPages;

        /// <summary>
        /// Occurs when a magnetic stripe card has been detected for a multi-page document.
        /// </summary>
        public event EventHandler<EventArgs> PromptMagStripe;

        /// <summary>
        /// Occurs when a document is being parsed for OCR.
        /// </summary>
        public event EventHandler<EventArgs> Parsing;

        /// <summary>
        /// Occurs when a document is being validated for authentication features.
        /// </summary>
        public event EventHandler<EventArgs> Authenticating;

        /// <summary>
        /// Occurs when a document scan has completed, classification is performed, the document is successfully processed and
        /// passed to the provided <see cref="Document"/> callback delegate.
        /// </summary>
        public event EventHandler<Document> ProcessingComplete;

        /// <summary>
        /// Occurs when a sample document has been created.
        /// </summary>
        public event EventHandler<SampleDocument> SampleProcessingComplete;

        /// <summary>
        /// Occurs when a supported scanner is connected to the computer.
        /// </summary>
        public event EventHandler<ScannerInfo> ScannerConnected;

        /// <summary>
        /// Occurs when a supported scanner is disconnected from the computer.
        /// </summary>
        public event EventHandler<ScannerInfo> ScannerDisconnected;

        /// <summary>
        /// Occurs when a scanner's cover is closed.  Only applicable to scanners that support an open/close cover.
        /// </summary>
        public event EventHandler<ScannerInfo> CoverClosed;

        /// <summary>
        /// Occurs when a scanner's cover is opened.  Only applicable to scanners that support an open/close cover.
        /// </summary>
        public event EventHandler<ScannerInfo> CoverOpen;

        public event EventHandler<ScannerInfo> DocumentInserted;

        public event EventHandler<ScannerInfo> DocumentRemoved;

        public event EventHandler<ScannerInfo> ScannerJammed;

        public event EventHandler<ScannerInfo> JamCleared;

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public event EventHandler<DeviceEngagementMode?> OverrideMdlEngagementChanged;

        /// <summary>
        /// Gets or sets the directory path for the VPL files.
        /// </summary>
        public string VPLPath
        {
            get
            {
                return _vplPath;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    // While connected, the local field is updated before the engine answers. A
                    // later report of the same name through EnginePropertyChanged overwrites it.
                    _vplPath = value;
                    _comm.CallMethod("SetVPLPath", value);
                }
                else
                {
                    // Before the engine connects the value is only queued, and the getter keeps
                    // returning the previous value until the queue is replayed. Setting this
                    // property again before the engine connects replaces the queued value. The
                    // other settable properties below follow the same rule.
                    _offlineProperties["VPLPath"] = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether VPL should be used during the authentication features.
        /// </summary>
        public bool VPLEnabled
        {
            get
            {
                return _vplEnabled;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _vplEnabled = value;
                    _comm.CallMethod("SetVPLEnabled", value);
                }
                else
                {
                    _offlineProperties["VPLEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether logging should be performed for the Document Engine and Document Engine Library processes.
        /// </summary>
        public bool LoggingEnabled
        {
            get
            {
                return _loggingEnabled;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _loggingEnabled = value;
                    _comm.CallMethod("EnableLogging", value);
                }
                else
                {
                    _offlineProperties["LoggingEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to capture both front and reverse images when scanning a document.
        /// </summary>
        /// <remarks>
        /// Setting <see cref="DuplexModeEnabled"/> to true will override the default behavior of which side of the document is scanned, to scan the other side
        /// and capture the document images.  Otherwise the SDK uses the last known paper orientation and keeps it consistent per batch.
        /// </remarks>
        public bool DuplexModeEnabled
        {
            get
            {
                return _duplexModeEnabled;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _duplexModeEnabled = value;
                    _comm.CallMethod("EnableDuplexMode", value);
                }
                else
                {
                    _offlineProperties["DuplexModeEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to capture the reverse side of document when scanning passports and document is not already oriented to document number side.
        /// </summary>
        public bool DuplexForPassports
        {
            get
            {
                return _duplexForPassports;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _duplexForPassports = value;
                    _comm.CallMethod("EnableDuplexForPassports", value);
                }
                else
                {
                    _offlineProperties["DuplexForPassports"] = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether to capture the raw front and reverse images, before each image is dewarped and post-processed.
        /// </summary>
        public bool RawImagesEnabled
        {
            get
            {
                return _rawImagesEnabled;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _rawImagesEnabled = value;
                    _comm.CallMethod("EnableRawImages", value);
                }
                else
                {
                    _offlineProperties["RawImagesEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets whether sample data should be collected when creating a <see cref="DocumentProfile"/>.
        /// </summary>
        public bool SamplesEnabled
        {
            get
            {
                return _samplesEnabled;
            }
        }

        /// <summary>
        /// Gets the list of additional keywords or content that is being collected when creating a DocumentProfile.
        /// </summary>
        public List<AdditionalSampleDetail> AdditionalSampleDetails
        {
            get
            {
                return _additionalSampleDetails;
            }
        }

        /// <summary>
        /// Gets or sets the compression percentage (quality) at which to save the resulting document images.  Maximum quality is 100.
        /// </summary>
        public int ImageQuality
        {
            get
            {
                return _imageQuality;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _imageQuality = value;
                    _comm.CallMethod("SetImageQuality", value);
                }
                else
                {
                    _offlineProperties["ImageQuality"] = value;
                }
            }
        }

        /// <summary>
        /// Gets the current Engine version as reported by the Document Engine service.
        /// </summary>
        /// <remarks>
        /// If a valid version is not reported, e.g. the Document Engine service is offline, then this value will be null or empty.
        /// </remarks>
        public string Version
        {
            get
            {
                return _version;
            }
        }

        /// <summary>
        /// Gets the Document Engine library version for the Document Engine service.
        /// </summary>
        public string LibraryVersion
        {
            get
            {
                return _libraryVersion;
            }
        }

        /// <summary>
        /// Gets the current license key.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
        }

        /// <summary>
        /// Gets the Document Engine software activation expiration date/time.
        /// </summary>
        [Obsolete("LicenseActivationDate is deprecated, please use LicenseExpirationDate instead.", true)]
        public DateTime LicenseActivationDate
        {
            get
            {
                return _licenseActivationDate;
            }
        }

        /// <summary>
        /// Gets the Document Engine software activation expiration date/time.
        /// </summary>
        public DateTime LicenseExpirationDate
        {
            get
            {
                return _licenseActivationDate;
            }
        }

        /// <summary>
        /// Gets the support maintenance expiration date/time.
        /// </summary>
        public DateTime LicenseMaintenanceExpirationDate { get; private set; }

        /// <summary>
        /// Gets or sets whether to automatically eject the card from the eMag after scan.
        /// </summary>
        public bool AutoEject
        {
            get
            {
                return _autoEject;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _autoEject = value;
                    _comm.CallMethod("SetAutoEject", value);
                }
                else
                {
                    _offlineProperties["AutoEject"] = value;
                }
            }
        }

        public TriggerMode TriggerMode
        {
            get
            {
                return _triggerMode;
            }

            set
            {
                if (_engineProcessConnected)
                {
                    _triggerMode = value;
                    _comm.CallMethod("SetTriggerMode", value);
                }
                else
                {
                    _offlineProperties["TriggerMode"] = value;
                }
            }
        }

        /// <summary>
        /// Gets whether notifications are to be sent for ScanStarted, ScanError, and ScanCompleted.
        /// </summary>
        public bool ScanNotificationsEnabled
        {
            get
            {
                return _scanNotificationsEnabled;
            }
            set
            {
                if (_engineProcessConnected)
                {
                    _scanNotificationsEnabled = value;
                    _comm.CallMethod("ScanNotificationsEnabled", value);
                }
                else
                {
                    _offlineProperties["ScanNotificationsEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets whether notifications are to be sent for Classifying, Parsing, Authenticating, and ProcessingComplete.
        /// </summary>
        public bool ProcessingNotificationsEnabled
        {
            get
            {
                return _processingNotificationsEnabled;
            }
            set
            {
                if (_engineProcessConnected)
                {
                    _processingNotificationsEnabled = value;
                    _comm.CallMethod("ProcessingNotificationsEnabled", value);
                }
                else
                {
                    _offlineProperties["ProcessingNotificationsEnabled"] = value;
                }
            }
        }

        /// <summary>
        /// Gets whether notifications are to be sent for ScannerConnected.
        /// </summary>
        public bool ScannerConnectedNotificationsEnabled
        {
            get
            {
                return _scannerConnectedNotificationsEnabled;
            }
            set
            {
                if (_engineProcessConnected)
                {
                    _scannerConnectedNotificationsEnabled = value;
                    _comm.CallMethod("ScannerConnectedNotificationsEnabled", value);
                }
                else
                {
                    _offlineProperties["ScannerConnectedNotificationsEnabled"] = value;
                }
            }
        }

        public List<ClassificationInfo> SupportedDocumentTypes
        {
            get { return _supportedDocumentTypes; }
        }

        public ObservableCollection<ScannerInfo> Scanners
        {
            get { return _scanners; }
            private set
            {
                _scanners = value;
                OnPropertyChanged(nameof(Scanners));
            }
        }

        public MdlConfiguration MdlConfiguration
        {
            get { return _mdlConfiguration; }
            set
            {
                if (_engineProcessConnected)
                {
                    _mdlConfiguration = value;
                    _comm.CallMethod("SetMdlConfiguration", value);
                }
                else
                {
                    // Queued like the other settings until the engine connects.
                    _offlineProperties["MdlConfiguration"] = value;
                }
            }
        }

        public Version SDKVersion
        {
            // Reports this library's assembly version, not the engine's Version.
            get { return GetType().Assembly.GetName().Version; }
        }

        public bool EngineProcessConnected
        {
            get { return _engineProcessConnected; }
            private set
            {
                // Notifications are raised only on an actual change, so setting false in
                // Initialize while already disconnected raises nothing.
                if (_engineProcessConnected != value)
                {
                    _engineProcessConnected = value;

                    Invoke(() => { OnPropertyChanged(nameof(EngineProcessConnected)); });
                    Invoke(EngineConnectionChanged, value);
                }
            }
        }

        public string License { get; set; }

        /// <summary>
        /// Constructor for EngineSDK that will use default endpoint
        /// </summary>
        public IdentificationEngine()
        {
        }

        /// <summary>
        /// Constructor for EngineSDK that will exclude specified scanner types selected by the engine on initialization, such a MiCheckScanner
        /// </summary>
        /// <param name="excludedScanners">Scanner types to exclude -- these types will not be reported as an available scanner type and the engine will not attempt to use one if one is available.</param>
        public IdentificationEngine(IEnumerable<ScannerType> excludedScanners)
        {
            if (excludedScanners != null)
            {
                foreach (ScannerType scanner in excludedScanners)
                {
                    _excludedScanners.Add(scanner);
                }
            }
        }

        /// <summary>
        /// Constructor for EngineSDK that will communicate with engine endpoint specified
        /// </summary>
        /// <param name="endpoint"></param>
        public IdentificationEngine(string endpoint)
        {
            _endpoint = endpoint;
        }

        /// <summary>
        /// Constructor for EngineSDK that will use custom endpoint and exclude specified scanner selected by engine
        /// on initialization, such as the MiCheckScanner.
        /// </summary>
        /// <param name="endpoint">engine endpoint</param>
        /// <param name="excludedScanners">Scanner types to exclude -- these types will not be reported as an available scanner type and the engine will not attempt to use one if one is available.</param>
        public IdentificationEngine(string endpoint, IEnumerable<ScannerType> excludedScanners)
        {
            _endpoint = endpoint;

            foreach(ScannerType scanner in excludedScanners)
            {
                _excludedScanners.Add(scanner);
            }
        }

        /// <summary>
        /// Initialize identification engine, read default settings, and start engine process if it hasn't already been started
        /// </summary>
        /// <param name="enginePath">optional path to engine executable -- if not provided will use default path</param>
        /// <returns></returns>
        public bool Initialize(string enginePath = null)
        {
            // if user has selected a custom endpoint that we're not going to be looking
            // for a local engine process that exists or attempt to start it
            if (!EngineCommunication.DoesEndpointExist(_endpoint))
            {
                // check if the service is already installed so that we can engine executable
                // engine process is launched by default as Document service but can be customized by calling the constructor
                // with custom endpoint
                if (string.IsNullOrWhiteSpace(enginePath))
                {
                    // This falls back to the registry install path, which can still be null. In
                    // that case no launch is attempted.
                    enginePath = GetInstalledEnginePath();
                }

                // If the executable is not found, no process is started and no error is raised
                // here. The connection attempt below then decides the outcome.
                if (EngineExeExists(enginePath))
                {
                    try
                    {
                        // no engine installed on default endpoint -- go ahead and start the engine process
                        LaunchEngineProcess(enginePath);
                    }
                    catch (FileNotFoundException)
                    {
                        throw new Exception("Engine could not be found at specified install path. Ensure Document Engine is installed.");
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Engine process could not be started: " + e.Message);
                    }
                }
            }

            // Connection is reported only when the engine sends EngineProcessConnected through
            // EnginePropertyChanged. Until then, every setter queues its value instead of calling
            // the engine.
            EngineProcessConnected = false;

            if (!InitializeCommunication())
            {
                throw new Exception("Failed to initialize communication to the Document Engine. Ensure Engine is installed and up to date. If using a custom endpoint, ensure endpoint is currently being hosted.");
            }

            // Initialize never returns false; every failure path throws.
            return true;
        }

        public static bool IsEngineInstalled()
        {
            return EngineExeExists(GetInstalledEnginePath());
        }

        private static bool EngineExeExists(string enginePath)
        {
            // Null, empty or whitespace paths count as not installed.
            if (!String.IsNullOrWhiteSpace(enginePath) && (File.Exists(Path.Combine(enginePath, "Engine.DocumentEngine.exe"))))
            {
                return true;
            }

            return false;
        }

        private void LaunchEngineProcess(string enginePath)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = "Engine.DocumentEngine.exe";
            startInfo.Arguments = GetEngineLaunchArgs();

            // Without a path, the bare file name is left for Process.Start to resolve. With one,
            // the engine starts with its install folder as working directory.
            if (!string.IsNullOrWhiteSpace(enginePath))
            {
                startInfo.FileName = Path.Combine(enginePath, startInfo.FileName);
                startInfo.WorkingDirectory = enginePath;
            }

            Process.Start(startInfo);
        }

        internal string GetEngineLaunchArgs()
        {
            List<string> args = new List<string>();

            // Only a non-default endpoint is passed on. With the default endpoint and no license,
            // the arguments consist of the excluded scanner names alone.
            if (_endpoint != EngineEndpoint)
            {
                // provide custom endpoint to engine service
                args.Add("--endpoint");
                args.Add(InternalHelpers.EncodeParameterArgument(_endpoint));
            }

            if (!string.IsNullOrWhiteSpace(License))
            {
                args.Add("--license");
                args.Add(InternalHelpers.EncodeParameterArgument(License));
            }

            // Excluded scanner types follow as bare enum names without an option flag. A custom
            // endpoint, a license and one excluded type give five space-separated items:
            // "--endpoint", the encoded endpoint, "--license", the encoded license, and the type
            // name.
            args.AddRange(_excludedScanners.Select(c => c.ToString()));

            return String.Join(" ", args);
        }

        public static string GetInstalledEnginePath()
        {
            string path = string.Empty;

            // Each lookup runs only if the previous one found nothing: first key, its Wow6432Node
            // counterpart, then the second key and its Wow6432Node counterpart. Registry.GetValue
            // returns null for a missing key, and the "as string" cast turns non-string values
            // into null. The result is therefore null when no key holds a path.
            path = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Drarimex\\Identification Engine", "InstallPath", null) as string;
            
            if (string.IsNullOrWhiteSpace(path))
            {
                path = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Drarimex\\Identification Engine", "InstallPath", null) as string;
				
				if (string.IsNullOrWhiteSpace(path))
				{
					path = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Valnefen", "InstallPath", null) as string;
					
					if (string.IsNullOrWhiteSpace(path))
					{
						path = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Valnefen", "InstallPath", null) as string;
					}
				}
            }

            return path;
        }

        private bool InitializeCommunication()
        {
            try
            {
                _comm = new EngineCommunication();

                _comm.EngineEventReceived += EngineEventReceived;
                _comm.EnginePropertyChanged += EnginePropertyChanged;
                _comm.Initialize(_endpoint);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception while initializing communication: " + ex.Message);
                Common.Logger.Logger.Log(Common.Logger.LogLevel.Error, null, ex);
                return false;
            }
        }

        /// <summary>
        /// Maps engine event names to this class's events. eventArg is cast to the type each event
        /// expects, so an argument of another type throws InvalidCastException here, before
        /// anything is dispatched. Unknown names are ignored.
        /// </summary>
        private void EngineEventReceived(string eventName, object eventArg)
        {
            switch (eventName)
            {
                case "ScanStarted":
                    Invoke(ScanStarted, (EventArgs)eventArg);
                    break;
                case "ScanError":
                    Invoke(ScanError, (EventArgs)eventArg);
                    break;
                case "ScanCompleted":
                    Invoke(ScanCompleted, (EventArgs)eventArg);
                    break;
                case "Classifying":
                    Invoke(Classifying, (EventArgs)eventArg);
                    break;
                case "Parsing":
                    Invoke(Parsing, (EventArgs)eventArg);
                    break;
                case "Authenticating":
                    Invoke(Authenticating, (EventArgs)eventArg);
                    break;
                case "ProcessingComplete":
                    Invoke(ProcessingComplete, (Document)eventArg);
                    break;
                case "MdlConnecting":
                    Invoke(MdlConnecting, (EventArgs)eventArg);
                    break;
                case "MdlReceiving":
                    Invoke(MdlReceiving, (EventArgs)eventArg);
                    break;
                case "MdlRequestSent":
                    Invoke(MdlRequestSent, (EventArgs)eventArg);
                    break;
                case "MdlConsentDeclined":
                    Invoke(MdlConsentDeclined, (EventArgs)eventArg);
                    break;
                case "MdlPromptForNfc":
                    Invoke(MdlPromptForNfc, (EventArgs)eventArg);
                    break;
                case "MdlNfcNotAvailable":
                    Invoke(MdlNfcNotAvailable, (EventArgs)eventArg);
                    break;
                case "OverrideMdlEngagementChanged":
                    Invoke(OverrideMdlEngagementChanged, (DeviceEngagementMode?)eventArg);
                    break;
                case "ScannerConnected":
                    ScannerInfo connectedScanner = (ScannerInfo)eventArg;
                    Invoke(ScannerConnected, connectedScanner);
                    // The collection is changed inside a dispatched action because WPF-bound
                    // ObservableCollection changes must happen on the dispatcher thread. The
                    // ScannerConnected event and this addition are queued separately, so a handler
                    // may run before the scanner appears in Scanners.
                    Invoke(() => { Scanners.Add(connectedScanner); });
                    break;
                case "ScannerDisconnected":
                    ScannerInfo disconnectedScanner = (ScannerInfo)eventArg;
                    Invoke(ScannerDisconnected, disconnectedScanner);
                    Invoke(() =>
                    {
                        // Scanners are matched on both name and serial number. If none matches,
                        // FirstOrDefault yields null and Remove(null) leaves the collection
                        // unchanged.
                        Scanners.Remove(Scanners.FirstOrDefault(c => c.ScannerName == disconnectedScanner.ScannerName && c.SerialNumber == disconnectedScanner.SerialNumber));
                    });
                    break;
                case "CoverOpen":
                    Invoke(CoverOpen, (ScannerInfo)eventArg);
                    break;
                case "CoverClosed":
                    Invoke(CoverClosed, (ScannerInfo)eventArg);
                    break;
                case "DocumentInserted":
                    Invoke(DocumentInserted, (ScannerInfo)eventArg);
                    break;
                case "DocumentRemoved":
                    Invoke(DocumentRemoved, (ScannerInfo)eventArg);
                    break;
                case "ScannerJammed":
                    Invoke(ScannerJammed, (ScannerInfo)eventArg);
                    break;
                case "JamCleared":
                    Invoke(JamCleared, (ScannerInfo)eventArg);
                    break;
                case "PromptAdditionalPages":
                    Invoke(PromptAdditionalPages, (RescanEventArgs)eventArg);
                    break;
                case "PromptMagStripe":
                    Invoke(PromptMagStripe, (EventArgs)eventArg);
                    break;
                case "SampleProcessingComplete":
                    Invoke(SampleProcessingComplete, (SampleDocument)eventArg);
                    break;
            }
        }

        private void EnginePropertyChanged(string propertyName, object value)
        {
            // All fields are written inside a dispatched action, so they change on the dispatcher
            // thread after this method has returned.
            Invoke(() =>
            {
                switch (propertyName)
                {
                    case "VPLPath":
                        _vplPath = value as string;
                        break;
                    case "VPLEnabled":
                        _vplEnabled = (bool)value;
                        break;
                    case "LoggingEnabled":
                        _loggingEnabled = (bool)value;
                        break;
                    case "DuplexModeEnabled":
                        _duplexModeEnabled = (bool)value;
                        break;
                    case "DuplexForPassports":
                        _duplexForPassports = (bool)value;
                        break;
                    case "ImageQuality":
                        // Numeric values reported by the engine arrive boxed as long, and a boxed
                        // long cannot be unboxed straight to int. It is unboxed to long first and
                        // then narrowed.
                        _imageQuality = (int)(long)value;
                        break;
                    case "RawImagesEnabled":
                        _rawImagesEnabled = (bool)value;
                        break;
                    case "SamplesEnabled":
                        _samplesEnabled = (bool)value;
                        break;
                    case "AdditionalSampleDetails":
                        _additionalSampleDetails = JsonConvert.DeserializeObject<List<AdditionalSampleDetail>>(value.ToString());
                        break;
                    case "ScanNotificationsEnabled":
                        _scanNotificationsEnabled = (bool)value;
                        break;
                    case "ProcessingNotificationsEnabled":
                        _processingNotificationsEnabled = (bool)value;
                        break;
                    case "ScannerConnectedNotificationsEnabled":
                        _scannerConnectedNotificationsEnabled = (bool)value;
                        break;
                    case "Version":
                        _version = value as string;
                        break;
                    case "LibraryVersion":
                        _libraryVersion = value as string;
                        break;
                    case "LicenseKey":
                        _licenseKey = value as string;
                        break;
                    case "LicenseActivationDate":
                    case "LicenseExpirationDate":
                        _licenseActivationDate = (DateTime)value;
                        break;
                    case "LicenseMaintenanceExpirationDate":
                        LicenseMaintenanceExpirationDate = (DateTime)value;
                        break;
                    case "AutoEject":
                        _autoEject = (bool)value;
                        break;
                    case "TriggerMode":
                        _triggerMode = (TriggerMode)value;
                        break;
                    case "SupportedDocumentTypes":
                        _supportedDocumentTypes = JsonConvert.DeserializeObject<List<ClassificationInfo>>(value.ToString());
                        break;
                    case "Scanners":
                        // The whole collection is replaced, so handlers attached to the old
                        // collection's CollectionChanged see no further changes. The Scanners
                        // setter raises PropertyChanged for the new instance, and the shared call
                        // after the switch raises it again.
                        Scanners = new ObservableCollection<ScannerInfo>(JsonConvert.DeserializeObject<List<ScannerInfo>>(value.ToString()));
                        break;
                    case "MdlConfiguration":
                        _mdlConfiguration = JsonConvert.DeserializeObject<MdlConfiguration>(value.ToString());
                        // The field is set directly so the engine-reported value is not sent back
                        // to the engine through the setter. The shared call after the switch
                        // raises this notification a second time.
                        OnPropertyChanged(nameof(MdlConfiguration));
                        break;
                    case "EngineProcessConnected":
                        // The field is set directly rather than through the EngineProcessConnected
                        // setter, which bypasses that setter's change check and notifications.
                        // PropertyChanged is raised by the shared call after the switch, and
                        // EngineConnectionChanged is raised just below. The flag must be true
                        // before the queues are replayed, because each setter forwards to the
                        // engine only when it is set. Otherwise the setters would add back into
                        // the dictionary being enumerated.
                        _engineProcessConnected = (bool)value;

                        if (_engineProcessConnected)
                        {
                            // Queued settings and the deferred EnableSamples call are sent to the
                            // engine before EngineConnectionChanged is queued.
                            ProcessOfflineProperties();
                            ProcessOfflineMethods();
                        }

                        Invoke(EngineConnectionChanged, (bool)value);

                        if (_engineProcessConnected)
                        {
                            // Exclusions are sent on every transition to connected, so a
                            // reconnected engine process receives them again.
                            ExcludeDevices();
                        }
                        break;
                    default:
                        // Names not listed here end the action without raising PropertyChanged.
                        return;
                }

                OnPropertyChanged(propertyName);

                // LicenseExpirationDate and the obsolete LicenseActivationDate read the same
                // field, so a report under either name raises change notifications for both.
                if (propertyName == "LicenseActivationDate")
                {
                    OnPropertyChanged("LicenseExpirationDate");
                }
                else if (propertyName == "LicenseExpirationDate")
                {
                    OnPropertyChanged("LicenseActivationDate");
                }
            });
        }

        /// <summary>
        /// Applies the property values that were set before the engine process was connected.
        /// </summary>
        private void ProcessOfflineProperties()
        {
            // This runs only once the connection flag is true. Each setter therefore takes its
            // connected branch and sends the value to the engine instead of writing back into the
            // dictionary being enumerated.
            foreach (KeyValuePair<string, object> property in _offlineProperties)
            {
                string name = property.Key;
                object value = property.Value;

                switch (name)
                {
                    case "VPLPath":
                        VPLPath = value as string;
                        break;
                    case "VPLEnabled":
                        VPLEnabled = (bool)value;
                        break;
                    case "LoggingEnabled":
                        LoggingEnabled = (bool)value;
                        break;
                    case "DuplexModeEnabled":
                        DuplexModeEnabled = (bool)value;
                        break;
                    case "DuplexForPassports":
                        DuplexForPassports = (bool)value;
                        break;
                    case "ImageQuality":
                        // Here the value was boxed from the int passed to the ImageQuality setter,
                        // so a direct unbox to int is correct. Values coming from the engine need
                        // the (int)(long) cast instead.
                        ImageQuality = (int)value;
                        break;
                    case "RawImagesEnabled":
                        RawImagesEnabled = (bool)value;
                        break;
                    case "AutoEject":
                        AutoEject = (bool)value;
                        break;
                    case "ScanNotificationsEnabled":
                        ScanNotificationsEnabled = (bool)value;
                        break;
                    case "ProcessingNotificationsEnabled":
                        ProcessingNotificationsEnabled = (bool)value;
                        break;
                    case "ScannerConnectedNotificationsEnabled":
                        ScannerConnectedNotificationsEnabled = (bool)value;
                        break;
                    case "TriggerMode":
                        TriggerMode = (TriggerMode)value;
                        break;
                    case "MdlConfiguration":
                        MdlConfiguration = value as MdlConfiguration;
                        break;
                    default:
                        return;
                }
            }

            _offlineProperties.Clear();
        }

        /// <summary>
        /// Calls the methods that were deferred before the engine process was connected.
        /// </summary>
        private void ProcessOfflineMethods()
        {
            foreach (KeyValuePair<string, object> method in _offlineMethods)
            {
                string name = method.Key;
                object argument = method.Value;

                // Only EnableSamples is ever queued in _offlineMethods. Replaying it while
                // connected sends directly and does not touch the dictionary being enumerated.
                if (name != "EnableSamples")
                {
                    return;
                }

                // Called while connected, so this goes straight to the engine.
                EnableSamples(argument as SampleCollectionSettings);
            }

            _offlineMethods.Clear();
        }

        /// <summary>
        /// Submit images and associated data to Document Engine for processing
        /// </summary>
        /// <param name="doc"><see cref="ScannedDocument"/> containing the images and other document details to process.</param>
        public void SubmitDocument(ScannedDocument doc)
        {
            // Validation runs before the connection check, so an invalid document throws
            // ArgumentException even while disconnected.
            if (!ScannedDocument.IsValid(doc, out string failureReason))
            {
                throw new ArgumentException("The document submitted is not valid." + Environment.NewLine + failureReason);
            }

            if (!EngineProcessConnected)
            {
                throw new InvalidOperationException("Unable to submit document to Engine: Engine is not connected");
            }

            // create copy the submitted document to be sent to engine -- need to do this because we may modify the document before submitting
            doc = doc.Copy();

            // host images in local named pipe images servers to be passed to engine process so client code can continue as they
            // were before engine
            HostImages(doc);

            // The engine receives the copy whose image bytes are pipe names.
            _comm.CallMethod("SubmitDocument", doc);
        }

        /// <summary>
        /// Submit MDL data to Document Engine for processing directly from a QR code / text provided by MDL reader or other means.
        /// </summary>
        /// <param name="qrCode"><see cref="String"/> containing MDL data.</param>
        public void SubmitMdl(string qrCode)
        {
            _comm.CallMethod("SubmitMdl", qrCode);
        }

        /// <summary>
        /// Poll for change scanner devices are enabled
        /// </summary>
        public void PollForDeviceChanges()
        {
            _comm.CallMethod("PollForDeviceChanges");
        }

        public void DisableClassificationNextScan(bool reenable = false)
        {
            _comm.CallMethod("DisableClassificationNextScan", reenable);
        }

        public void TriggerScan()
        {
            _comm.CallMethod("TriggerScan");
        }

        public void CancelScan()
        {
            _comm.CallMethod("CancelScan");
        }

        public void EjectCard()
        {
            _comm.CallMethod("EjectCard");
        }

        public void CaptureCard()
        {
            _comm.CallMethod("CaptureCard");
        }

        public void CancelAdditionalPages()
        {
            _comm.CallMethod("CancelAdditionalPages");
        }

        public void CancelMagStripe()
        {
            _comm.CallMethod("CancelMagStripe");
        }

        public void RefreshDatabase()
        {
            _comm.CallMethod("RefreshDatabase");
        }

        public void Shutdown()
        {
            _comm.CallMethod("Shutdown");
        }

        public void ShutdownEngine()
        {
            _comm.CallMethod("ShutdownEngine");
        }

        public void EnableSamples(SampleCollectionSettings sampleCollectionSettings)
        {
            if (_engineProcessConnected)
            {
                _comm.CallMethod("EnableSamples", sampleCollectionSettings);
            }
            else
            {
                // if engine isn't running yet, defer to call until engine process connection is made
                if (!_offlineMethods.ContainsKey("EnableSamples"))
                {
                    // Only the first settings passed while disconnected are kept; later calls
                    // before connection are ignored.
                    _offlineMethods.Add("EnableSamples", sampleCollectionSettings);
                }
            }
        }

        public void DisableSamples()
        {
            _comm.CallMethod("DisableSamples");
        }

        public void OverrideMdlEngagement(DeviceEngagementMode deviceEngagementMode)
        {
            _comm.CallMethod("OverrideMdlEngagement", deviceEngagementMode);
        }

        public void CancelMdlEngagementOverride()
        {
            _comm.CallMethod("CancelMdlEngagementOverride");
        }

        #region Obsolete methods

        [Obsolete]
        public void SetTerminalCertificateAndKey(byte[] certificate, byte[] privateKey)
        {
            // do nothing
        }

        [Obsolete]
        public void EnableEAC(string certificatesDirectory)
        {
            // do nothing
        }

        #endregion Obsolete methods

        /// <summary>
        /// Called on initialization to setup the scanners to be excluded.
        /// </summary>
        private void ExcludeDevices()
        {
            _comm.CallMethod("ExcludeDevices", _excludedScanners);
        }

        /// <summary>
        /// Replaces the bytes of every non-null image with the name of a named-pipe server that
        /// hosts them. This is why SubmitDocument works on a copy: the caller's document keeps its
        /// image bytes. Nothing is hosted when Images is null, and entries whose Image is null are
        /// left as they are.
        /// </summary>
        private void HostImages(ScannedDocument document)
        {
            if (document.Images != null)
            {
                NamedPipeImageServerManager imgSrv = new NamedPipeImageServerManager(1);

                foreach (ScannedImage image in document.Images)
                {
                    if (image.Image != null)
                    {
                        //This code is included for support of TemplateReplace, which can be called multiple times in succession.  This would result in the same name being used when the
                        //SDK called CreateOneWayClient.  This should be avoided by creating a unique endpoint each time CreateOneWayClient is called.
                        string imagePipeName = Guid.NewGuid().ToString() + image.Image.Length.ToString();
                        imgSrv.AddNamedPipeImageServer(imagePipeName, image.Image);
                        // The bytes sent to the engine are the UTF-8 encoding of the pipe name,
                        // not the image itself.
                        image.Image = System.Text.Encoding.UTF8.GetBytes(imagePipeName);
                    }
                }

                lock (_imageManagers)
                {
                    // The manager is kept in the list so it stays referenced while its servers are
                    // in use. It is removed and disposed only when its timer fires.
                    _imageManagers.Add(imgSrv);
                }

                imgSrv.TimeoutReached += ImgSrv_TimeoutReached;
                // AckTimeout is 60000 ms, so each submitted document's image servers stay up for
                // 60 seconds.
                imgSrv.StartTimer(TimeSpan.FromMilliseconds(AckTimeout));
            }
        }

        private void ImgSrv_TimeoutReached(NamedPipeImageServerManager manager)
        {
            // Unhooked before disposal so the handler is not left attached to a disposed manager.
            manager.TimeoutReached -= ImgSrv_TimeoutReached;

            // Add and remove take the same lock, so submissions and expiring timers never change
            // the list at the same time.
            lock (_imageManagers)
            {
                _imageManagers.Remove(manager);
            }

            manager.Dispose();
        }

        /// <summary>
        /// Invokes the event on the current application's Dispatcher, or on the current thread's Dispatcher if there is none.
        /// </summary>
        /// <typeparam name="T">Type of argument used with the event.</typeparam>
        /// <param name="e">The <see cref="EventHandler{T}"/> to raise.</param>
        /// <param name="param">The arguement to pass to the <see cref="EventHandler{T}"/>.</param>
        private void Invoke<T>(EventHandler<T> e, T param)
        {
            if (e != null)
            {
                // Each call is queued on the thread pool and then posted with BeginInvoke, so the
                // caller returns at once and handlers run later on the WPF dispatcher thread.
                // Separate calls are queued independently, and their relative order is not fixed
                // by this method.
                Task.Run(() =>
                {
                    if (Application.Current != null && Application.Current.Dispatcher != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(e, this, param);
                    }
                    else
                    {
                        // Without a WPF Application, Dispatcher.CurrentDispatcher belongs to the
                        // thread-pool thread running this task, so the handler runs synchronously
                        // on that thread.
                        Dispatcher.CurrentDispatcher.Invoke(e, this, param);
                    }
                });
            }
        }

        /// <summary>
        /// Same dispatching as Invoke&lt;T&gt;, used for code that touches WPF-bound state such as
        /// the Scanners collection and PropertyChanged.
        /// </summary>
        private void Invoke(Action action)
        {
            Task.Run(() =>
            {
                if (Application.Current != null && Application.Current.Dispatcher != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(action);
                }
                else
                {
                    Dispatcher.CurrentDispatcher.Invoke(action);
                }
            });
        }
    }
}
