namespace Autodesk.Aec.Ifc.Common.Interface
{
	/// <summary>
	/// A task that ThreadedTask or ThreadedPoolTask runs on a thread of its own.
	/// </summary>
	public interface ITask
	{
		void Execute();
		/// <summary>
		/// Called from a thread other than the one running Execute, and Execute is expected to
		/// return after it.
		/// </summary>
		void Terminate();
	} // interface ITask
} // namespace Autodesk.Aec.Ifc.Common.Interface
