/*
 * Routes application messages through a static facade that filters by a global severity level. The
 * facade wraps each message with its severity, the application domain name, the machine name and
 * the current time, then hands it to a file logger created on first use. The file logger queues
 * each message, then at once appends it to the configured log file as one line and empties the
 * queue. Console and debug loggers format the same message data for the trace output instead.
 * Severity labels, custom property-set name prefixes and a performance counter helper sit
 * alongside. Defining TRACE here keeps the Trace calls in this file compiled in.
 */
#define TRACE
namespace Autodesk.Aec.Ifc.Common
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Collections;
    using System.IO;
    using System.Collections.Generic;

    /// <summary>
    /// Static entry point for logging; the private constructor prevents instances, and every call
    /// reaches the same shared logger through GetLogger.
    /// </summary>
    public class AppLogger
    {
        #region Private attributes

        /// <summary>
        /// Set true only when GetLogger creates the file logger; until then the message-stack
        /// methods below return zero or do nothing, because they test this flag before calling
        /// GetLogger.
        /// </summary>
        private static bool m_bUseMessageStack = false;

        #endregion

        private AppLogger()
        {
            // Hide default constructor
        }

        #region Static properties

        /// <summary>
        /// Minimum severity to record; the Log methods check it before building a message, and it
        /// defaults to eDebug, so everything is logged until it is raised.
        /// </summary>
        public static LogSeverity.SeverityLevel SeverityLevel
        {
            get { return m_severityLevel; }
            set { m_severityLevel = value; }
        }

        #endregion

        #region Static methods

        #region Internal Utility methods

        /// <summary>
        /// Creates the FileLogger on first use and marks the message stack as available; later
        /// calls return that same instance.
        /// </summary>
        private static IAppLogger GetLogger()
        {
            if (m_LoggerImp == null)
            {
                m_bUseMessageStack = true;
                m_LoggerImp = new FileLogger();
            }
            return m_LoggerImp;
        }

        private static string GetCompressedStackTrace(Exception ex)
        {
            string strTemp = ex.StackTrace;
            if (strTemp == null)
                return String.Empty;
            StringBuilder sbOutput = new StringBuilder();
            string[] strings =
                strTemp.Split(new string[1] { System.Environment.NewLine }, StringSplitOptions.None);
            for (int i = 0; i < strings.Length; i++)
            {
                string s1 = strings[i];
                // The +4 skips past ' in '; when that marker is absent, IndexOf gives -1 and the
                // start becomes 3, and a line with no ':line ' after it keeps its text because the
                // computed length is not positive.
                int nIndexPathStart = s1.IndexOf(" in ") + 4;
                int nIndexPathEnd = s1.IndexOf(":line ", nIndexPathStart);
                string strOutput = s1;
                if ((nIndexPathEnd - nIndexPathStart) > 0)
                {
                    string strPath = s1.Substring(nIndexPathStart, nIndexPathEnd - nIndexPathStart);
                    string strFileName = System.IO.Path.GetFileName(strPath);
                    strOutput = s1.Replace(strPath, strFileName);
                }
                sbOutput.Append(strOutput);
                // Lines are rejoined with newlines, but none is added after the last one.
                if (i != strings.Length - 1)
                    sbOutput.Append(System.Environment.NewLine);
            }

            return sbOutput.ToString();
        }

        #endregion

        public static void LogException(Exception ex)
        {
            LogException(ex, LogSeverity.SeverityLevel.eError); // can use exceptions for other purpose other than errors
        }

        /// <summary>
        /// Drops the message when the configured level ranks above the given severity: with the
        /// level at eWarning (2), an eInfo (1) exception is dropped and an eError (3) one is
        /// logged. The logged text is the exception message, a newline, then the compressed stack
        /// trace.
        /// </summary>
        public static void LogException(Exception ex, LogSeverity.SeverityLevel severity)
        {
            //determine if should log error based on the set severity
            if (m_severityLevel > severity)
                return;

            StringBuilder msg = new StringBuilder();
            msg.Append(ex.Message);
            msg.Append(System.Environment.NewLine);
            msg.Append(GetCompressedStackTrace(ex));

            LogMessage message = new LogMessage(severity,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                msg.ToString(),
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
            msg = null;
        }

        /// <summary>
        /// Always logs, tagged eError, whatever the configured level.
        /// </summary>
        public static void LogError(String strMsg)
        {
            LogMessage message = new LogMessage(LogSeverity.SeverityLevel.eError,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                strMsg,
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
        }

        /// <summary>
        /// Suppressed only when the level is eError.
        /// </summary>
        public static void LogWarning(string strMsg)
        {
            if (m_severityLevel == LogSeverity.SeverityLevel.eError)
                return;

            LogMessage message = new LogMessage(LogSeverity.SeverityLevel.eWarning,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                strMsg,
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
        }

        /// <summary>
        /// Suppressed when the level is eError or eWarning.
        /// </summary>
        public static void LogInfo(string strMsg)
        {
            if (m_severityLevel == LogSeverity.SeverityLevel.eError ||
                m_severityLevel == LogSeverity.SeverityLevel.eWarning)
                return;

            LogMessage message = new LogMessage(LogSeverity.SeverityLevel.eInfo,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                strMsg,
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
        }

        public static void LogDebug()
        {
        }

        /// <summary>
        /// Logged only when the level is none of eError, eWarning or eInfo.
        /// </summary>
        public static void LogDebug(string strMsg)
        {
            if (m_severityLevel == LogSeverity.SeverityLevel.eError ||
                m_severityLevel == LogSeverity.SeverityLevel.eWarning ||
                m_severityLevel == LogSeverity.SeverityLevel.eInfo)
                return;

            LogMessage message = new LogMessage(LogSeverity.SeverityLevel.eDebug,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                strMsg,
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
        }

        /// <summary>
        /// Tagged eNotDefined and not checked against the level, so the message is always passed
        /// on.
        /// </summary>
        public static void Log(string strMsg)
        {
            LogMessage message = new LogMessage(LogSeverity.SeverityLevel.eNotDefined,
                                                AppDomain.CurrentDomain.FriendlyName,
                                                Environment.MachineName,
                                                strMsg,
                                                System.DateTime.Now);
            GetLogger().LogMessage(message);
        }

        /// <summary>
        /// Returns how many messages the file logger still holds, or zero before the file logger
        /// exists.
        /// </summary>
        public static int GetMessageStackCount()
        {
            if (m_bUseMessageStack == true)
            {
                IAppFileLogger fileLogger = GetLogger() as IAppFileLogger;
                return fileLogger.GetMessageStackCount();
            }
            return 0;
        }

        /// <summary>
        /// Counts held messages whose severity is eWarning, or returns zero before the file logger
        /// exists.
        /// </summary>
        public static int GetMessageStackWarningCount()
        {
            if (m_bUseMessageStack == true)
            {
                IAppFileLogger fileLogger = GetLogger() as IAppFileLogger;
                return fileLogger.GetMessageStackWarningCount();
            }
            return 0;
        }

        public static void ClearMessageStack()
        {
            if (m_bUseMessageStack == true)
            {
                IAppFileLogger filewriter = GetLogger() as IAppFileLogger;
                filewriter.ClearMessageStack();
            }
        }

        public static void DumpMessageStack()
        {
            if (m_bUseMessageStack == true)
            {
                IAppFileLogger filewriter = GetLogger() as IAppFileLogger;
                filewriter.DumpMessageStack();
            }
        }

        /// <summary>
        /// Unlike the stack methods, this calls GetLogger first, which creates the logger and sets
        /// the flag, so the check passes; logging then starts with an emptied log file.
        /// </summary>
        public static void startEmptyLogging()
        {
            IAppFileLogger fileLogger = GetLogger() as IAppFileLogger;
            if (m_bUseMessageStack)
                fileLogger.StartLogging(false);
        }

        /// <summary>
        /// Same as startEmptyLogging, but any existing log file content is kept and later messages
        /// are appended to it.
        /// </summary>
        public static void StartLogging()
        {
            IAppFileLogger fileLogger = GetLogger() as IAppFileLogger;
            if (m_bUseMessageStack)
                fileLogger.StartLogging(true);
        }

        /// <summary>
        /// Inserts the given lines at the top of the log file, creating the file first if it is
        /// missing.
        /// </summary>
        public static void AppendLogAtBOF(string[] arrString)
        {
            if (m_bUseMessageStack == true)
            {
                IAppFileLogger filewriter = GetLogger() as IAppFileLogger;
                filewriter.AppendLogAtBOF(arrString);
            }
        }

        /// <summary>
        /// Sets the path the file logger writes to; the call creates the logger if needed, so it
        /// can come before any message is logged.
        /// </summary>
        public static void SetLogFile(string strFullPathLogFile)
        {
            FileLogger filewriter = GetLogger() as FileLogger;
            if (filewriter != null)
                filewriter.FullPathLogFileName = strFullPathLogFile;
        }

        #endregion

        #region Static fields

        /// <summary>
        /// Shared by every caller; a change affects all later Log calls.
        /// </summary>
        private static LogSeverity.SeverityLevel m_severityLevel = LogSeverity.SeverityLevel.eDebug;
        /// <summary>
        /// Assigned only by GetLogger, and only while it is still null.
        /// </summary>
        private static IAppLogger m_LoggerImp;

        #endregion
    }


    /// <summary>
    /// Summary description for ConsoleLogger.
    /// </summary>
    public class ConsoleLogger : IAppLogger
    {
        #region Member Methods

        /// <summary>
        /// Sends trace output to the console by removing the first registered trace listener and
        /// adding one that writes to Console.Out; the listener collection is process-wide, so every
        /// Trace call is affected, not only this logger.
        /// </summary>
        private void Setup()
        {
            m_objListener = new TextWriterTraceListener(Console.Out);
            Trace.Listeners.RemoveAt(0);
            Trace.Listeners.Add(m_objListener);
        }


        /// <summary>
        /// Builds '[host:source:time:label]message' and writes it as one trace line; for example,
        /// an eError message 'Failed' from source App on host PC1 becomes '[PC1:App:' plus the time
        /// plus ':Error]Failed'.
        /// </summary>
        private void DoWrite(LogSeverity.SeverityLevel enuSeverity,
                             string strSource,
                             string strHostName,
                             string strMessage,
                             DateTime objTimeStamp)
        {
            StringBuilder sbMessage = new StringBuilder();
            sbMessage.Append("[");
            sbMessage.Append(strHostName);
            sbMessage.Append(":");
            sbMessage.Append(strSource);
            sbMessage.Append(":");
            sbMessage.Append(objTimeStamp.ToString());
            sbMessage.Append(":");
            sbMessage.Append(LogSeverity.GetSeverityString(enuSeverity));
            sbMessage.Append("]");
            sbMessage.Append(strMessage);

            Trace.WriteLine(sbMessage.ToString());
            sbMessage = null;
        }

        public ConsoleLogger()
        {
            Setup();
        }

        #endregion

        #region IAppLogger Members

        public void LogMessage(LogMessage objMessage)
        {
            DoWrite(objMessage.Severity,
                    objMessage.Source,
                    objMessage.HostName,
                    objMessage.Message,
                    objMessage.TimeStamp);
        }

        #endregion

        /// <summary>
        /// Listener that Setup adds to the shared trace listener collection.
        /// </summary>
        private TraceListener m_objListener;
    }


    /// <summary>
    /// Summary description for DebugLogger.
    /// </summary>
    public class DebugLogger : IAppLogger
    {
        #region Member Methods

        private void Setup()
        {
        }

        /// <summary>
        /// Same layout as the console logger's line but with a leading space; it goes to whatever
        /// trace listeners are registered, since Setup adds none.
        /// </summary>
        private void DoWrite(LogSeverity.SeverityLevel enuSeverity,
                             string strSource,
                             string strHostName,
                             string strMessage,
                             DateTime objTimeStamp)
        {
            StringBuilder sbMessage = new StringBuilder();
            sbMessage.Append(" [");
            sbMessage.Append(strHostName);
            sbMessage.Append(":");
            sbMessage.Append(strSource);
            sbMessage.Append(":");
            sbMessage.Append(objTimeStamp.ToString());
            sbMessage.Append(":");
            sbMessage.Append(LogSeverity.GetSeverityString(enuSeverity));
            sbMessage.Append("]");
            sbMessage.Append(strMessage);

            Trace.WriteLine(sbMessage.ToString());
        }

        public DebugLogger()
        {
            Setup();
        }

        #endregion

        #region IAppLogger Members

        public void LogMessage(LogMessage objMessage)
        {
            DoWrite(objMessage.Severity,
                    objMessage.Source,
                    objMessage.HostName,
                    objMessage.Message,
                    objMessage.TimeStamp);
        }

        #endregion
    }

    /// <summary>
    /// Keeps a list of pending messages and writes them to the log file; because the flush
    /// threshold is zero, each logged message is appended to the file straight away and the list is
    /// then emptied.
    /// </summary>
    public class FileLogger : IAppLogger, IAppFileLogger
    {
        #region Constant fields

        /// <summary>
        /// LogMessage dumps the list once it holds more than this many messages, so a value of zero
        /// dumps after every add.
        /// </summary>
        private const int c_MAX_STACK_COUNT = 0;

        #endregion

        #region Private attributes

        /// <summary>
        /// Messages not yet written to the file; created in Setup and cleared after each dump and
        /// by StartLogging.
        /// </summary>
        private List<LogMessage> m_LogMessageList;

        private string m_fullPathLogFile = string.Empty;

        #endregion

        #region Constructor\destructor

        public FileLogger()
        {
            Setup();
        }

        #endregion

        #region Member properties

        public string FullPathLogFileName
        {
            // A null path is stored as an empty string, so the getter never returns null.
            set { m_fullPathLogFile = value == null ? string.Empty : value; }
            get { return m_fullPathLogFile; }
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// With bClean, the file is deleted and recreated empty; otherwise it is created only when
        /// missing, and existing content is left alone. Failures go to the trace output instead of
        /// being thrown, and the stream is closed in finally so the file is not left open.
        /// </summary>
        private void CreateFile(string sPath, bool bClean)
        {
            FileStream fsCreator = null;
            try
            {
                if (bClean)
                {
                    File.Delete(sPath);
                    fsCreator = File.Create(sPath);
                }
                else 
                {
                    if (!File.Exists(sPath))
                        fsCreator = File.Create(sPath);
                }    
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            finally
            {
                if (fsCreator != null)
                {
                    fsCreator.Flush();
                    fsCreator.Close();
                }
            }
        }

        private void Setup()
        {
            m_LogMessageList = new List<LogMessage>();
        }

        /// <summary>
        /// Formats one file line as ' [source:label]message', for example ' [App:Warn ]Disk low';
        /// the host name and time stamp are accepted but not written.
        /// </summary>
        private string DoWriteToString(LogSeverity.SeverityLevel enuSeverity,
                                       string strSource,
                                       string strHostName,
                                       string strMessage,
                                       DateTime objTimeStamp)
        {
            try
            {
                StringBuilder sbMessage = new StringBuilder();
                sbMessage.Append(" [");
                sbMessage.Append(strSource);
                sbMessage.Append(":");
                sbMessage.Append(LogSeverity.GetSeverityString(enuSeverity));
                sbMessage.Append("]");
                sbMessage.Append(strMessage);
                return sbMessage.ToString();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return string.Empty;
        }

        private void DoWriteDebug(LogSeverity.SeverityLevel enuSeverity,
                                  string strSource,
                                  string strHostName,
                                  string strMessage,
                                  DateTime objTimeStamp)
        {
            try
            {
                StringBuilder sbMessage = new StringBuilder();
                sbMessage.Append(" [");
                sbMessage.Append(strSource);
                sbMessage.Append(":");
                sbMessage.Append(LogSeverity.GetSeverityString(enuSeverity));
                sbMessage.Append("]");
                sbMessage.Append(strMessage);
                sbMessage = null;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion

        private void InsertLinesToTextFile(string filename, string[] lines, int linenumber)
        {
            try
            {
                if (filename == null)
                    throw new ArgumentNullException("filename");
                // An empty insert leaves the file untouched.
                if (lines.Length == 0)
                    return;

                string[] lines1 = File.ReadAllLines(filename);
                int originalLength = lines1.Length;
                if (linenumber < 0 || linenumber > originalLength)
                    throw new ArgumentOutOfRangeException("linenumber");

                int insertLength = lines.Length;
                Array.Resize(ref lines1, originalLength + insertLength);
                // The tail is shifted first, before the new lines overwrite those slots;
                // Array.Copy handles the overlapping source and destination correctly.
                Array.Copy(lines1, linenumber, lines1, linenumber + insertLength, originalLength - linenumber);
                lines.CopyTo(lines1, linenumber);
                File.WriteAllLines(filename, lines1);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #region IAppLogger Members

        /// <summary>
        /// Queues the message, then dumps the queue to the file once it exceeds the threshold; any
        /// exception is traced rather than passed to the caller.
        /// </summary>
        public void LogMessage(LogMessage objMessage)
        {
            try
            {
                DoWriteDebug(objMessage.Severity,
                             objMessage.Source,
                             objMessage.HostName,
                             objMessage.Message,
                             objMessage.TimeStamp);
                m_LogMessageList.Add(objMessage);
                if (m_LogMessageList.Count > c_MAX_STACK_COUNT)
                    DumpMessageStack();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion

        #region IAppFileLogger Members

        public int GetMessageStackCount()
        {
            return m_LogMessageList.Count;
        }

        public int GetMessageStackWarningCount()
        {
            int iCount = 0;
            try
            {
                for (int i = 0; i < m_LogMessageList.Count; i++)
                {
                    if (m_LogMessageList[i].Severity == LogSeverity.SeverityLevel.eWarning)
                        iCount++;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return iCount;
        }

        public void ClearMessageStack()
        {
            try
            {
                m_LogMessageList.Clear();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Appends each queued message to the log file as its own line, opening the file once per
        /// message; the queue is cleared in finally, so messages are discarded even if a write
        /// fails.
        /// </summary>
        public void DumpMessageStack()
        {
            try
            {
                foreach (LogMessage logMessage in m_LogMessageList)
                {
                    String strLogMsg = DoWriteToString(logMessage.Severity,
                                                       logMessage.Source,
                                                       logMessage.HostName,
                                                       logMessage.Message,
                                                       logMessage.TimeStamp);
                    strLogMsg += System.Environment.NewLine;
                    File.AppendAllText(FullPathLogFileName, strLogMsg);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            finally
            {
                ClearMessageStack();
            }
        }

        /// <summary>
        /// Truncates the log file when bAppend is false and otherwise only makes sure the file
        /// exists, then drops any queued messages.
        /// </summary>
        public void StartLogging(bool bAppend)
        {
            try
            {
                CreateFile(FullPathLogFileName, bAppend == false);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            finally
            {
                ClearMessageStack();
            }
        }

        /// <summary>
        /// Makes sure the file exists so that the read inside InsertLinesToTextFile finds it, then
        /// inserts the lines at index 0.
        /// </summary>
        public void AppendLogAtBOF(string[] arrString)
        {
            CreateFile(FullPathLogFileName, false);
            InsertLinesToTextFile(FullPathLogFileName, arrString, 0);
        }

        #endregion
    }


    /// <summary>
    /// Summary description for LogSeverity.
    /// </summary>
    public class LogSeverity
    {
        #region Public SeverityLevel enumeration

        /// <summary>
        /// Values are ordered by importance, and AppLogger.LogException compares them numerically,
        /// so this order matters.
        /// </summary>
        public enum SeverityLevel
        {
            eDebug         = 0,
            eInfo          = 1,
            eWarning       = 2,
            eError         = 3,
            eNotDefined    = 4

        };

        #endregion

        #region Constant fields

        /// <summary>
        /// Every label is five characters long so file lines stay aligned; the eNotDefined label is
        /// five spaces.
        /// </summary>
        private const string c_strERR = "Error";
        private const string c_strWRN = "Warn ";
        private const string c_strINF = "Info ";
        private const string c_strDBG = "Debug";
        private const string c_strNDF = "     ";
        #endregion

        #region Private attributes

        /// <summary>
        /// Built by GetSeverities during static initialization; the field is still null at that
        /// point, so the table is created once.
        /// </summary>
        private static IDictionary s_colSeverities = GetSeverities();

        #endregion

        #region Private Constructors

        private LogSeverity()
        {
        }


        #endregion

        #region Static Methods

        /// <summary>
        /// Fills the level-to-label table on the first call and returns the same table afterwards.
        /// </summary>
        private static IDictionary GetSeverities()
        {
            // Severities table has not been initalized yet
            if (s_colSeverities == null)
            {
                // Create a (local) IDictionary collection
                s_colSeverities = new Hashtable();

                // Insert SeverityLevels and Severities into the collection
                s_colSeverities.Add(SeverityLevel.eDebug, c_strDBG);
                s_colSeverities.Add(SeverityLevel.eInfo, c_strINF);
                s_colSeverities.Add(SeverityLevel.eWarning, c_strWRN);
                s_colSeverities.Add(SeverityLevel.eError, c_strERR);
                s_colSeverities.Add(SeverityLevel.eNotDefined, c_strNDF);
            }

            return s_colSeverities;
        }

        /// <summary>
        /// Looks up the label for a level; for example, eWarning gives 'Warn '.
        /// </summary>
        public static String GetSeverityString(SeverityLevel enuSeverity)
        {
            String strSeverity = (String)GetSeverities()[enuSeverity];
            if (strSeverity.Length == 0)
                strSeverity = "Undefined"; // DEBUG String
            return strSeverity;
        }

        #endregion
    }

    /// <summary>
    /// Summary description for LogMessage.
    /// </summary>
    [Serializable]
    public class LogMessage
    {
        #region Private attributes

        private LogSeverity.SeverityLevel m_enuSeverity;

        private string m_strSource;
        private string m_strHostName;
        private string m_strMessage;
        /// <summary>
        /// The time is stored as ticks, and the TimeStamp getter rebuilds a DateTime from them, so
        /// the DateTimeKind of the original value is not kept.
        /// </summary>
        private long m_lngDateTime;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default so the properties can fill it in afterwards.
        /// </summary>
        public LogMessage()
        {
        }

        public LogMessage(LogSeverity.SeverityLevel enuSeverity,
                          string strSource,
                          string strHostName,
                          string strMessage,
                          DateTime objMsgTime)
        {
            m_enuSeverity = enuSeverity;
            m_strSource = strSource;
            m_strHostName = strHostName;
            m_strMessage = strMessage;
            m_lngDateTime = objMsgTime.Ticks;
        }

        #endregion

        #region Properties

        public LogSeverity.SeverityLevel Severity
        {
            get { return m_enuSeverity; }
            set { m_enuSeverity = value; }
        }

        public string Source
        {
            get { return m_strSource; }
            set { m_strSource = value; }
        }

        public string HostName
        {
            get { return m_strHostName; }
            set { m_strHostName = value; }
        }

        public string Message
        {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }

        public DateTime TimeStamp
        {
            get { return new DateTime(m_lngDateTime); }
            set { m_lngDateTime = value.Ticks; }
        }

        #endregion
    }

    /// <summary>
    /// Summary description for Globals.
    /// </summary>

    public class Globals
    {
        #region Globals "Constants"

        //Use | to distinguish multiple prefix strings
        public static readonly string s_CustomPsetPrefix = "ADT_Pset_|Pset_ADT_";

        #endregion

        #region Static Methods

        /// <summary>
        /// Returns the text before the first '|', here 'ADT_Pset_'.
        /// </summary>
        public static string GetDefaultCustomPsetPrefixName()
        {
            string[] splits = s_CustomPsetPrefix.Split('|');
            return splits[0];
        }

        /// <summary>
        /// For example, suffix 'Door' gives 'ADT_Pset_Door'.
        /// </summary>
        public static string GetDefaultCustomPsetName(string customPsetSuffixName)
        {
            return GetDefaultCustomPsetPrefixName() + customPsetSuffixName;
        }

        /// <summary>
        /// True when the name starts with any listed prefix, ignoring case; for example,
        /// 'pset_adt_Door' matches the second prefix.
        /// </summary>
        public static bool  IsCustomPset(string psetName)
        {
            string[] splits = s_CustomPsetPrefix.Split('|');
            foreach (string split in splits)
            {
                if (psetName.ToUpper().StartsWith(split.ToUpper()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the name equals a prefix plus the suffix exactly, ignoring case, rather
        /// than merely starting with a prefix.
        /// </summary>
        public static bool IsCustomPset(string psetName, string customPsetSuffixName)
        {
            string[] splits = s_CustomPsetPrefix.Split('|');
            foreach (string split in splits)
            {
                if (string.Compare(psetName, split + customPsetSuffixName, true) == 0)
                    return true;
            }
            return false;
        }
        #endregion

    }

    /// <summary>
    /// Summary description for PerformanceCounterUtil.
    /// </summary>
    public class PerfCounterUtils
    {
        /// <summary>
        /// Creates a fresh single-instance performance counter category holding one counter, and
        /// returns that counter opened for writing with its value reset to zero. Any existing
        /// category of the same name is deleted first, along with its counters.
        /// </summary>
        public static PerformanceCounter CreateSimpleCounter(string counterName, //counter name
                                                              string counterHelpMsg, //help message
                                                              PerformanceCounterType counterType, //counter type
                                                              string categoryName, //category name
                                                              string categoryHelpMsg) //category help message
        {
            //count type
            CounterCreationDataCollection CCDC = new CounterCreationDataCollection();
            CounterCreationData CDRate = new CounterCreationData(counterName, counterHelpMsg, counterType);
            CCDC.Add(CDRate);

            // Doesn't work to reuse pref counters so assume it does not exist
            // and delete it before creating it
            if (PerformanceCounterCategory.Exists(categoryName))
                PerformanceCounterCategory.Delete(categoryName);

            // category
            PerformanceCounterCategory.Create(categoryName,
                                              categoryHelpMsg,
                                              PerformanceCounterCategoryType.SingleInstance,
                                              CCDC);

            // The readOnly argument is false so the caller can set and increment the counter's
            // value.
            PerformanceCounter pc = new PerformanceCounter(categoryName, counterName, false);
            pc.RawValue = 0;
            return pc;
        }
    }

} //namespace
