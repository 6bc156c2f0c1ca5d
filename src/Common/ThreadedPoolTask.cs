/*
 * Runs an ITask once on a thread-pool thread; StartTask only queues the work, and stopping is left
 * to the task's own Terminate.
 */
namespace Autodesk.Aec.Ifc.Common.Tasks
{
	using System;
	using System.Threading;
    using Autodesk.Aec.Ifc.Common.Interface;

	public class ThreadedPoolTask
	{
		public ThreadedPoolTask(ITask task)
		{
			// The task that is to be performed by the pool thread
			m_Task = task;
		}

		public void StartTask()
		{
			try
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(InternalExecute), m_Task);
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

		private	void InternalExecute(object stateInfo)
		{
			ITask task = stateInfo as ITask;

			// A failure inside Execute is traced here so it does not escape on the pool thread,
			// where an unhandled exception would end the process.
			if (task != null)
			{
				try
				{
					task.Execute();
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex);
				}
			}
		}

		private	ITask	m_Task;
	} // class ThreadedPoolTask
} // namespace Autodesk.Aec.Ifc.Common.Tasks
