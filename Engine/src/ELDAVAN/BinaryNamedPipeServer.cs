/*
 * Accepts many clients on one pipe name and exchanges raw byte messages with them. One server-pipe
 * instance waits asynchronously for a connection; when a client connects, that instance is handed
 * to a BinaryClient along with this class's receive and disconnect callbacks, and the client is
 * stored in _clients. A fresh instance is then created and put back into waiting. Sends go to
 * every client or to one by Guid, and a client whose send throws is dropped and reported as
 * disconnected. _clients is guarded by locking this object, and public events are raised through
 * InvokeOnNewThread.
 */
using Common.Logger;
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ELDAVAN
{
    internal class BinaryNamedPipeServer : ThreadAware
    {
        public string Name { get; private set; }
        /// <summary>
        /// Makes Start run its body only once; the flag is never reset, so later calls do nothing.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Always the instance waiting for the next client; once a client connects, the stream
        /// belongs to a BinaryClient and this field is replaced.
        /// </summary>
        private NamedPipeServerStream _pipe;

        public event EventHandler<Guid> ClientConnected;
        public event EventHandler<Guid> ClientDisconnected;
        public event EventHandler<byte[]> MessageReceived;

        /// <summary>
        /// Read and changed only under lock(this).
        /// </summary>
        readonly List<BinaryClient> _clients = new List<BinaryClient>();
        public int ConnectedClients
        {
            get
            {
                lock (this)
                    return _clients.Count;
            }
        }

        /// <summary>
        /// The first instance is created here, so a name or access error surfaces at construction,
        /// but no connection is accepted until Start.
        /// </summary>
        public BinaryNamedPipeServer(string name)
        {
            Name = name;
            CreatePipe();
        }

        public void Start()
        {
            if (!_started)
            {
                _started = true;
                InitPipe();
            }
        }

        /// <summary>
        /// Users may read, write and synchronize, while the current user, the creator owner and
        /// LocalSystem get full control. The stream is message-mode and asynchronous, allows up to
        /// 250 instances of the name and asks for 4,000,000-byte in and out buffers.
        /// </summary>
        private void CreatePipe()
        {
            var pipeSecurity = new PipeSecurity();
            var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            pipeSecurity.AddAccessRule(new PipeAccessRule(sid, PipeAccessRights.ReadWrite | PipeAccessRights.Synchronize, AccessControlType.Allow));
            using (var currentIdentity = WindowsIdentity.GetCurrent())
            {
                pipeSecurity.AddAccessRule(new PipeAccessRule(currentIdentity.User, PipeAccessRights.FullControl, AccessControlType.Allow));
            }
            sid = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
            pipeSecurity.AddAccessRule(new PipeAccessRule(sid, PipeAccessRights.FullControl, AccessControlType.Allow));
            sid = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
            pipeSecurity.AddAccessRule(new PipeAccessRule(sid, PipeAccessRights.FullControl, AccessControlType.Allow));
            _pipe = new NamedPipeServerStream(Name, PipeDirection.InOut, 250,
                    PipeTransmissionMode.Message, PipeOptions.Asynchronous, 4000000, 4000000, pipeSecurity);
        }

        private void InitPipe()
        {
            // Returns at once; clientConnectedCallback runs on a pool thread when a client
            // connects or the wait fails.
            _pipe.BeginWaitForConnection(clientConnectedCallback, this);
        }

        private void clientConnectedCallback(System.IAsyncResult ar)
        {
            Guid clientId;
            lock (this)
            {
                try
                {
                    // If this throws, the instance is discarded and replaced by a new waiting one,
                    // so the server keeps listening, and no event is raised.
                    _pipe.EndWaitForConnection(ar);
                }
                catch (System.IO.IOException e)
                {
                    Logger.Log(LogLevel.Error, null, e);
                    _pipe.Dispose();
                    CreatePipe();
                    InitPipe();
                    return;
                }
                // The connected stream passes to the client; a new instance must then be created
                // and started, or later clients have nothing to connect to.
                BinaryClient client = new BinaryClient(_pipe, clientMessageReceived, clientDisconnected);
                clientId = client.Id;
                _clients.Add(client);
                CreatePipe();
                InitPipe();
            }
            // Raised after leaving the lock, with the id copied out, so the client is already in
            // _clients when handlers run.
            InvokeOnNewThread(() => ClientConnected?.Invoke(this, clientId));
        }

        public void SendMessage(byte[] bytes)
        {
            lock (this)
            {
                // Failing clients are collected and removed after the loop, because removing from
                // _clients while enumerating it would throw.
                List<BinaryClient> culledList = new List<BinaryClient>(_clients.Count);
                foreach (var client in _clients)
                {
                    try
                    {
                        client.Send(bytes);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("An exception occurred while sending a message to this client : " + e.Message);
                        Logger.Log(LogLevel.Error, null, e);
                        culledList.Add(client);
                    }
                }

                if (culledList.Count > 0)
                {
                    foreach (var client in culledList)
                    {
                        _clients.Remove(client);
                        InvokeOnNewThread(() => ClientDisconnected?.Invoke(this, client.Id));
                    }
                }
            }
        }

        public void SendMessage(Guid clientId, byte[] bytes)
        {
            lock (this)
            {
                // An unknown id sends nothing and raises nothing.
                var client = _clients.SingleOrDefault(c => c.Id == clientId);
                if (client != null)
                {
                    try
                    {
                        client.Send(bytes);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("An exception occurred while sending a message to this client : " + e.Message);
                        Logger.Log(LogLevel.Error, null, e);
                        _clients.Remove(client);
                        InvokeOnNewThread(() => ClientDisconnected?.Invoke(this, client.Id));
                    }
                }
            }
        }

        private void clientMessageReceived(object sender, byte[] bytes)
        {
            // Only the bytes are forwarded; the sending client's id is not passed on.
            InvokeOnNewThread(() => MessageReceived?.Invoke(this, bytes));
        }

        private void clientDisconnected(object sender, EventArgs args)
        {
            // Senders that are not a BinaryClient are ignored.
            var client = sender as BinaryClient;
            if (client != null)
            {
                lock (this)
                    _clients.Remove(client);
                InvokeOnNewThread(() => ClientDisconnected?.Invoke(this, client.Id));
            }
        }
    }
}
