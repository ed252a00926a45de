/*
 * Fixed completion time wrapped as an IPlan, such as a loaded reference result.
 */
namespace IterativeMCScheduling
{
	class Solution : IPlan
	{
		int Cmax;

		public Solution(int Cmax)
		{
			this.Cmax = Cmax;
		}

		public int GetCompletionTime()
		{
			return Cmax;
		}
		
		public override string ToString()
		{
			return Cmax.ToString();
		}
	}
}
