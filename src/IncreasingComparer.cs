/*
 * Orders tasks by ascending longest path from node 0 in D, which is their earliest start.
 */
using System.Collections.Generic;

namespace IterativeMCScheduling
{	class IncreasingComparer : IComparer<Task>
		{
			private int[,] D;
			
			public IncreasingComparer(int[,] D)
			{
				this.D = D;
			}
			
			public int Compare(Task x, Task y)
			{
				return D[0, x.id] - D[0, y.id];
			}
		}
}
