namespace Autodesk.Aec.Ifc.Common
{
    /// <summary>
    /// A logger that AppLogger hands its messages to.
    /// </summary>
    public interface IAppLogger
    {
        /// <summary>
        /// Gets one message at a time. The tests show ConsoleLogger and DebugLogger each writing it
        /// as one line.
        /// </summary>
        void LogMessage(LogMessage objMessage);
    }

    /// <summary>
    /// A logger that keeps its messages on a stack and writes them to a file.
    /// </summary>
    public interface IAppFileLogger
    {
        int GetMessageStackCount();
        int GetMessageStackWarningCount();
        void ClearMessageStack();
        void DumpMessageStack();
        void StartLogging(bool bAppend);
        /// <summary>
        /// The lines go above whatever the file already holds.
        /// </summary>
        void AppendLogAtBOF(string[] arrString);
    }
} //namespace
