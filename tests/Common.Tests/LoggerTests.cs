/*
 * Checks how ConsoleLogger and DebugLogger format one message: host, source, time, padded level
 * and then the text.
 */
namespace Autodesk.Aec.Ifc.Common.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    public class LoggerTests
    {
        /// <summary>
        /// One fixed time is used, so the expected text is built with the same DateTime string the
        /// loggers print.
        /// </summary>
        private static readonly DateTime s_time = DateTime.Now;

        private static LogMessage NewMessage(LogSeverity.SeverityLevel severity)
        {
            return new LogMessage(severity, "src", "host", "msg", s_time);
        }

        [Fact]
        public void ConsoleLoggerPrintsToStandardOutput()
        {
            // The listeners are copied before ConsoleLogger is built and put back afterwards, so
            // any listener it adds does not stay for later tests.
            TraceListener[] listeners = new TraceListener[Trace.Listeners.Count];
            Trace.Listeners.CopyTo(listeners, 0);
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new ConsoleLogger().LogMessage(NewMessage(LogSeverity.SeverityLevel.eWarning));
                // The console line ends with Environment.NewLine, while the trace lines below end
                // with "\n" from TraceCapture.WriteLine.
                Assert.Contains("[host:src:" + s_time + ":Warn ]msg" + Environment.NewLine, output.ToString());
            }
            finally
            {
                Console.SetOut(stdout);
                Trace.Listeners.Clear();
                Trace.Listeners.AddRange(listeners);
            }
        }

        [Fact]
        public void DebugLoggerWritesToTheTrace()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                new DebugLogger().LogMessage(NewMessage(LogSeverity.SeverityLevel.eDebug));
                Assert.Contains(" [host:src:" + s_time + ":Debug]msg\n", trace.Text);
            }
        }
    }
}
