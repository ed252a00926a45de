/*
 * Task node with an id, a 1-based processor, a criticality and one processing time per level up to
 * it; deriving from PriorityQueueNode lets it sit in the heap queue directly.
 */
using System;
using Priority_Queue;

namespace IterativeMCScheduling
{
    /// <summary>
    /// Task as a node of a graph.
    /// </summary>
    public class Task : PriorityQueueNode
    {

        public int id;

		public int processor;

        public int[] p;

        public int criticality;

		public Task(int id)
		{
			this.id = id;
		}

		public int maxProcTime()
		{
			return p[criticality - 1];
		}
		
		public int resDist(int succCrit)
		{
	        return p[(criticality >= succCrit ? succCrit : criticality) - 1];
		}
		
		public override String ToString()
		{
			return id.ToString();
		}
    }
}
