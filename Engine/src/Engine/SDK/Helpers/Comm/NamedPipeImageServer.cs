/*
 * Serves one fixed byte array over a named pipe to a limited number of clients. Each accepted
 * connection hands its pipe instance to a new thread, which writes the array and then closes the
 * pipe. While requests remain, a fresh instance is opened to wait for the next client. Connection
 * callbacks and Dispose share the pipe field, the count and the data under lock(this). Once the
 * count runs out, the callback waits for the last write and then raises MaxRequestsReached.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using Common.Logger;

namespace Engine.SDK.Helpers.Comm
{
    internal class NamedPipeImageServer : IDisposable
    {
        private readonly string _pipeName;
        private byte[] _imageData;
        private NamedPipeServerStream _pipe;
        private IAsyncResult _ar;
        private int _maxRequests;

        public delegate void MaxRequestsReachedEvent(NamedPipeImageServer server);
        public event MaxRequestsReachedEvent MaxRequestsReached;

        public NamedPipeImageServer(string pipeName, byte[] imageData, int maxRequests)
        {
            _pipeName = pipeName;
            _imageData = imageData;
            // _maxRequests is set before InitPipe, so the first connection callback sees the full
            // count.
            _maxRequests = maxRequests;
            InitPipe();
        }

        private void InitPipe()
        {
            var security = new PipeSecurity();
            var identity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            security.AddAccessRule(new PipeAccessRule(identity, PipeAccessRights.ReadWrite | PipeAccessRights.Synchronize, AccessControlType.Allow));
            identity = new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null);
            security.AddAccessRule(new PipeAccessRule(identity, PipeAccessRights.FullControl, AccessControlType.Allow));
            identity = new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
            security.AddAccessRule(new PipeAccessRule(identity, PipeAccessRights.FullControl, AccessControlType.Allow));

            // Up to 250 instances may share the name, so a fresh instance can wait while earlier
            // ones are still writing.
            _pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 250, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, security);
            _ar = _pipe.BeginWaitForConnection(new AsyncCallback(clientConnected), null);
        }

        private void clientConnected(IAsyncResult ar)
        {
            // Stays null when Dispose has already cleared _pipe, and the writer thread then does
            // nothing.
            NamedPipeServerStream clientPipe = null;
            byte[] img = null;
            lock (this)
            {
                // The count drops before the null check, so a callback after Dispose still uses up
                // a request. With 2 requests, the first connection leaves 1 and reopens; the
                // second leaves 0 and opens no new instance.
                _maxRequests--;
                if (_pipe != null)
                {
                    img = _imageData;
                    clientPipe = _pipe;
                    try 
                    {
                        _pipe.EndWaitForConnection(ar);
                        // Ownership passes to clientPipe. Clearing the field keeps Dispose from
                        // closing a pipe the writer thread is still using.
                        _pipe = null;
                    } 
                    catch (Exception ex) 
                    {
                        Logger.Log(LogLevel.Error, null, ex);
                        // This returns before a replacement instance is opened or a writer is
                        // started, so this server accepts no further clients.
                        return;
                    }

                    if (_maxRequests > 0)
                    {
                        InitPipe();
                    }
                }
            }

            var thread = new Thread(() =>
            {
                Thread.CurrentThread.IsBackground = true;

                try
                {
                    if (clientPipe != null)
                    {
                        if (img != null)
                        {
                            clientPipe.Write(img, 0, img.Length);
                            clientPipe.Flush();
                            // Blocks until the client has read every byte, so the Close that
                            // follows cannot cut the transfer short.
                            clientPipe.WaitForPipeDrain();
                            img = null;
                        }
                        clientPipe.Close();
                        clientPipe.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(DateTime.Now.ToString() + " Exception in named pipe image server. Exception: " + ex.Message);
                    Logger.Log(LogLevel.Error, null, ex);
                }
            });
            thread.Start();

            //If we have run out of requests, join the thread to prevent termination and signal time out before 
            //returning
            if (_maxRequests <= 0)
            {
                // The last callback blocks here until the final write finishes, so handlers that
                // dispose the server run only after delivery.
                thread.Join();
                var tmp = MaxRequestsReached;
                tmp?.Invoke(this);                
            }
            
        }

        public void Dispose()
        {
            lock (this)
            {
                // Only an instance that is still waiting gets closed here; one already handed to a
                // writer thread is no longer held in _pipe.
                if (_pipe != null)
                {
                    _pipe.Close();
                    _pipe.Dispose();
                    _pipe = null;
                    _ar = null;
                }
                // Writer threads that are already running keep their own reference to the array.
                _imageData = null;
            }

            GC.SuppressFinalize(this);
        }
    }
}
