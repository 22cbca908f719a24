/*
 * Adds a remote-call layer over NamedPipeClient in which each message is a JSON-serialized
 * JsonInvoke holding a method name and an optional parameter. Invoke serializes and sends.
 * Incoming text is deserialized, and calls with a non-blank method name are raised on a private
 * event, to which every On registration adds a filtering handler. Messages that arrive before a
 * matching handler is registered are not kept, and the listening thread starts on Connect.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Text;

namespace ELDAVAN
{
    internal class ELDAVAN_Client
    {
        private readonly NamedPipeClient _pipe;
        public string EndpointName => _pipe.Name;
        public event EventHandler Disconnected;
        public ELDAVAN_Client(string endpointName)
        {
            _pipe = new NamedPipeClient(endpointName);
            _pipe.Disconnected += Pipe_Disconnected;
            _pipe.MessageReceived += Pipe_MessageReceived;
        }

        public ELDAVAN_Client(string endpointName, Encoding encoding)
        {
            _pipe = new NamedPipeClient(endpointName, encoding);
            _pipe.Disconnected += Pipe_Disconnected;
            _pipe.MessageReceived += Pipe_MessageReceived;
        }

        private void Pipe_Disconnected(object sender, EventArgs e)
        {
            Disconnected?.Invoke(this, e);
        }

        private void Pipe_MessageReceived(object sender, string message)
        {
            JsonInvoke jsonInvoke;
            try
            {
                jsonInvoke = JsonConvert.DeserializeObject<JsonInvoke>(message);
            }
            catch (FormatException fe)
            {
                Console.WriteLine("Format Exception occurred when deserializing a message: " + fe.Message);
                Trace.WriteLine("Format Exception occurred when deserializing a message: " + Environment.NewLine + " " + fe.ToString());
                return;
            }

            // Calls whose method name is empty or whitespace are dropped without notice.
            if (!string.IsNullOrWhiteSpace(jsonInvoke.Method))
                invokeReceived?.Invoke(this, jsonInvoke);
        }

        public void Connect()
        {
            _pipe.Connect();
        }

        public void Connect(int timeout)
        {
            _pipe.Connect(timeout);
        }

        private event EventHandler<JsonInvoke> invokeReceived;
        /// <summary>
        /// Handlers pile up and cannot be removed; several registrations for one name all run, in
        /// registration order.
        /// </summary>
        public void On(string method, Action action)
        {
            invokeReceived += (sender, invoke) =>
            {
                if (invoke.Method == method)
                    action?.Invoke();
            };
        }

        /// <summary>
        /// A JObject parameter is converted with ToObject, a value already of type T is cast, and
        /// anything else is turned back into text and deserialized as T. For T of int, a JSON 5
        /// arrives as a long, fails the type test and is parsed from "5". A null parameter gives
        /// default(T).
        /// </summary>
        public void On<T>(string method, Action<T> action)
        {
            invokeReceived += (sender, invoke) =>
            {
                if (invoke.Method == method)
                {
                    try
                    {
                        if (invoke.Parameter == null)
                            action?.Invoke(default(T));
                        else
                        {
                            T parameter;
                            if (invoke.Parameter is Newtonsoft.Json.Linq.JObject)
                                parameter = (invoke.Parameter as Newtonsoft.Json.Linq.JObject).ToObject<T>();
                            else if (invoke.Parameter is T)
                                parameter = (T)invoke.Parameter;
                            else
                                parameter = JsonConvert.DeserializeObject<T>(invoke.Parameter.ToString());
                            action?.Invoke(parameter);
                        }
                    }
                    catch (FormatException fe)
                    {
                        Console.WriteLine("Parameter was not in the expected format: " + fe.Message);
                        Trace.WriteLine("Parameter was not in the expected format: " + Environment.NewLine + " " + fe.ToString());
                    }
                }
            };
        }

        public void Invoke(string method)
        {
            // Parameter stays null, which the receiving On<T> turns into default(T).
            var jsonString = JsonConvert.SerializeObject(new JsonInvoke() { Method = method }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(jsonString);
        }

        public void Invoke<T>(string method, T parameter)
        {
            var jsonString = JsonConvert.SerializeObject(new JsonInvoke() { Method = method, Parameter = parameter }, Formatting.None, ELDAVAN_Defaults.JsonSerializerSettings);
            _pipe.SendMessage(jsonString);
        }
    }
}
