using System;
using NLog;

namespace PalidinResources.Utils
{
    /// <summary>
    /// Log entries for the DataDog service, written through NLog under a logger named after the
    /// service. Logging never throws to the caller.
    /// </summary>
    public class DataDogLogger
    {
        private readonly Logger logger;

        public DataDogLogger(string service)
        {
            logger = LogManager.GetLogger(service);
        }

        public void LogInfo(string message) => Log(LogLevel.Info, message);
        public void LogWarning(string message) => Log(LogLevel.Warn, message);
        public void LogError(string message) => Log(LogLevel.Error, message);

        private void Log(LogLevel level, string message)
        {
            try
            {
                logger.Log(level, message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[DataDogLogger] Error: " + ex.Message);
            }
        }
    }
}
