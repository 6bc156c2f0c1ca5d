/*
 * Runs two background tasks for about a second, one tracing a greeting and one watching the
 * process's virtual memory, then stops both and reports the memory peak. The watchdog object is
 * kept so its readings can be read after its thread stops.
 */
namespace Autodesk.Aec.Ifc.Common.Example
{
    using System;
    using System.Threading;
    using Autodesk.Aec.Ifc.Common;
    using Autodesk.Aec.Ifc.Common.Tasks;

    class Program
    {
        static void Main(string[] args)
        {
            // The first command-line argument is the log file path.
            AppLogger.SetLogFile(args[0]);
            AppLogger.startEmptyLogging();

            // The tasks write to the trace: show it on the console
            new ConsoleLogger();

            MemoryWatchdogTask watchdog = new MemoryWatchdogTask(500);
            ThreadedTask helloTask = new ThreadedTask(new HelloWorldTask("Hello, world", 250));
            ThreadedTask watchdogTask = new ThreadedTask(watchdog);
            helloTask.StartTask();
            watchdogTask.StartTask();
            Thread.Sleep(1000);
            // Each stop waits for its thread to finish, so the watchdog's readings below no longer
            // change.
            helloTask.StopTaskWaitForCompletion(5000);
            watchdogTask.StopTaskWaitForCompletion(5000);

            // F2 gives two decimals, so a peak of 1.234 prints as "1.23Gb".
            string peak = String.Format("Peak virtual memory: {0:F2}Gb", watchdog.PeakVirtualMemoryGb);
            AppLogger.LogInfo("The tasks have stopped");
            AppLogger.LogWarning(peak);
            Console.WriteLine(watchdog.StatusString);
            Console.WriteLine(peak);
        }
    }
}
