/*
 * Runs ThreadedTask and ThreadedPoolTask with HelloWorldTask, a task that throws, and
 * MemoryWatchdogTask, and observes them only through the text they write to the trace. Waits poll
 * the captured trace rather than sleeping for a fixed time. A task counts as stopped when its
 * output stops growing for 100 ms.
 */
namespace Autodesk.Aec.Ifc.Common.Tests
{
    using System;
    using System.Threading;
    using Autodesk.Aec.Ifc.Common.Interface;
    using Autodesk.Aec.Ifc.Common.Tasks;
    using Xunit;

    public class TaskTests
    {
        /// <summary>
        /// Execute throws at once, which shows how ThreadedPoolTask reports a task that fails.
        /// </summary>
        private class FailingTask : ITask
        {
            public void Execute() { throw new InvalidOperationException("task failed"); }
            public void Terminate() { }
        }

        /// <summary>
        /// The trace is read twice, 100 ms apart. A hello task at period 10 that was still running
        /// would have added text in between.
        /// </summary>
        private static void AssertStopped(TraceCapture trace)
        {
            string text = trace.Text;
            Thread.Sleep(100);
            Assert.Equal(text, trace.Text);
        }

        [Fact]
        public void ThreadedTaskRunsHelloWorldUntilStopped()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                ThreadedTask task = new ThreadedTask(new HelloWorldTask("hello", 10));
                task.StartTask();
                // Three greetings show that the task repeats rather than running once.
                trace.WaitFor("hello\nhello\nhello\n");
                task.StopTaskWaitForCompletion(5000);
                AssertStopped(trace);
            }
        }

        [Fact]
        public void StopTaskTerminatesWithoutWaiting()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                ThreadedTask task = new ThreadedTask(new HelloWorldTask("hello", 10));
                task.StartTask();
                trace.WaitFor("hello\n");
                // StopTask returns without waiting, so the sleep gives the thread time to end
                // before the check.
                task.StopTask();
                Thread.Sleep(100);
                AssertStopped(trace);
            }
        }

        [Fact]
        public void StopTaskWaitForCompletionRefusesAnotherThread()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                ThreadedTask task = new ThreadedTask(new HelloWorldTask("hello", 10));
                task.StartTask();
                Exception error = null;
                // Stopping with a wait from a thread other than the one that started the task
                // throws ApplicationException. A further hello afterwards shows the task kept
                // running.
                Thread other = new Thread(() =>
                {
                    try { task.StopTaskWaitForCompletion(1000); }
                    catch (Exception ex) { error = ex; }
                });
                other.Start();
                other.Join();
                Assert.IsType<ApplicationException>(error);

                string text = trace.Text;
                trace.WaitFor(text + "hello\n");
                // The starting thread stops the task so it does not outlive the test.
                task.StopTaskWaitForCompletion(5000);
            }
        }

        [Fact]
        public void ThreadedPoolTaskRunsTheTaskAndTracesItsFailure()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                HelloWorldTask hello = new HelloWorldTask("pooled", 10);
                new ThreadedPoolTask(hello).StartTask();
                trace.WaitFor("pooled\n");
                // Nothing here stops the pool task, so Terminate is called on HelloWorldTask
                // directly.
                hello.Terminate();

                new ThreadedPoolTask(new FailingTask()).StartTask();
                // The exception's message reaches the trace rather than escaping the pool thread.
                trace.WaitFor("task failed");
            }
        }

        [Fact]
        public void MemoryWatchdogTaskReportsMemoryAndItsPeaks()
        {
            using (TraceCapture trace = new TraceCapture())
            {
                MemoryWatchdogTask watchdog = new MemoryWatchdogTask(10);
                ThreadedTask task = new ThreadedTask(watchdog);
                task.StartTask();
                trace.WaitFor("MemoryWatchdogTask:  virtual memory usage : ");
                task.StopTaskWaitForCompletion(5000);

                Assert.Contains("MemoryWatchdogTask:Peak virtual memory usage of the process : ", trace.Text);
                Assert.Contains(" Status = ", watchdog.StatusString);
                Assert.True(watchdog.CurrentVirtualMemoryUsed > 0);
                // Both load percents are 50 times the matching value, to six decimal places, so
                // 1.5 gives 75.
                Assert.Equal(watchdog.CurrentVirtualMemoryUsed * 50, watchdog.CurrentVirtualMemoryLoadPercent, 6);
                Assert.True(watchdog.PeakVirtualMemoryGb >= watchdog.CurrentVirtualMemoryUsed);
                Assert.Equal(watchdog.PeakVirtualMemoryGb * 50, watchdog.PeakVirtualMemoryLoadPercent, 6);
            }
        }
    }
}
