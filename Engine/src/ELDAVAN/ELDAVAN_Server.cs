using System;
using System.Threading.Tasks;
using Common.Logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ELDAVAN
{
    /// <summary>
    /// Wraps a NamedPipeServer. Each message is a JSON JsonInvoke carrying a method name and an
    /// optional parameter.
    /// </summary>
    internal class ELDAVAN_Server : IDisposable
    {
        public event EventHandler<ClientConnectedEventArgs> ClientConnected;
        public event EventHandler<Guid> ClientDisconnected;

        NamedPipeServer _pipe;
        /// <summary>
        /// Private dispatch list that every On registration subscribes to.
        /// </summary>
        event EventHandler<JsonInvoke> invokeReceived;

        public string EndpointName => _pipe.Name;
        public int ConnectedClients => _pipe.ConnectedClients;

        public ELDAVAN_Server(string endpointName)
        {
            _pipe = new NamedPipeServer(endpointName);
            _pipe.ClientConnected += Pipe_ClientConnected;
            _pipe.ClientDisconnected += Pipe_ClientDisconnected;
            _pipe.MessageReceived += Pipe_MessageReceived;
        }

        /// <summary>
        /// Must subscribe the same three pipe events as the other constructor.
        /// </summary>
        public ELDAVAN_Server(string endpointName, System.Text.Encoding encoding)
        {
            _pipe = new NamedPipeServer(endpointName, encoding);
            _pipe.ClientConnected += Pipe_ClientConnected;
            _pipe.ClientDisconnected += Pipe_ClientDisconnected;
            _pipe.MessageReceived += Pipe_MessageReceived;
        }

        public void Start()
        {
            _pipe.Start();
        }

        public void Dispose()
        {
            _pipe.Dispose();
        }

        void Pipe_ClientDisconnected(object sender, Guid clientID)
        {
            ClientDisconnected?.Invoke(this, clientID);
        }

        void Pipe_ClientConnected(object sender, ClientConnectedEventArgs args)
        {
            ClientConnected?.Invoke(this, args);
        }

        void Pipe_MessageReceived(object sender, string message)
        {
            // Each message is handled on a thread-pool task, so the pipe's receive callback
            // returns at once, but callbacks for consecutive messages may run concurrently and in
            // any order.
            Task.Run(() =>
            {
                JsonInvoke json;
                try
                {
                    json = JsonConvert.DeserializeObject<JsonInvoke>(message);
                }
                catch (FormatException e)
                {
                    Console.WriteLine("A Format Exception occurred when trying to deserialize the message: " + e.Message);
                    Logger.Log(LogLevel.Error, null, e);
                    return;
                }

                // Messages without a non-blank method name are dropped and never reach any
                // registered callback.
                if (!string.IsNullOrWhiteSpace(json.Method))
                {
                    invokeReceived?.Invoke(this, json);
                }
            });
        }

        /// <summary>
        /// Registers a callback for a specific method
        /// </summary>
        /// <param name="method">The method to register the callback to</param>
        /// <param name="action">The callback to call for messages coming from that method</param>
        public void On(string method, Action action)
        {
            // Every call adds another subscriber and none is ever removed, so registering the same
            // method twice runs both callbacks. Each subscriber sees every message and matches the
            // method name exactly and case-sensitively.
            this.invokeReceived += (object sender, JsonInvoke invoke) =>
            {
                if (invoke.Method == method)
                {
                    action?.Invoke();
                }
            };
        }

        /// <summary>
        /// Registers a callback for a specific method
        /// </summary>
        /// <param name="method">The method to register the callback to</param>
        /// <param name="action">The callback to call for messages coming from that method</param>
        public void On<T>(string method, Action<T> action)
        {
            this.invokeReceived += (object sender, JsonInvoke invoke) =>
            {
                if (invoke.Method == method)
                {
                    try
                    {
                        T data;

                        // The parameter is converted in this order: a JObject is mapped with
                        // ToObject, a value already of type T is cast, and anything else is
                        // re-read as JSON from its text. For example, a number parsed as long with
                        // T = int falls through to the last branch and "5" becomes 5.
                        if (invoke.Parameter is JObject)
                        {
                            data = (invoke.Parameter as JObject).ToObject<T>();
                        }
                        else if (invoke.Parameter is T)
                        {
                            data = (T)invoke.Parameter;
                        }
                        else if (invoke.Parameter == null)
                        {
                            data = default(T);
                        }
                        else
                        {
                            data = JsonConvert.DeserializeObject<T>(invoke.Parameter.ToString());
                        }

                        action?.Invoke(data);
                    }
                    catch (FormatException e)
                    {
                        Console.WriteLine("Unexpected Format: " + e.Message);
                        Logger.Log(LogLevel.Error, null, e);
                    }
                }
            };
        }

        /// <summary>
        /// Invoke a method that takes no parameters
        /// </summary>
        public void Invoke(string method)
        {
            // Parameter is left unset. Serialization uses the shared ELDAVAN_Defaults settings so both
            // sides read the same format.
            var json = JsonConvert.SerializeObject(new JsonInvoke() { Method = method }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(json);
        }

        /// <summary>
        /// Invoke a method that takes no parameters on a client
        /// </summary>
        public void Invoke(Guid clientId, string method)
        {
            var json = JsonConvert.SerializeObject(new JsonInvoke() { Method = method }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(clientId, json);
        }

        /// <summary>
        /// Invoke a method that takes parameters
        /// </summary>
        public void Invoke<T>(string method, T parameter)
        {
            var json = JsonConvert.SerializeObject(new JsonInvoke() { Method = method, Parameter = parameter }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(json);
        }

        /// <summary>
        /// Invoke a method that takes parameters on a client
        /// </summary>
        public void Invoke<T>(Guid clientId, string method, T parameter)
        {
            var json = JsonConvert.SerializeObject(new JsonInvoke() { Method = method, Parameter = parameter }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(clientId, json);
        }

        /// <summary>
        /// Returns the SDK version of the given client
        /// </summary>
        public string GetClientSDKVersion(Guid clientId)
        {
            return _pipe.GetClientSDKVersion(clientId);
        }

        /// <summary>
        /// Returns the application assembly version of the given client (ApplicationVersion)
        /// </summary>
        public string GetClientAssemblyVersion(Guid clientId)
        {
            return _pipe.GetClientAssemblyVersion(clientId);
        }

        /// <summary>
        /// Returns the application filename of the given client (ApplicationName)
        /// </summary>
        public string GetClientExecutableName(Guid clientId)
        {
            return _pipe.GetClientExecutableName(clientId);
        }
    }
}
