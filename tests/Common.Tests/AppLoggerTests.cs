/*
 * Tests the static AppLogger against a temporary file: each kind of message, the "
 * [source:Level]text" line format, severity filtering, header lines at the top of the file, and a
 * file that cannot be created. AppLogger's state is shared by every test. The constructor and
 * Dispose reset the severity level so one test's filter doesn't carry into the next, and Dispose
 * deletes the file.
 */
namespace Autodesk.Aec.Ifc.Common.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Xunit;

    public class AppLoggerTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path. xUnit builds a new instance
        /// for each test, so each test gets its own file.
        /// </summary>
        private readonly string m_path = Path.GetTempFileName();
        /// <summary>
        /// Each logged line names the app domain, so expected lines are built from its friendly
        /// name rather than written out.
        /// </summary>
        private readonly string m_source = AppDomain.CurrentDomain.FriendlyName;

        public AppLoggerTests()
        {
            AppLogger.SeverityLevel = LogSeverity.SeverityLevel.eDebug;
            AppLogger.SetLogFile(m_path);
        }

        public void Dispose()
        {
            AppLogger.SeverityLevel = LogSeverity.SeverityLevel.eDebug;
            File.Delete(m_path);
        }

        /// <summary>
        /// Throwing and catching gives the exception a stack trace that names this method, and the
        /// first test looks for that name in the lines after the message.
        /// </summary>
        private static void LogThrown(string strMsg, LogSeverity.SeverityLevel severity)
        {
            try
            {
                throw new InvalidOperationException(strMsg);
            }
            catch (Exception ex)
            {
                AppLogger.LogException(ex, severity);
            }
        }

        [Fact]
        public void LogsEachKindOfMessageToTheFile()
        {
            AppLogger.startEmptyLogging();
            AppLogger.LogError("e");
            AppLogger.LogWarning("w");
            AppLogger.LogInfo("i");
            AppLogger.Log("n");
            LogThrown("x", LogSeverity.SeverityLevel.eError);

            string[] lines = File.ReadAllLines(m_path);
            // Level names are padded to five characters, so Warn and Info end in a space and plain
            // Log gets five spaces.
            Assert.Equal(new[] { " [" + m_source + ":Error]e", " [" + m_source + ":Warn ]w",
                                 " [" + m_source + ":Info ]i", " [" + m_source + ":     ]n",
                                 " [" + m_source + ":Error]x" },
                         lines.Take(5));
            // The stack trace of the thrown exception is written after its message line.
            Assert.Contains(lines.Skip(5), l => l.Contains("LogThrown"));

            // an exception that was never thrown has no stack trace
            AppLogger.LogException(new InvalidOperationException("y"));
            lines = File.ReadAllLines(m_path);
            // An exception that was never thrown adds no trace lines, so its message is the last
            // line starting with " [".
            Assert.Equal(" [" + m_source + ":Error]y", lines.Last(l => l.StartsWith(" [")));

            // every message is written as it comes, so the stack is empty and a dump writes nothing twice
            Assert.Equal(0, AppLogger.GetMessageStackCount());
            Assert.Equal(0, AppLogger.GetMessageStackWarningCount());
            AppLogger.DumpMessageStack();
            AppLogger.ClearMessageStack();
            // Comparing the whole file before and after the dump shows that nothing was written
            // again.
            Assert.Equal(lines, File.ReadAllLines(m_path));
        }

        [Fact]
        public void StartLoggingKeepsTheFileAndStartEmptyLoggingEmptiesIt()
        {
            File.WriteAllText(m_path, "old" + Environment.NewLine);
            AppLogger.StartLogging();
            AppLogger.LogInfo("new");
            Assert.Equal(new[] { "old", " [" + m_source + ":Info ]new" }, File.ReadAllLines(m_path));

            AppLogger.startEmptyLogging();
            Assert.Equal(0, new FileInfo(m_path).Length);
        }

        [Fact]
        public void SeverityLevelFiltersMessages()
        {
            // Each row pairs a threshold with the messages that should pass it. The exception x is
            // logged at warning level, so it passes every threshold up to eWarning but not eError.
            var expected = new[] {
                Tuple.Create(LogSeverity.SeverityLevel.eDebug, "d i w e x"),
                Tuple.Create(LogSeverity.SeverityLevel.eInfo, "i w e x"),
                Tuple.Create(LogSeverity.SeverityLevel.eWarning, "w e x"),
                Tuple.Create(LogSeverity.SeverityLevel.eError, "e") };
            foreach (var level in expected)
            {
                AppLogger.startEmptyLogging();
                AppLogger.SeverityLevel = level.Item1;
                AppLogger.LogDebug("d");
                AppLogger.LogInfo("i");
                AppLogger.LogWarning("w");
                AppLogger.LogError("e");
                LogThrown("x", LogSeverity.SeverityLevel.eWarning);

                // Only lines that start with " [" are message lines, and the text after the first
                // ']' is the message, so " [src:Warn ]w" gives "w".
                var logged = File.ReadAllLines(m_path).Where(l => l.StartsWith(" ["))
                                                      .Select(l => l.Substring(l.IndexOf(']') + 1));
                Assert.Equal(level.Item2, string.Join(" ", logged));
            }
        }

        [Fact]
        public void AppendLogAtBOFPutsLinesAtTheTopOfTheFile()
        {
            AppLogger.startEmptyLogging();
            AppLogger.LogInfo("body");
            // The header lines go before the content that is already in the file rather than after
            // it.
            AppLogger.AppendLogAtBOF(new[] { "h1", "h2" });
            Assert.Equal(new[] { "h1", "h2", " [" + m_source + ":Info ]body" }, File.ReadAllLines(m_path));

            // With the file deleted, AppendLogAtBOF creates the file and writes just the given
            // lines.
            File.Delete(m_path);
            AppLogger.AppendLogAtBOF(new[] { "h" });
            Assert.Equal(new[] { "h" }, File.ReadAllLines(m_path));
        }

        [Fact]
        public void AFileThatCannotBeWrittenIsTracedNotThrown()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                // The parent directory does not exist, so the file cannot be created. The failure
                // shows up in the trace instead of being thrown.
                AppLogger.SetLogFile(Path.Combine(m_path + ".missing", "app.log"));
                AppLogger.startEmptyLogging();
                AppLogger.LogError("e");
                Assert.NotEqual(string.Empty, trace.Text);
            }
        }
    }
}
