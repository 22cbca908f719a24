/*
 * Fetches one byte array from a named pipe. It connects with a timeout and reads everything
 * through StreamHelpers. It logs and returns null when connecting times out or when reading
 * throws.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using Common.Logger;

namespace Engine.SDK.Helpers.Comm
{
    internal static class NamedPipeImageClient
    {
        public static byte[] GetImage(string pipeName, int connectTimeout = 15000, int bufferSize = -1)
        {
            // The single-name constructor targets the local machine with in-out access. The using
            // block disposes the pipe on every return path.
            using (var pipe = new NamedPipeClientStream(pipeName))
            {
                try { pipe.Connect(connectTimeout); }
                catch (TimeoutException ex)
                {
                    Logger.Log(LogLevel.Error, "NamedPipeImageClient timed out. ", ex);
                    Trace.TraceError("NamedPipedImageClient timed out." + Environment.NewLine + ex.ToString());
                    return null;
                }
                try 
                {
                    // A bufferSize of zero or less, including the default -1, selects the
                    // ReadAllBytes overload that takes no size.
                    if(bufferSize > 0)
                    {
                        return ELDAVAN.StreamHelpers.ReadAllBytes(pipe, bufferSize);
                    }
                    return ELDAVAN.StreamHelpers.ReadAllBytes(pipe);
                }
                catch(Exception ex)
                {
                    Logger.Log(LogLevel.Error, "NamedPipeImageClient: Could not read bytes from pipe. ", ex);
                    Trace.TraceError("NamedPipedImageClient: Could not read bytes from pipe." + Environment.NewLine + ex.ToString());
                    return null;
                }
            }
        }
    }
}
