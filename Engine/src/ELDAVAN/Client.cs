/*
 * Wraps one connected server-pipe instance for NamedPipeServer. A background thread reads whole
 * messages, decodes them with the given encoding and passes the text to the message callback, then
 * calls the disconnect callback once a read fails. Send and Dispose share a lock on this object,
 * so a write never overlaps disposal. Other members find the client process behind the pipe and,
 * from its executable path, derive that executable's version, the version of an SDK DLL beside it,
 * or a display name.
 */
using Common.Logger;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace ELDAVAN
{
    internal class Client : IDisposable
    {
        /// <summary>
        /// Probed in this order in the client executable's folder; the first file that exists and
        /// yields an assembly name wins.
        /// </summary>
        private static readonly string[] _sdkDllNames = new string[] { "Engine.SDK.dll", "Drarimex.TrueAuthenticationSdk.dll" };

        /// <summary>
        /// New for each connection, so the server uses it as the key for targeted sends and
        /// lookups.
        /// </summary>
        public readonly Guid Id;
        private NamedPipeServerStream pipe { get; set; }
        private Thread listeningThread { get; set; }
        private readonly Encoding _encoding;

        /// <summary>
        /// Private, so they only ever carry the delegates passed to the constructor.
        /// </summary>
        private event EventHandler<string> MessageReceived;
        private event EventHandler ClientDisconnected;

        /// <summary>
        /// Win32 call that gives the process id of the client connected to a server pipe handle; a
        /// false return means it failed.
        /// </summary>
        [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
        static extern bool GetNamedPipeClientProcessId(IntPtr pipe, out int clientProcessId);

        public Client(NamedPipeServerStream pipe, Encoding encoding, EventHandler<string> messageReceivedDelegate, EventHandler disconnectedDelegate)
        {
            Id = Guid.NewGuid();
            this.pipe = pipe;
            _encoding = encoding;
            MessageReceived += messageReceivedDelegate;
            ClientDisconnected += disconnectedDelegate;
            // The thread starts inside the constructor, so callbacks may fire before the caller
            // has stored this object; as a background thread it does not keep the process alive.
            listeningThread = new Thread(listeningThreadFunc);
            listeningThread.IsBackground = true;

            listeningThread.Start();
        }

        public void Send(byte[] bytes)
        {
            // Write failures are logged and not rethrown.
            try
            {
                lock (this)
                {
                    // A null pipe means Dispose has run, and the message is dropped.
                    if (pipe != null)
                        StreamHelpers.SendMessage(pipe, bytes);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An Error occurred while sending a message to a client: " + ex.Message);
                Logger.Log(LogLevel.Error, null, ex);
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                pipe.Dispose();
                // With pipe null, Send becomes a no-op and the listening loop stops at its next
                // check.
                pipe = null;
            }
        }

        private void listeningThreadFunc()
        {
            while (true)
            {
                // Checked on each pass so the loop ends after Dispose.
                if (pipe == null)
                    return;

                byte[] bytes = StreamHelpers.ReadMessage(pipe);

                // ReadMessage returns null on any read error, including the end of the connection,
                // so this is the only disconnect signal.
                if (bytes == null)
                {
                    ClientDisconnected?.Invoke(this, null);
                    return;
                }

                if (bytes.Length > 0)
                {
                    string json = _encoding.GetString(bytes);
                    MessageReceived?.Invoke(this, json);
                }
                else
                {
                    // A zero-length result is not passed on; the loop pauses 2 ms and reads again.
                    Thread.Sleep(2);
                }
            }
        }

        /// <summary>
        /// Returns the full path of the client process's main module. It returns null, with a
        /// warning logged, when the process cannot be read, and null, with an info entry, when the
        /// id lookup fails.
        /// </summary>
        internal string GetEntryAssembly()
        {
            int clientPID;
            if (GetNamedPipeClientProcessId(pipe.SafePipeHandle.DangerousGetHandle(), out clientPID))
            {
                try
                {
                    Process proc = Process.GetProcessById(clientPID);
                    return proc.MainModule.FileName;
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Warning, $"Unable to get process with ID {clientPID}", ex);
                }
            }
            else
                Logger.Log(LogLevel.Info, "GetNamedPipeClientProcessId was unable to get the client process id", null);

            return null;
        }

        /// <summary>
        /// For a client at C:\App\client.exe, each name in _sdkDllNames is tried as C:\App\name. A
        /// file that exists but is not a readable assembly is skipped. Null comes back when none
        /// matches or another step throws.
        /// </summary>
        internal string GetSDKVersion()
        {
            try
            {
                string fileName = GetEntryAssembly();
                if (fileName != null)
                {
                    FileInfo fileInfo = new FileInfo(fileName);
                    foreach (string sdkDllName in _sdkDllNames)
                    {
                        string sdkDllPath = System.IO.Path.Combine(fileInfo.Directory.FullName, sdkDllName);
                        if (System.IO.File.Exists(sdkDllPath))
                        {
                            AssemblyName assemblyName;
                            try
                            {
                                assemblyName = AssemblyName.GetAssemblyName(sdkDllPath);
                            }
                            catch
                            {
                                continue;
                            }
                            
                            return assemblyName.Version.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "An Error Occurred while getting the Client SDK Version", ex);
            }
            return null;
        }

        /// <summary>
        /// GetAssemblyName only succeeds when the executable is itself a .NET assembly; otherwise
        /// it throws, which is logged and gives null.
        /// </summary>
        internal string GetClientVersion()
        {
            try
            {
                string filename = GetEntryAssembly();
                if (filename != null)
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    return AssemblyName.GetAssemblyName(fileInfo.FullName).Version.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "An Error Occurred while getting the Client Executable Version", ex);
            }
            return null;
        }

        internal string GetExecutableName()
        {
            try
            {
                string filename = GetEntryAssembly();
                if (filename != null)
                {
                    FileInfo fileInfo = new FileInfo(filename);
                    var entryName = fileInfo.Name;
                    // The match ignores case. Any failure to find the jar keeps the executable
                    // name.
                    if (entryName.ToLower() == "java.exe")
                    {
                        try
                        {                            
                            var javaJarFilename = getJarFileName();
                            if (javaJarFilename != null)
                                entryName = javaJarFilename;
                        }
                        catch
                        {

                        }
                    }
                    return entryName;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.Error, "An Error Occurred while getting the Client Executable Name", ex);
            }
            return null;
        }

        /// <summary>
        /// For the command line java -Xmx1g -jar "C:\My Apps\tool.jar" x, splitArgs yields java,
        /// -Xmx1g, -jar, C:\My Apps\tool.jar and x, and tool.jar is returned. A -jar in last
        /// position has no follower, so the result is null.
        /// </summary>
        internal string getJarFileName()
        {            
            int clientPID;
            if (GetNamedPipeClientProcessId(pipe.SafePipeHandle.DangerousGetHandle(), out clientPID))
            {
                Process proc = Process.GetProcessById(clientPID);
                var args = splitArgs(getProcessArguments(proc));
                if (args.Any(c => c.ToLower() == "-jar"))
                {                    
                    for(int i = 0; i < args.Count - 1; i ++)
                    {
                        if (args[i].ToLower() == "-jar")
                        {
                            var filename = new System.IO.FileInfo(args[i+1]);
                            return filename.Name;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Splits on any character at or below the space outside double quotes. Quotes toggle
        /// quoting and are dropped, and runs of separators make no empty entries: a "b c"  d gives
        /// a, b c and d.
        /// </summary>
        private static List<string> splitArgs(string argv)
        {
            bool quote = false;
            var retVal = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < argv.Length; ++i)
            {
                if (argv[i] == '\"')
                {
                    quote = !quote;
                }
                else if (argv[i] <= Convert.ToInt32(' ') && !quote)
                {// White space 
                    if (sb.Length > 0)
                    {
                        retVal.Add(sb.ToString());
                        sb.Clear();
                    }
                }
                else
                {
                    sb.Append(argv[i]);
                }
            }

            if (sb.Length > 0)
                retVal.Add(sb.ToString());

            return retVal;
        }

        /// <summary>
        /// Reads the full command line through a WMI query on Win32_Process. The result is null
        /// when no row or no CommandLine value comes back. It is an empty string when the query
        /// throws InvalidOperationException or a Win32Exception with that error code; other
        /// exceptions propagate.
        /// </summary>
        internal string getProcessArguments(Process process)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " +
                    process.Id))
                using (ManagementObjectCollection objects = searcher.Get())
                    return objects.Cast<ManagementBaseObject>().SingleOrDefault()?["CommandLine"]?.ToString();
            }
            catch (System.ComponentModel.Win32Exception ex) when (ex.ErrorCode == -2147467259)
            {

            }
            catch (System.InvalidOperationException)
            {

            }
            return String.Empty;
        }
    }
}
