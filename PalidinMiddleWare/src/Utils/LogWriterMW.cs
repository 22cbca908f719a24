/*
 * Appends timestamped entries to a fixed middleware log file under ProgramData. Each LogWrite
 * opens, appends and closes the file, so every entry is on disk when the call returns.
 * Constructing an instance writes its message as the first entry. I/O errors go to the console and
 * are never thrown.
 */
using System;
using System.IO;
using System.Reflection;

namespace PalidinMiddleWare.Utils
{
    public class LogWriterMW
    {
        private string m_exePath = @"C:\ProgramData\PALIDIN\Logs";


        public LogWriterMW(string logMessage)
        {
            LogWrite(logMessage);
        }

        public void LogWrite(string logMessage)
        {
            m_exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            try
            {
                using (StreamWriter w = File.AppendText(@"C:\ProgramData\PALIDIN\Logs\MiddleWareLog.txt"))
                {
                    Log(logMessage, w);
                }
            }
            catch (Exception ex)
            {

                Console.WriteLine("[LogWrite] Error: " + ex.Message);
            }
        }

        public void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // The leading CRLF starts each entry on its own line. The time and date use the
                // current culture's long formats, followed by "  :" and the message.
                txtWriter.Write("\r\nLog Entry : ");
                txtWriter.Write("{0} {1}", DateTime.Now.ToLongTimeString(),
                    DateTime.Now.ToLongDateString());
                txtWriter.Write("  :{0}", logMessage);
            }
            catch (Exception ex)
            {

                Console.WriteLine("[Log] Error: " + ex.Message);
            }
        }
    }
}
