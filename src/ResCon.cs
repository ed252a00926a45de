/*
 * Precedence on one processor: dest starts at least value after source starts.
 */
namespace IterativeMCScheduling
{
	internal class ResCon
	{
		public Task source;
		public Task dest;
		public int value;
		
		public ResCon(Task source, Task dest, int value)
		{
			this.source = source;
			this.dest = dest;
			this.value = value;
		}
	}
}
