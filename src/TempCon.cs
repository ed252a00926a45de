/*
 * Temporal constraint between two tasks, holding its read length and a length adjusted for tasks
 * on the same processor.
 */
using System;

namespace IterativeMCScheduling
{
	public class TempCon
	{
		public Task source;
		public Task dest;
		
		public int origValue;
		public int modifValue;
		
		public TempCon(Task source, Task dest, int origValue)
		{
			this.source = source;
			this.dest = dest;
			this.origValue = origValue;
		}

		public TempCon(int origValue, int pSourceMin)
		{
			this.origValue = origValue;
			
			// This constructor leaves source and dest null, so computeModifVal needs the other
			// one.
			modifValue = Math.Max(origValue, pSourceMin);
		}



		public void computeModifVal() {
            if (source.processor != dest.processor)
            {
                modifValue = origValue;
                return;
            }
            
            // Same-processor pairs are compared at the lower of the two criticalities; a length of
            // 2 with a source time of 5 at that level becomes 5.
            int min = Math.Min(source.criticality, dest.criticality);
            
			if (origValue == 0)
			{
				if (dest.p[min - 1] == 0)
				{
					modifValue = origValue;
					return;
				}
				
				modifValue = source.p[min - 1];
				return;
			}
			
			if (origValue > 0)
			{
				if (origValue < source.p[min - 1])		// value last calculated in [i,j]
				{
					modifValue = source.p[min - 1];
					return;
				}
				
				modifValue = origValue;
				return;
			}
			
			// A negative length greater than minus dest's time is replaced by source's time; -3
			// with a dest time of 4 is replaced.
			if (origValue > -dest.p[min - 1])			// value last calculated in [j,i]
			{
				modifValue = source.p[min - 1];
				return;
			}
			
			modifValue = origValue;
			return;
		}
		
		
	}
}
