/*
 * Text counterpart of BinaryNamedPipeServer, built on Client. One server-pipe instance at a time
 * waits asynchronously. On connection it goes to a new Client, a ClientConnectedEventArgs snapshot
 * of that client is taken, the client is stored in _clients, and a fresh instance goes back into
 * waiting. Broadcast and targeted sends encode the text once and drop clients whose send throws,
 * and lookups by Guid report a client's versions and executable name. Callbacks, sends, lookups
 * and Dispose lock this object.
 */
using Common.Logger;
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace ELDAVAN
{
    internal class NamedPipeServer : ThreadAware, IDisposable
    {
        public string Name { get; private set; }
        public Encoding Encoding { get; }
        private bool _started;
        /// <summary>
        /// Holds the latest pending wait so the callback can tell whether it is finishing it;
        /// cleared once that wait completes.
        /// </summary>
        private System.IAsyncResult _iar;
        private NamedPipeServerStream _pipe;

        public event EventHandler<ClientConnectedEventArgs> ClientConnected;
        public event EventHandler<Guid> ClientDisconnected;
        public event EventHandler<string> MessageReceived;

        readonly List<Client> _clients = new List<Client>();
        public int ConnectedClients
        {
            get
            {
                lock (this)
                    return _clients.Count;
            }
        }

        public NamedPipeServer(string name)
        {
            Name = name;
            Encoding = ELDAVAN_Defaults.DefaultEncoding;
            CreatePipe();
        }

        public NamedPipeServer(string name, Encoding encoding)
        {
            Name = name;
            Encoding = encoding;
            CreatePipe();
        }

        public void Start()
        {
            if (!_started)
            {
                _started = true;
                try
                {
                    // Only a broken-pipe IOException is handled, by recreating the instance and
                    // trying once more; others are rethrown. _started is already true either way,
                    // so Start cannot be retried.
                    InitPipe();
                }
                catch (System.IO.IOException e)
                {
                    Common.Logger.Logger.Log(LogLevel.Error, null, e);
                    if (e.HResult == -2147024664) //Broken Pipe
                    {
                        Common.Logger.Logger.Log(LogLevel.Error, "Pipe is in non-functioning state, recreating", e);
                        _pipe.Dispose();
                        _pipe = null;
                        CreatePipe();
                        InitPipe();
                    }
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Nulling _pipe is what lets a wait callback that completes during or after disposal
        /// return without creating a new instance.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                foreach (var client in _clients)
                {
                    client.Dispose();
                }

                _clients.Clear();
                _pipe.Dispose();
                _pipe = null;
            }
        }

        #region "Pipes"
        /// <summary>
        /// Same access rules and pipe settings as BinaryNamedPipeServer. _pipe is replaced without
        /// disposing the old value, so callers dispose it or hand it to a Client first.
        /// </summary>
        private void CreatePipe()
        {
            Common.Logger.Logger.Log(LogLevel.Verbose, "ELDAVAN - Building Pipe Security Rules for Server Pipe", null);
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
            Common.Logger.Logger.Log(LogLevel.Verbose, "ELDAVAN - Creating Server Pipe, Name: " + Name, null);
            _pipe = new NamedPipeServerStream(Name, PipeDirection.InOut, 250,
                    PipeTransmissionMode.Message, PipeOptions.Asynchronous, 4000000, 4000000, pipeSecurity);
        }

        private void InitPipe()
        {
            Common.Logger.Logger.Log(LogLevel.Verbose, "ELDAVAN - Beginning the wait for connections", null);
            // Each completion, successful or failed, ends up calling this again, so a new wait
            // starts after every connection attempt.
            _iar = _pipe.BeginWaitForConnection(clientConnectedCallback, this);
        }

        private void clientConnectedCallback(System.IAsyncResult ar)
        {
            ClientConnectedEventArgs args = null;
            lock (this)
            {
                if (_pipe != null)
                {
                    Common.Logger.Logger.Log(LogLevel.Verbose, "ELDAVAN - Client Connected", null);
                    try
                    {
                        _pipe.EndWaitForConnection(ar);
                    }
                    catch (System.IO.IOException e)
                    {
                        Common.Logger.Logger.Log(LogLevel.Error, null, e);
                        // A failed connection raises no event; the instance is thrown away and a
                        // new one starts waiting.
                        if (ar == _iar)
                            _iar = null;
                        _pipe.Dispose();
                        CreatePipe();
                        InitPipe();
                        return;
                    }
                    if (ar == _iar)
                        _iar = null;
                    Client client = new Client(_pipe, Encoding, clientMessageReceived, clientDisconnected);
                    // The snapshot is taken inside the lock, so other locked operations wait while
                    // it queries the client process.
                    args = new ClientConnectedEventArgs(client);
                    _clients.Add(client);
                    
                    CreatePipe();
                    InitPipe();
                }
            }
            // args stays null when Dispose had already nulled _pipe, so a late callback raises
            // nothing.
            if (args != null)
                InvokeOnNewThread(() => ClientConnected?.Invoke(this, args));
        }

        public void SendMessage(string message)
        {
            lock (this)
            {
                List<Client> culledList = new List<Client>(_clients.Count);
                // Encoded once; with three clients, the same byte array is written three times.
                var messageBytes = Encoding.GetBytes(message);
                foreach (var client in _clients)
                {
                    try
                    {
                        client.Send(messageBytes);
                    }
                    catch (Exception e)
                    {
                        Common.Logger.Logger.Log(LogLevel.Error, "ELDAVAN - An exception occurred while sending a message to this client", e);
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

        public void SendMessage(Guid clientId, string message)
        {
            lock (this)
            {
                var messageBytes = Encoding.GetBytes(message);
                // An unknown id sends nothing, though the text is still encoded first.
                var client = _clients.SingleOrDefault(c => c.Id == clientId);
                if (client != null)
                {
                    try
                    {
                        client.Send(messageBytes);
                    }
                    catch (Exception e)
                    {
                        Common.Logger.Logger.Log(LogLevel.Error, "ELDAVAN - An exception occurred while sending a message to this client", e);
                        _clients.Remove(client);
                        InvokeOnNewThread(() => ClientDisconnected?.Invoke(this, client.Id));
                    }
                }
            }
        }

        private void clientMessageReceived(object sender, string message)
        {
            // Only the text is forwarded, without the sending client's id.
            InvokeOnNewThread(() => MessageReceived?.Invoke(this, message));
        }

        private void clientDisconnected(object sender, EventArgs args)
        {
            // Logged before the sender check, so a non-Client sender is logged but otherwise
            // ignored.
            Common.Logger.Logger.Log(LogLevel.Info, "ELDAVAN - Client Disconnected", null);
            var client = sender as Client;
            if (client != null)
            {
                lock (this)
                    _clients.Remove(client);
                InvokeOnNewThread(() => ClientDisconnected?.Invoke(this, client.Id));
            }
        }

        /// <summary>
        /// Like the two lookups below, this reruns the process queries instead of reading the
        /// connect-time snapshot, and returns null for an unknown id or a failed lookup.
        /// </summary>
        internal string GetClientSDKVersion(Guid clientId)
        {
            lock (this)
            {
                var client = _clients.FirstOrDefault(c => c.Id == clientId);
                return client?.GetSDKVersion();
            }
        }

        internal string GetClientAssemblyVersion(Guid clientId)
        {
            lock (this)
            {
                var client = _clients.FirstOrDefault(c => c.Id == clientId);
                return client?.GetClientVersion();
            }
        }

        internal string GetClientExecutableName(Guid clientId)
        {
            lock (this)
            {
                var client = _clients.FirstOrDefault(c => c.Id == clientId);
                return client?.GetExecutableName();
            }
        }
        #endregion
    }
}
