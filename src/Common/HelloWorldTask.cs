/*
 * Writes a fixed greeting to the trace output in a loop, sleeping the given delay between writes,
 * until Terminate sets the stop flag; Execute blocks its calling thread for that whole time.
 */
namespace Autodesk.Aec.Ifc.Common.Tasks
{
	using System;
	using System.Threading;
    using Autodesk.Aec.Ifc.Common.Interface;

	public class HelloWorldTask : ITask
    {
        private string m_Greeting = String.Empty;	
		private int m_Delay;
		private bool m_IsTerminated;
		
		public HelloWorldTask( string stGreeting	            ,
							   int delay							)
		{
			m_Greeting = stGreeting;
			m_Delay = delay;		
		}	 
			// ITask members

		public void Execute()
		{		
			while ( !m_IsTerminated)
			{
					System.Diagnostics.Trace.WriteLine(m_Greeting);
					Thread.Sleep(m_Delay);
			}
		}
		public void Terminate()
		{
			m_IsTerminated = true;
		}
	} // class HelloWorldTask
} // namespace Autodesk.Aec.Ifc.Common.Tasks
