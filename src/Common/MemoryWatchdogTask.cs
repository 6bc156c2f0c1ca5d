/*
 * Monitors the current process's memory on the thread that runs Execute. At each interval it
 * refreshes the process data, traces physical, paged and virtual memory use, and stores current
 * virtual memory in gigabytes and as a percentage of 2 GB for the read-only properties. After
 * Terminate, the loop ends following its current sleep, peak figures are traced and stored, and
 * the process handle is closed. Execute catches failures and traces their messages.
 */
using System;
using Autodesk.Aec.Ifc.Common.Interface;
using System.Diagnostics;
using System.Security.Permissions;
using System.Security;


namespace Autodesk.Aec.Ifc.Common.Tasks
{
    public class MemoryWatchdogTask : ITask
    {
        #region Definitions
        /// <summary>
        /// Bytes per gigabyte (2 to the power 30), used to convert byte counts.
        /// </summary>
        const double c_GB = 1024.0 * 1024.0 * 1024.0;
        const double c_2GB = c_GB * 2;
        #endregion

        #region Construction

        // Trivial construction
        public MemoryWatchdogTask(int delay)
        {
            m_Delay = delay;
            // Captured here and closed by StartWatch when watching ends.
            m_ProcessToWatch = System.Diagnostics.Process.GetCurrentProcess();
        }

        #endregion

        // ITask members
        #region ITask Members
        public void Execute()
        {
            Console.WriteLine("MemoryWatchdogTask started");
            try
            {
                StartWatch();
            }
            catch (SecurityException e)
            {
                DebugOutputError(e.Message);
            }
            catch (Exception e)
            {
                DebugOutputError(e.Message);
            }
            Console.WriteLine("MemoryWatchdogTask stopped");
        }

        public void Terminate()
        {
            m_IsTerminated = true;
        }

        #endregion

        #region Private function

        private void StartWatch()
        {
            #region Local Varibale
            long peakPagedMem = 0L;
            long peakWorkingSet = 0L;
            long peakVirtualMem = 0L;
            double vmem = 0.0;
            double virtualMemGb = 0.0;
            double virtualMemLoadPercent = 0.0;
            #endregion

            if (m_ProcessToWatch == null)
                return;

            // A task terminated before watching starts leaves every stored figure at zero.
            if (m_IsTerminated)
                return;

            try
            {
                while (!m_IsTerminated)
                {
                    // Start monitoring
                    m_ProcessToWatch.Refresh();
                    DebugOutput(String.Format("{0} -", m_ProcessToWatch.ToString()));
                    DebugOutput("-------------------------------------");
                    DebugOutput(String.Format("  physical memory usage: {0}", m_ProcessToWatch.WorkingSet64.ToString()));
                    DebugOutput(String.Format("  page memory usage    : {0}", m_ProcessToWatch.PagedMemorySize64.ToString()));
                    vmem = m_ProcessToWatch.VirtualMemorySize64;
                    virtualMemGb = vmem / c_GB;
                    DebugOutput(String.Format("  virtual memory usage : {0}[{1:F2}Gb]", vmem.ToString(), virtualMemGb));

                    // Update Global Object
                    m_virtualMemGb = virtualMemGb; // update the global counter

                    // Example: 1,610,612,736 bytes gives 1.50 GB and a load of 75.00 percent of 2
                    // GB.
                    virtualMemLoadPercent = (vmem * 100) / c_2GB;
                    DebugOutput(String.Format("  virtual memory load  : {0:F2}%]", virtualMemLoadPercent));

                    // Update Global Object
                    m_virtualMemLoadPercent = virtualMemLoadPercent; // update the global counter

                    // Peaks are read on each pass but reported only after the loop, so the reading
                    // from the last pass is the one kept.
                    peakPagedMem = m_ProcessToWatch.PeakPagedMemorySize64;
                    peakVirtualMem = m_ProcessToWatch.PeakVirtualMemorySize64;
                    peakWorkingSet = m_ProcessToWatch.PeakWorkingSet64;

                    string strRes;
                    string strOutput;

                    if (m_ProcessToWatch.Responding)
                    {
                        strRes = String.Format("{0} Status = Running", m_ProcessToWatch.ToString());
                        DebugOutput(strRes);
                        // The status is prefixed by m_ProcessNameToWatch, which stays empty in
                        // this class.
                        m_statusString = m_ProcessNameToWatch + strRes;
                    }
                    else
                    {
                        strOutput = String.Format("{0} Status = Not Responding", m_ProcessToWatch.ToString());
                        DebugOutput(strOutput);
                        m_statusString = m_ProcessNameToWatch + strOutput;
                    }
                    // Terminate takes effect only after this sleep and the next loop test, so
                    // stopping can lag by up to one delay.
                    System.Threading.Thread.Sleep(m_Delay);
                }

                // Print memory usage
                DebugOutput(String.Format("Peak physical memory usage of the process: {0}", peakWorkingSet.ToString()));
                DebugOutput(String.Format("Peak paged memory usage of the process   : {0}", peakPagedMem.ToString()));
                m_peakVirtualMemGb = peakVirtualMem / c_GB;
                DebugOutput(String.Format("Peak virtual memory usage of the process : {0}[{1:F2}Gb]",
                                    peakVirtualMem.ToString(), m_peakVirtualMemGb));

                // Same conversion as the current load; for example, a 1 GB peak gives 50.00
                // percent.
                m_peakVirtualMemLoadPercent = (peakVirtualMem * 100) / c_2GB;
                DebugOutput(String.Format("Peak virtual memory load                 : {0:F2}%", m_peakVirtualMemLoadPercent));
            }
            finally // just in case, make sure it gets closed
            {
                // Runs however the loop exits and releases the process handle.
                if (m_ProcessToWatch != null)
                    m_ProcessToWatch.Close();

            }
        }

        private void DebugOutputError(string strOutput)
        {
            DebugOutput(strOutput);
        }

        private void DebugOutput(string strOutput)
        {
            // Every line is prefixed with the task name, as in 'MemoryWatchdogTask:' followed by
            // the text.
            string strTemp = string.Format("{0}:{1}", Name, strOutput);
            System.Diagnostics.Trace.WriteLine(strTemp);
        }
        #endregion

        #region Private Fields

        private int m_Delay;
        private bool m_IsTerminated;
        private string m_Name = "MemoryWatchdogTask";
        private string m_ProcessNameToWatch = String.Empty;
        private Process m_ProcessToWatch;
        private string m_statusString = String.Empty;

        private double m_virtualMemGb;
        private double m_virtualMemLoadPercent;
        private double m_peakVirtualMemGb;
        private double m_peakVirtualMemLoadPercent;

        #endregion

        #region Propeties
        /// <summary>
        /// Figures from the latest pass; zero until the first pass completes.
        /// </summary>
        public double CurrentVirtualMemoryUsed
        {
            get { return m_virtualMemGb; }
        }

        public double CurrentVirtualMemoryLoadPercent
        {
            get { return m_virtualMemLoadPercent; }
        }

        public String StatusString
        {
            get { return m_statusString; }
        }

        public String Name
        {
            get { return m_Name; }
        }

        public double PeakVirtualMemoryGb
        {
            get { return m_peakVirtualMemGb; }
        }

        public double PeakVirtualMemoryLoadPercent
        {
            get { return m_peakVirtualMemLoadPercent; }
        }
        #endregion
    }
}
