/*
 * Client end of the text pipe protocol. It opens the local named pipe, and after Connect succeeds
 * it switches to message read mode and starts a background thread that reads whole messages,
 * decodes them and raises MessageReceived. A failed read raises Disconnected and ends the thread,
 * with no reconnect. Sends encode the text and write one message under a lock on this object,
 * logging and swallowing write errors.
 */
using Common.Logger;
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace ELDAVAN
{
    internal class NamedPipeClient : ThreadAware
    {
        public string Name { get; private set; }
        public Encoding Encoding { get; }

        public event EventHandler<string> MessageReceived;
        public event EventHandler Disconnected;

        private NamedPipeClientStream _pipe;

        private Thread _listenThread;

        public NamedPipeClient(string name)
        {
            Name = name;
            Encoding = ELDAVAN_Defaults.DefaultEncoding;
            _pipe = getPipe();
        }

        public NamedPipeClient(string name, Encoding encoding)
        {
            Name = name;
            Encoding = encoding;
            _pipe = getPipe();
        }

        // Connect to server
        public void Connect()
        {
            Trace.WriteLine("ELDAVAN Client - Connecting");
            // Blocks until the server accepts; the timeout overload instead throws after that many
            // milliseconds, before any listening thread starts.
            _pipe.Connect();
            Trace.WriteLine("ELDAVAN Client - Connected");
            InitListenThread();
        }

        public void Connect(int timeout)
        {
            _pipe.Connect(timeout);
            InitListenThread();
        }

        public void SendMessage(string message)
        {
            var messageBytes = Encoding.GetBytes(message);
            try
            {
                lock (this)
                {
                    StreamHelpers.SendMessage(_pipe, messageBytes);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ELDAVAN Client - An error occurred while trying to send a message" + Environment.NewLine + ex.ToString());
            }
        }

        private void InitListenThread()
        {
            // ReadMode can only be set on a connected stream, which is why this runs after Connect
            // rather than in getPipe.
            _pipe.ReadMode = PipeTransmissionMode.Message;
            _listenThread = new Thread(listeningThreadFunc);
            _listenThread.IsBackground = true;
            _listenThread.Start();
        }

        private void listeningThreadFunc()
        {
            while (true)
            {
                var readMessage = StreamHelpers.ReadMessage(_pipe);
                if (readMessage == null)
                {
                    InvokeOnNewThread(() => Disconnected?.Invoke(this, null));
                    return;
                }
                else if (readMessage.Length > 0)
                {
                    string json = Encoding.GetString(readMessage);
                    // Clear out the reference so the GC can delete it
                    readMessage = null;
                    // InvokeOnNewThread waits for handlers to finish, so the next read starts only
                    // after the handler returns.
                    InvokeOnNewThread(() => MessageReceived?.Invoke(this, json));
                }
                else
                {
                    Thread.Sleep(2);
                }
            }
        }

        private NamedPipeClientStream getPipe()
        {
            Logger.Log(LogLevel.Verbose, "ELDAVAN Client - Creating a Client Pipe Name: " + Name, null);
            // "." is the local machine; nothing connects until Connect.
            return new NamedPipeClientStream(".", Name, PipeDirection.InOut, PipeOptions.Asynchronous);
        }
    }
}
