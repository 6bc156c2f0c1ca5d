// AppLogger's state and the Trace listeners are process-wide
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Autodesk.Aec.Ifc.Common.Tests
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Collects what is written to the trace while it is alive.
    /// </summary>
    internal class TraceCapture : TraceListener
    {
        /// <summary>
        /// Task threads append and the test thread reads, so both lock on this builder.
        /// </summary>
        private readonly StringBuilder m_text = new StringBuilder();

        public TraceCapture()
        {
            // Capture starts when the object is built, and Dispose removes it.
            Trace.Listeners.Add(this);
        }

        public string Text
        {
            get { lock (m_text) return m_text.ToString(); }
        }

        public override void Write(string message)
        {
            lock (m_text) m_text.Append(message);
        }

        public override void WriteLine(string message)
        {
            // Lines end with "\n" on every platform, which is why the tests expect "\n".
            Write(message + "\n");
        }

        /// <summary>
        /// Polls up to 500 times at 20 ms, about ten seconds, then asserts, so a timeout fails
        /// showing the captured text.
        /// </summary>
        public void WaitFor(string text)
        {
            for (int i = 0; i < 500 && !Text.Contains(text); i++)
                Thread.Sleep(20);
            Assert.Contains(text, Text);
        }

        protected override void Dispose(bool disposing)
        {
            // Without removal the listener would keep collecting during later tests.
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }
}
