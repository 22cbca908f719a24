// Stand-in for the AssureTec AssureID scanner SDK session (a device), not the vendor's library.
// The reader is a folder: it is connected while the folder exists (ASSURETEC_READER, else
// ./AssureTecReader), and each document folder placed in it (holding document.txt, see
// TransactionDocument.cs) is scanned once and taken out. Like every licence stand-in here it refuses:
// it reports no licence key and a maintenance expiration date in the past; only a test's own call
// sets another date (LicenseInfo.DeviceMaintenanceExpiration).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace AssureTec.AssureID.SDK
{
    public class LicenseInfo
    {
        /// <summary>The date every session reports; nothing in the program or its start sets it.</summary>
        public static DateTime DeviceMaintenanceExpiration { get; set; } = new DateTime(2020, 1, 1);

        public DateTime MaintenanceExpirationDate => DeviceMaintenanceExpiration;
        public string LicenseKey { get; }
    }

    public class DocumentProcessedEventArgs : EventArgs
    {
        public Document Document { get; set; }
        public TransactionInfo Transaction { get; set; }
    }

    public class AssureIDSession
    {
        private Thread reader;
        private volatile bool open;
        private readonly ManualResetEvent flipAnswered = new ManualResetEvent(false);
        private bool flipContinued;

        /// <summary>The reader's folder, fixed when the session is created.</summary>
        public string ReaderFolder { get; } =
            Environment.GetEnvironmentVariable("ASSURETEC_READER") ?? Path.GetFullPath("AssureTecReader");

        public Version LibraryVersion => typeof(AssureIDSession).Assembly.GetName().Version;
        public string ServiceVersion => LibraryVersion.ToString();
        public LicenseInfo LicenseInfo { get; } = new LicenseInfo();

        /// <summary>With duplex capture the back side is read in the same pass, without a flip.</summary>
        public bool DuplexEnabled { get; set; }

        public bool ReaderConnected => Directory.Exists(ReaderFolder);
        public string ReaderSerialNumber => ReaderConnected ? new DirectoryInfo(ReaderFolder).Name : null;

        public event EventHandler<bool> ReaderStatusChanged;
        public event EventHandler DocumentInserted;
        public event EventHandler SecondSideNeeded;
        public event EventHandler<DocumentProcessedEventArgs> DocumentProcessed;

        public void Open()
        {
            if (open) return;
            open = true;
            reader = new Thread(Watch) { IsBackground = true, Name = "AssureID reader" };
            reader.Start();
        }

        public void Close()
        {
            open = false;
            flipAnswered.Set();
        }

        public void ContinueAfterFlip()
        {
            flipContinued = true;
            flipAnswered.Set();
        }

        public void CancelFlip()
        {
            flipContinued = false;
            flipAnswered.Set();
        }

        private void Watch()
        {
            bool? connected = null;
            while (open)
            {
                try
                {
                    bool now = ReaderConnected;
                    if (now != connected)
                    {
                        connected = now;
                        ReaderStatusChanged?.Invoke(this, now);
                    }
                    var next = now ? Directory.GetDirectories(ReaderFolder).OrderBy(d => d)
                        .FirstOrDefault(d => File.Exists(Path.Combine(d, Document.FileName))) : null;
                    if (next != null)
                    {
                        Scan(next);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("AssureID reader: " + ex);
                }
                Thread.Sleep(250);
            }
        }

        private void Scan(string dir)
        {
            var transaction = new TransactionInfo { Id = Guid.NewGuid().ToString(), Timestamp = DateTime.Now };
            DocumentInserted?.Invoke(this, EventArgs.Empty);
            Document doc;
            try { doc = Document.Read(dir); }
            finally { Directory.Delete(dir, true); }

            // A simplex reader asks for the second side; a cancelled flip ends with the front only.
            if (!DuplexEnabled && doc.Images.Any(i => i.Side == DocumentImage.Back))
            {
                flipContinued = false;
                flipAnswered.Reset();
                SecondSideNeeded?.Invoke(this, EventArgs.Empty);
                flipAnswered.WaitOne();
                if (!flipContinued)
                {
                    doc.Images.RemoveAll(i => i.Side == DocumentImage.Back);
                }
            }
            DocumentProcessed?.Invoke(this, new DocumentProcessedEventArgs { Document = doc, Transaction = transaction });
        }
    }
}
