/*
 * Low-level pipe I/O shared by both ends. SendMessage writes a byte array in a single Write and
 * flushes, which on a message-mode pipe makes one message. ReadMessage reassembles one message
 * from reads of up to 64 KiB. The other readers read to end of stream or a fixed length, and every
 * reader turns an exception into a console and trace line and a null result.
 */
using System;
using System.IO;
using System.IO.Pipes;

namespace ELDAVAN
{
    internal static class StreamHelpers
    {
        static readonly int _bufSize = 65536;

        public static byte[] ReadMessage(PipeStream pipe)
        {
            byte[] buffer;
            int read = 0;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Reads until IsMessageComplete: a 100,000-byte message arrives as 65,536 then
                    // 34,464 bytes and is returned joined. A 0-byte read, which means the other
                    // end closed, is made an exception so the caller gets null.
                    do
                    {
                        buffer = new byte[_bufSize];
                        read = pipe.Read(buffer, 0, buffer.Length);
                        if (read == 0)
                        {
                            throw new Exception("Read 0 bytes from pipe");
                        }
                        ms.Write(buffer, 0, read);
                    } while (read > 0 && !pipe.IsMessageComplete);
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while trying to read from the pipe: " + ex.Message);
                System.Diagnostics.Trace.WriteLine("An error occurred while trying to read from the pipe: " + Environment.NewLine + " " + ex.ToString());
                return null;
            }
        }

        public static byte[] ReadAllBytes(PipeStream pipe)
        {
            byte[] buffer = new byte[_bufSize];
            int read;
            try
            {
                using (var ms = new MemoryStream())
                {
                    // Stops only when Read returns 0, so this returns after the other end closes,
                    // not at a message boundary.
                    while ((read = pipe.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while trying to read from the pipe: " + ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        public static byte[] ReadAllBytes(Stream pipe, int bufferSize)
        {
            var buffer = new byte[bufferSize];
            try
            {
                // Returns an array of exactly bufferSize bytes, or null if reading throws.
                return GetImageBytes(pipe, bufferSize);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while trying to read bytes with length from the pipe: " + ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        public static byte[] GetImageBytes(Stream ms, int length)
         {
             var buffer = new byte[length];
             int total = 0;
             int read;
             // For length 10 and reads of 4 and 6 bytes, total goes 0, 4, 10. If the stream ends
             // early the tail stays zero, and the full-length array is still returned.
             while (total < length && (read = ms.Read(buffer, total, length - total)) > 0)
                 total += read;
             return buffer;
         }

        public static void SendMessage(PipeStream pipe, byte[] message)
        {
            // No lock here; callers serialize their writes with their own lock.
            pipe.Write(message, 0, message.Length);
            pipe.Flush();
        }
    }
}
