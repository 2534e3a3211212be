/*
 * Abstract action base exposing start and done flags beside execute.
 */
namespace weldarel
{
	public abstract class GGAction
	{
		public bool isDone;
		public bool isStart;
		public abstract void execute();
	}
}
