namespace log4net.Appender
{
  using System;
  using System.Diagnostics;

  using log4net.Core;
  using log4net.Util;
  using log4net.Layout;

  /// <summary>
  /// Appends log events to the <see cref="System.Diagnostics.Trace"/> system.
  /// </summary>
  /// <remarks>
  /// <para>
  /// The application configuration file can be used to control what listeners
  /// are actually used. See the MSDN documentation for the 
  /// <see cref="System.Diagnostics.Trace"/> class for details on configuring the
  /// trace system.
  /// </para>
  /// <para>
  /// Events are written using the <c>System.Diagnostics.Trace.Write(string,string)</c>
  /// method. The event's logger is passed as the value for the category parameter to Write().
  /// </para>
  /// </remarks>
  /// <example>
  /// <para>
  /// A log4net configuration section to enable the <see cref="TraceAppender"/>
  /// can be specified like this:
  /// </para>
  /// <code lang="XML" escaped="true">
  /// <section name="log4net" type="log4net.Config.Log4NetConfigurationSectionHandler,log4net" />
  ///
  /// <log4net>
  ///   <appender name="TraceAppender" type="log4net.Appender.TraceAppender">
  ///     <layout type="log4net.Layout.PatternLayout">
  ///       <conversionPattern value="%-5p %c [%x] - %m%n" />
  ///     </layout>
  ///   </appender>
  ///   <root>
  ///     <level value="DEBUG" />
  ///     <appender-ref ref="TraceAppender" />
  ///   </root>
  /// </log4net>
  /// </code>
  /// <para>
  /// An <c>app.config</c> file to control the trace system can be specified
  /// like this:
  /// </para>
  /// <code lang="XML" escaped="true">
  /// <configuration>
  ///   <system.diagnostics>
  ///     <trace autoflush="true" indentsize="4">
  ///       <listeners>
  ///         <clear />
  ///         <add name="TextWriter" type="System.Diagnostics.TextWriterTraceListener" initializeData="System.out" />
  ///       </listeners>
  ///     </trace>
  ///   </system.diagnostics>
  /// </configuration>
  /// </code>
  /// </example>
    internal class TraceAppender : AppenderSkeleton
    {
        /// <summary>
        /// Defaults to true, so every event flushes all trace listeners as soon as it is written.
        /// Set it to false to let listeners buffer until Flush is called.
        /// </summary>
        private bool m_immediateFlush = true;
        /// <summary>
        /// Renders the trace category for each event. The default "%logger" pattern gives the
        /// logger name. It must not be null, because Append formats it for every event.
        /// </summary>
        private PatternLayout m_category = new PatternLayout("%logger");

        public TraceAppender()
        {
        }

        [Obsolete("Instead use the default constructor and set the Layout property")]
        public TraceAppender(ILayout layout)
        {
            Layout = layout;
        }

        public bool ImmediateFlush
        {
            get { return m_immediateFlush; }
            set { m_immediateFlush = value; }
        }

        public PatternLayout Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            // The rendered message goes first and the category second, matching
            // Trace.Write(message, category).
            Trace.Write(RenderLoggingEvent(loggingEvent), m_category.Format(loggingEvent));

            if (m_immediateFlush)
            {
                Trace.Flush();
            }
        }

        protected override bool RequiresLayout
        {
            // Returning true tells log4net that a Layout must be set before this appender writes
            // anything.
            get { return true; }
        }

        /// <summary>
        /// The timeout is never used, and the call always reports success.
        /// </summary>
        public override bool Flush(int millisecondsTimeout)
        {
            if (m_immediateFlush) { return true;} // Nothing was buffered in the first place
            Trace.Flush();
            return true;
        }
    }
}
