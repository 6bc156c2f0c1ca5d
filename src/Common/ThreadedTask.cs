/*
 * Runs an ITask on a dedicated background STA thread that the constructor creates and StartTask
 * starts; the task can be signalled to stop, and the caller can optionally wait a bounded time for
 * it to finish.
 */
namespace Autodesk.Aec.Ifc.Common.Tasks
{
	using System;
	using System.Threading;
	using System.Security.Permissions;
    using Autodesk.Aec.Ifc.Common.Interface;

	public class ThreadedTask
	{
		public ThreadedTask(ITask task)
		{
            m_CreatorThread = Thread.CurrentThread;
			// The task that is to be performed by the thread
			m_Task = task;

			// Create the thread and initialize it with the task.
			m_Thread = new Thread( new ThreadStart( m_Task.Execute ));
			// A background thread does not keep the process alive once the foreground threads end.
			m_Thread.IsBackground = true;
			m_Thread.SetApartmentState(ApartmentState.STA);
			m_CreatorThread = Thread.CurrentThread;
		}

		public void StartTask()
		{
			try
			{
				m_CreatorThread		= Thread.CurrentThread;
				// Starting the same instance twice throws, and that exception is traced rather
				// than passed on.
				m_Thread.Start();
			}
			catch(System.Threading.ThreadAbortException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
			catch(System.Threading.ThreadInterruptedException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		public void StopTaskWaitForCompletion(int timeOut)
        {
            if (!m_CreatorThread.Equals(Thread.CurrentThread ))
			    throw new System.ApplicationException("The thread that calls StopTaskWaitForCompletion must be the same thread that called StartTask");

			m_Task.Terminate();

			// Waits at most timeOut milliseconds; whether the thread actually ended is not
			// reported to the caller.
			m_Thread.Join(timeOut);			
		}

		public void StopTask()
		{
			m_Task.Terminate();
		}

		private ITask				m_Task;
		private Thread				m_Thread;
		private Thread				m_CreatorThread;
	} // class ThreadedTask
} // namespace Autodesk.Aec.Ifc.Common.Tasks
