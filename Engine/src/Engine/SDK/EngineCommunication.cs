/*
 * Connects a client to a document engine over a named endpoint, forwards string-named commands to
 * it and republishes its events through EngineEventReceived and EnginePropertyChanged. Initialize
 * starts a background thread that retries TryConnect once a second until a client exists, and
 * TryConnect registers the engine callbacks on each new client before connecting. Commands go
 * through SafeExecute, which retries once on a fresh connection. If that fails, it drops the
 * client, reports EngineProcessConnected as false and restarts the reconnect loop, as
 * Connection_Closed also does. Image results arrive as pipe references in byte buffers and are
 * swapped for the fetched bytes before the events are raised.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using Engine.SDK.Args;
using Engine.SDK.DigitalID;
using Engine.SDK.Helpers.Comm;
using Engine.SDK.UnifiedIdentificationDocument;
using Engine.SDK.UnifiedIdentificationDocument.Classes;

namespace Engine.SDK
{
    /// <summary>
    /// Holds one engine client in _service at a time, and a null _service means not connected. Each
    /// failure path here sets it to null before starting a new reconnect thread.
    /// </summary>
    public class EngineCommunication : IClientCommunication
    {
        #region Win32 Methods

        /// <summary>
        /// Unicode layout for the wide-character find data filled by FindFirstFile and
        /// FindNextFile. cFileName is a fixed 260-character buffer and is the only field read when
        /// listing pipes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public FILETIME ftCreationTime;
            public FILETIME ftLastAccessTime;
            public FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        private struct FILETIME
        {
            public uint dwLowDateTime;
            public uint dwHighDateTime;
        }

        /// <summary>
        /// Returns a search handle, or -1 when the search fails, which GetNamedPipeNames checks
        /// before reading the data.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindFirstFile(
            string lpFileName,
            out WIN32_FIND_DATA lpFindFileData
            );

        /// <summary>
        /// Returns nonzero while another entry was found, and zero once the listing ends or fails.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int FindNextFile(
            IntPtr hFindFile,
            out WIN32_FIND_DATA lpFindFileData
            );

        /// <summary>
        /// Releases the search handle and is called only after FindFirstFile returned a valid one.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool FindClose(
            IntPtr hFindFile
            );

        #endregion Win32 Methods

        /// <summary>
        /// Raised with an engine event name and a payload, which is an empty EventArgs, a Document,
        /// SampleDocument, ScannerInfo, RescanEventArgs or nullable engagement mode.
        /// </summary>
        public event EventDataHandler EngineEventReceived;

        /// <summary>
        /// Raised with each engine property change except ClientID, and with EngineProcessConnected
        /// and false whenever the connection is dropped.
        /// </summary>
        public event PropertyChangedHandler EnginePropertyChanged;

        private string _engineEndpoint = "DocumentEngineService";

        /// <summary>
        /// Used only as Reconnect's loop condition, while SafeExecute and Connection_Closed test
        /// _service instead.
        /// </summary>
        private bool _engineConnected = false;
        private ELDAVAN.ELDAVAN_Client _service = null;
        /// <summary>
        /// Serializes connection attempts between the reconnect thread and SafeExecute's retry, so
        /// two TryConnect calls do not replace _service at once.
        /// </summary>
        private readonly object _threadLock = new object();
        /// <summary>
        /// Set from the engine's ClientID property change, which is kept here instead of being
        /// forwarded.
        /// </summary>
        private Guid _clientID;

        /// <summary>
        /// Until the reconnect thread has set _service, SafeExecute returns without calling the
        /// engine, so commands issued right after this have no effect.
        /// </summary>
        public void Initialize(string endpoint)
        {
            _engineEndpoint = endpoint;
            StartReconnectThread();
        }

        public void CallMethod(string methodName)
        {
            // Only the listed names reach the engine, and any other name is ignored without error.
            // Shutdown is handled locally so the disconnect handler can be removed first.
            switch (methodName)
            {
                case "PollForDeviceChanges":
                case "TriggerScan":
                case "CaptureCard":
                case "CancelScan":
                case "CancelAdditionalPages":
                case "CancelMagStripe":
                case "RefreshDatabase":
                case "EjectCard":
                case "ShutdownEngine":
                case "DisableSamples":
                case "CancelMdlEngagementOverride":
                    SafeExecute(service => service.Invoke(methodName));
                    break;
                case "Shutdown":
                    Shutdown();
                    break;
                default:
                    break;
            }
        }

        public void CallMethod(string methodName, object arg)
        {
            // Uses the same whitelist for one-argument commands, passing arg through unchanged and
            // ignoring unknown names.
            switch (methodName)
            {
                case "SetVPLPath":
                case "SetVPLEnabled":
                case "EnableLogging":
                case "EnableSamples":
                case "EnableDuplexMode":
                case "EnableDuplexForPassports":
                case "ScanNotificationsEnabled":
                case "EnableRawImages":
                case "SetImageQuality":
                case "SetAdditionalSampleDetails":
                case "SetAutoEject":
                case "SetTriggerMode":
                case "ExcludeDevices":
                case "SubmitDocument":
                case "DisableClassificationNextScan":
                case "SubmitMdl":
                case "ProcessingNotificationsEnabled":
                case "ScannerConnectedNotificationsEnabled":
                case "SetMdlConfiguration":
                case "OverrideMdlEngagement":
                    SafeExecute(service => service.Invoke(methodName, arg));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Unlike the other overloads, any name is forwarded, with the array as the argument list.
        /// </summary>
        public void CallMethod(string methodName, object[] args)
        {
            SafeExecute(service => service.Invoke(methodName, args));
        }

        private void StartReconnectThread()
        {
            // Runs as a background thread, so one still waiting for the engine does not keep the
            // process alive. Every connection loss starts another thread, but a thread that finds
            // _service already set exits on its first pass.
            var thread = new System.Threading.Thread(Reconnect) { IsBackground = true };
            thread.Start();
        }

        private void Reconnect()
        {
            do
            {
                // The lock covers only the connect attempt. SafeExecute connects under the same
                // lock; its error path and Connection_Closed write _service outside this lock.
                lock (_threadLock)
                {
                    // A client already set by SafeExecute's retry counts as connected, so the loop
                    // exits without replacing it.
                    _engineConnected = _service != null || TryConnect();
                }

                if (!_engineConnected)
                {
                    // Pauses one second between failed attempts, so an absent engine is polled
                    // about once a second plus the time Connect takes to fail.
                    System.Threading.Thread.Sleep(1000);
                }
            }
            while (!_engineConnected);
        }

        private bool TryConnect()
        {
            // Detaches the replaced client's disconnect handler, so a late close of that client
            // cannot null out the new one or start another reconnect.
            if (_service != null)
                _service.Disconnected -= Connection_Closed;
            _service = new ELDAVAN.ELDAVAN_Client(_engineEndpoint);
            // Handlers are registered before Connect, so they are in place as soon as the
            // connection opens.
            _service.On("ScanStarted", service_ScanStarted);
            _service.On("ScanError", service_ScanError);
            _service.On("ScanCompleted", service_ScanCompleted);
            _service.On("Classifying", service_Classifying);
            _service.On("Parsing", service_Parsing);
            _service.On("Authenticating", service_Authenticating);
            _service.On<Document>("ProcessingComplete", service_ProcessingComplete);
            _service.On<SampleDocument>("SampleProcessingComplete", service_SampleProcessingComplete);
            _service.On<ScannerInfo>("ScannerConnected", service_ScannerConnected);
            _service.On<ScannerInfo>("ScannerDisconnected", service_ScannerDisconnected);
            _service.On<RescanEventArgs>("PromptAdditionalPages", service_PromptAdditionalPages);
            _service.On("PromptMagStripe", service_PromptMagStripe);
            _service.On<PropertyChangeEventArgs>("PropertyChanged", service_PropertyChanged);
            _service.On<ScannerInfo>("CoverOpen", service_CoverOpen);
            _service.On<ScannerInfo>("CoverClosed", service_CoverClosed);
            _service.On<ScannerInfo>("DocumentInserted", service_DocumentInserted);
            _service.On<ScannerInfo>("DocumentRemoved", service_DocumentRemoved);
            _service.On<ScannerInfo>("ScannerJammed", service_ScannerJammed);
            _service.On<ScannerInfo>("JamCleared", service_JamCleared);
            _service.On("MdlConnecting", service_MdlConnecting);
            _service.On("MdlReceiving", service_MdlReceiving);
            _service.On("MdlRequestSent", service_MdlRequestSent);
            _service.On("MdlPromptForNfc", service_MdlPromptForNfc);
            _service.On("MdlNfcNotAvailable", service_MdlNfcNotAvailable);
            _service.On("MdlConsentDeclined", service_MdlConsentDeclined);
            // The payload is nullable, and null is forwarded as is to EngineEventReceived.
            _service.On<DeviceEngagementMode?>("OverrideMdlEngagementChanged", service_OverrideMdlEngagementChanged);

            try
            {
                _service.Connect(300);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Trace.WriteLine(e.ToString());
                // A failed connect leaves _service null, which both Reconnect and SafeExecute read
                // as not connected.
                _service = null;
                return false;
            }

            // Subscribed only after a successful connect, so a failed attempt never raises
            // Connection_Closed.
            _service.Disconnected += Connection_Closed;

            return true;
        }

        /// <summary>
        /// Runs action on the current client, and if it throws, reconnects under the lock and runs
        /// action once more on the new client. If reconnecting fails, the first exception is
        /// rethrown. That exception, or one from the retry, reaches the outer handlers, which mark
        /// the engine disconnected and start a reconnect thread.
        /// </summary>
        private void SafeExecute(Action<ELDAVAN.ELDAVAN_Client> action)
        {
            try
            {
                // With no client the call is dropped, not queued, even though a reconnect thread
                // may set _service shortly after.
                if (_service == null)
                    return;

                try
                {
                    action(_service);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());

                    ELDAVAN.ELDAVAN_Client client;
                    lock (_threadLock)
                    {
                        if (!TryConnect())
                            throw;
                        // Captured inside the lock, so the retry uses the client just connected
                        // even if another thread changes _service afterwards.
                        client = _service;
                    }

                    action(client);
                }
            }
            catch (InvalidOperationException ex)
            {
                // Both handlers act alike and rethrow nothing, so a failed command shows only in
                // trace output and the EngineProcessConnected change.
                Trace.WriteLine(ex.ToString());
                _service = null;
                EnginePropertyChanged?.Invoke("EngineProcessConnected", false);
                StartReconnectThread();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                _service = null;
                EnginePropertyChanged?.Invoke("EngineProcessConnected", false);
                StartReconnectThread();
            }
        }

        /// <summary>
        /// Raised by the client when its connection drops, and follows the same steps as
        /// SafeExecute's failure path.
        /// </summary>
        private void Connection_Closed(object sender, EventArgs args)
        {
            _service = null;
            EnginePropertyChanged?.Invoke("EngineProcessConnected", false);
            StartReconnectThread();
        }

        private void Shutdown()
        {
            if (_service == null)
                return;

            try
            {
                // Detached first, so the connection closing as the engine shuts down does not
                // reach Connection_Closed and start a reconnect.
                _service.Disconnected -= Connection_Closed;
                _service.Invoke("Shutdown");
                _service = null;
            }
            catch (Exception e)
            {
                // Re-attached when the call fails, so a later drop still starts reconnection, and
                // _service stays set.
                _service.Disconnected += Connection_Closed;
                Common.Logger.Logger.Log(Common.Logger.LogLevel.Error, null, e);
            }
        }

        //Engine event handlers

        #region Callbacks

        private void service_ScanStarted()
        {
            // Signal-only events carry a fresh empty EventArgs.
            EngineEventReceived?.Invoke("ScanStarted", new EventArgs());
        }

        private void service_ScanError()
        {
            EngineEventReceived?.Invoke("ScanError", new EventArgs());
        }

        private void service_ScanCompleted()
        {
            EngineEventReceived?.Invoke("ScanCompleted", new EventArgs());
        }

        private void service_MdlConnecting()
        {
            EngineEventReceived?.Invoke("MdlConnecting", new EventArgs());
        }

        private void service_MdlReceiving()
        {
            EngineEventReceived?.Invoke("MdlReceiving", new EventArgs());
        }

        private void service_MdlRequestSent()
        {
            EngineEventReceived?.Invoke("MdlRequestSent", new EventArgs());
        }

        private void service_MdlConsentDeclined()
        {
            EngineEventReceived?.Invoke("MdlConsentDeclined", new EventArgs());
        }

        private void service_MdlPromptForNfc()
        {
            EngineEventReceived?.Invoke("MdlPromptForNfc", new EventArgs());
        }

        private void service_MdlNfcNotAvailable()
        {
            EngineEventReceived?.Invoke("MdlNfcNotAvailable", new EventArgs());
        }

        private void service_OverrideMdlEngagementChanged(DeviceEngagementMode? deviceEngagementMode)
        {
            EngineEventReceived?.Invoke("OverrideMdlEngagementChanged", deviceEngagementMode);
        }

        private void service_Classifying()
        {
            EngineEventReceived?.Invoke("Classifying", new EventArgs());
        }

        private void service_Parsing()
        {
            EngineEventReceived?.Invoke("Parsing", new EventArgs());
        }

        private void service_Authenticating()
        {
            EngineEventReceived?.Invoke("Authenticating", new EventArgs());
        }

        /// <summary>
        /// Images are replaced in place before subscribers see the document. A null document or a
        /// throwing subscriber is logged here and nothing propagates back to the client.
        /// </summary>
        private void service_ProcessingComplete(Document document)
        {
            Document udoc = null;
            try
            {
                udoc = document;
                GetImages(document);
                EngineEventReceived?.Invoke("ProcessingComplete", udoc);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Processing complete failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_SampleProcessingComplete(SampleDocument sampleDocument)
        {
            try
            {
                // SampleFileData holds fetched bytes by the time the event is raised, or still
                // holds the pipe reference if the fetch failed.
                GetSampleData(sampleDocument);
                EngineEventReceived?.Invoke("SampleProcessingComplete", sampleDocument);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Sample Processing complete failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_ScannerConnected(ScannerInfo scannerInfo)
        {
            try
            {
                // Subscriber exceptions are caught and logged here so they do not propagate back
                // into the client's callback.
                EngineEventReceived?.Invoke("ScannerConnected", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Scanner connected failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_ScannerDisconnected(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("ScannerDisconnected", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Scanner disconnected failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_CoverOpen(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("CoverOpen", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cover open failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_CoverClosed(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("CoverClosed", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cover closed failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_DocumentInserted(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("DocumentInserted", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Document inserted failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_DocumentRemoved(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("DocumentRemoved", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Document removed failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_ScannerJammed(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("ScannerJammed", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Scanner jammed failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_JamCleared(ScannerInfo scannerInfo)
        {
            try
            {
                EngineEventReceived?.Invoke("JamCleared", scannerInfo);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Jam cleared failed: " + ex.Message);
                Trace.WriteLine(ex.ToString());
            }
        }

        private void service_PromptAdditionalPages(RescanEventArgs args)
        {
            // Unlike the scanner handlers, this one has no catch, so subscriber exceptions
            // propagate to whatever invoked the callback.
            EngineEventReceived?.Invoke("PromptAdditionalPages", args);
        }

        private void service_PromptMagStripe()
        {
            EngineEventReceived?.Invoke("PromptMagStripe", new EventArgs());
        }

        private void service_PropertyChanged(PropertyChangeEventArgs args)
        {
            // The match is exact and case-sensitive. Guid.Parse throws on a missing or malformed
            // value, and nothing here catches that.
            if (args.Property == "ClientID")
            {
                _clientID = Guid.Parse(args.Value as string);
            }
            else
            {
                EnginePropertyChanged?.Invoke(args.Property, args.Value);
            }
        }

        #endregion //Callbacks

        //Helpers
        private static string[] GetNamedPipeNames()
        {
            // Stays empty when the search handle is invalid, in which case DoesEndpointExist
            // reports false.
            var pipeNames = new List<string>();

            WIN32_FIND_DATA findData;
            // Wildcard search over the local named-pipe namespace, where each entry's file name is
            // the bare pipe name.
            var findHandle = FindFirstFile(@"\\.\pipe\*", out findData);
            if (findHandle != new IntPtr(-1))
            {
                do
                {
                    // The first result comes from FindFirstFile, so it is added before
                    // FindNextFile is called.
                    pipeNames.Add(findData.cFileName);
                } while (FindNextFile(findHandle, out findData) != 0);
                FindClose(findHandle);
            }

            return pipeNames.ToArray();
        }

        public static bool DoesEndpointExist(string endpoint)
        {
            try
            {
                // Compares exactly and case-sensitively against bare pipe names, so a full pipe
                // path never matches.
                return GetNamedPipeNames().Contains(endpoint);
            }
            catch (Exception ex)
            {
                 // An error while listing yields true, so callers carry on as if the endpoint were
                 // present.
                 Trace.WriteLine(ex.ToString());
                 return true; //Just say it exists
            }
        }


        private void GetImages(Document document)
        {
            // Processed images are fetched before raw images, and a null collection in either is
            // skipped.
            GetImages(document.ProcessedImages);
            GetImages(document.RawImages);
        }

        private void GetImages(System.Collections.ObjectModel.Collection<DocumentImage> images)
        {
            if (images != null)
            {
                foreach (DocumentImage image in images)
                {
                    try
                    {
                        // Data arrives holding a pipe reference, not image bytes, and is replaced
                        // with what the pipe returns.
                        image.Data = GetImageDataForBuffer(image.Data);
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                        // A failed image is set to null and the loop continues, so the remaining
                        // images still load.
                        image.Data = null;
                    }
                }
            }
        }

        private void GetSampleData(SampleDocument sampleDocument)
        {
            try
            {
                sampleDocument.SampleFileData = GetImageDataForBuffer(sampleDocument.SampleFileData);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Reads the buffer as a pipe reference and returns the bytes that NamedPipeImageClient
        /// fetches for it. A null buffer throws, and both callers catch that.
        /// </summary>
        private byte[] GetImageDataForBuffer(byte[] currBuffer)
        {
            // The whole buffer decoded as the name, used only when no numeric offset follows the
            // first 36 bytes.
            var pipename = Encoding.UTF8.GetString(currBuffer);
            // The first 36 bytes name the pipe; any bytes after them are read as a decimal offset.
            // Example: a 36-byte name followed by "4096" gives offset 4096, while a 36-byte buffer
            // or a non-numeric tail passes -1. With an offset, the pipe name is decoded from the
            // first 36 bytes only.
            if (currBuffer.Length > 36 && int.TryParse(Encoding.UTF8.GetString(currBuffer.Skip(36).ToArray()), out int dataOffset))   //Synchronous or Asynchronous without profile option
                return NamedPipeImageClient.GetImage(Encoding.UTF8.GetString(currBuffer, 0, 36), 15000, dataOffset);
            else //Asynchronous with profile option  (no offset included)
                return NamedPipeImageClient.GetImage(pipename, 15000, -1);
        }
    }
}
