/*
 * Keeps a set of image servers that share one request limit. Each server is disposed when it
 * reports its limit reached, and TimeoutReached is raised when the set becomes empty. An optional
 * one-shot timer, started with StartTimer, raises the same event. Dispose tears down both the
 * servers and the timer.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace Engine.SDK.Helpers.Comm
{
    internal class NamedPipeImageServerManager : IDisposable
    {
        private readonly List<NamedPipeImageServer> _servers;
        private System.Timers.Timer _timeoutTimer;

        internal delegate void TimeoutReachedEventHandler(NamedPipeImageServerManager manager);
        public event TimeoutReachedEventHandler TimeoutReached;

        private readonly int _maxRequests;

        public NamedPipeImageServerManager(int maxRequests)
        {
            _servers = new List<NamedPipeImageServer>();
            _maxRequests = maxRequests;
        }

        /// <summary>
        /// serverCount only presets the list capacity; it does not create any servers.
        /// </summary>
        public NamedPipeImageServerManager(int serverCount, int maxRequests)
        {
            _servers = new List<NamedPipeImageServer>(serverCount);
            _maxRequests = maxRequests;
        }

        public void AddNamedPipeImageServer(string pipeName, byte[] imageData)
        {
            var server = new NamedPipeImageServer(pipeName, imageData, _maxRequests);
            server.MaxRequestsReached += Server_MaxRequestsReached;
            _servers.Add(server);
        }

        private void Server_MaxRequestsReached(NamedPipeImageServer server)
        {
            // Runs on the server's connection-callback thread after its last write. The server is
            // removed and disposed under the list lock.
            server.MaxRequestsReached -= Server_MaxRequestsReached;
            lock (_servers)
            {
                _servers.Remove(server);
                server.Dispose();
            }
            // TimeoutReached fires here only when this removal emptied the list, for example when
            // the last of three servers finishes.
            if (_servers.Count == 0 && TimeoutReached != null) { TimeoutReached(this); }
        }

        public void Dispose()
        {
            lock(_servers)
            {
                foreach (var server in _servers)
                {
                    // Handlers are detached before disposal, so servers that finish later no
                    // longer report to this manager.
                    server.MaxRequestsReached -= Server_MaxRequestsReached;
                    server.Dispose();
                }
                _servers.Clear();
            }
            var timer = _timeoutTimer;
            if (timer != null)
            {
                timer.Stop();
                timer.Elapsed -= _timeoutTimer_Elapsed;
                timer.Dispose();
                _timeoutTimer = null;
            }
            GC.SuppressFinalize(this);
        }

        public void StartTimer(TimeSpan duration)
        {
            // Only the first call creates a timer; later calls are ignored until it has elapsed
            // and been cleared. A duration of zero or less makes the Timer constructor throw.
            if(_timeoutTimer == null)
            {
                _timeoutTimer = new Timer(duration.TotalMilliseconds);
                _timeoutTimer.Elapsed += _timeoutTimer_Elapsed;
                _timeoutTimer.Start();
            }
        }

        private void _timeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping and clearing the timer inside its own handler makes it fire only once.
            // TimeoutReached is then raised without disposing any servers.
            _timeoutTimer.Stop();
            _timeoutTimer.Elapsed -= _timeoutTimer_Elapsed;
            _timeoutTimer.Dispose();
            _timeoutTimer = null;
            TimeoutReached?.Invoke(this);
        }
    }
}
