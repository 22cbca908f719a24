namespace Common.Logger
{
    /// <summary>
    /// Log Level.
    /// </summary>
    internal enum LogLevel
    {
        /// <summary>
        /// Assert and exceptions.
        /// </summary>
        Error = 0,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Informational
        /// </summary>
        Info = 2,

        /// <summary>
        /// Verbose
        /// </summary>
        Verbose = 3,

        /// <summary>
        /// Debug Logging - used by developers.
        /// </summary>
        Debug = 4
    }
}
