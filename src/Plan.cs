/*
 * Builds one schedule for a fixed makespan bound by placing tasks from a shared priority queue
 * onto per-processor lists kept in start-time order. A task goes into the first gap between its
 * earliest and latest start where it overlaps no neighbour at the criticality level that matters.
 * If no gap exists, it is forced in at its stored earliest start, and the tasks it collides with
 * or whose temporal constraints it breaks are removed and requeued with a later earliest start.
 * Shaker later rewrites start, and computeCmax reads it.
 */
using System;
using System.Collections.Generic;

using Priority_Queue;

namespace IterativeMCScheduling
{
	/// <summary>
    /// Plan represents single schedule.
    /// </summary>
    public class Plan : IPlan
	{
        /// <summary>
        /// Completion time.
        /// </summary>
        int C;

        /// <summary>
        /// Number of tasks.
        /// </summary>
        public int n;

        /// <summary>
        /// Upper bound.
        /// </summary>
        int ub;

        /// <summary>
        /// List of tasks.
        /// </summary>
        public Task[] tasks;

        /// <summary>
        /// Array of schedules of processors. List of all tasks assigned to a certain processor.
        /// </summary>
        public LinkedList<Task>[] schedules;

        /// <summary>
        /// Start times. Default value -1. If the task has not been placed yet, the value remains -1.
        /// </summary>
        public int[] start;

        /// <summary>
        /// Earliest start times.
        /// </summary>
        public int[] esc;

        /// <summary>
        /// Latest start times.
        /// </summary>
        public int[] ls;		
		
		/// <summary>
		/// Same queue the caller dequeues from, so evicted tasks come back into its loop.
		/// </summary>
		HeapPriorityQueue<Task> queue;
		
		/// <summary>
		/// List node of each placed task, so its neighbours can be reached without searching the
		/// list.
		/// </summary>
		LinkedListNode<Task>[] taskNodes;
		
		public int budget;
		
		public int[,] D;
		
		public static int buldozingSucc = 0;
		public static int buldozingNotSucc = 0;
		
		public static int buldIter = 0;
		public static int buldMaxSuccIter = 0;
		public static int buldMaxNotSuccIter = 0;



		/// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nProcessors">Number of processors.</param>
        /// <param name="nTasks">Number of tasks.</param>
		public Plan(int nProcessors, int nTasks, int ub, Task[] tasks, HeapPriorityQueue<Task> queue, int[,] D)
		{
            schedules = new LinkedList<Task>[nProcessors];

            for(int i = 0; i < schedules.Length; i++)
                schedules[i] = new LinkedList<Task>();
			
			this.ub = ub;
			this.queue = queue;
			this.tasks = tasks;
			this.n = nTasks;
			
			this.D = D;
			
			// start has n + 2 entries but only 0..n are set to -1, and loops over placed tasks
			// stop at n; node 0 counts as placed at time 0 so that heads measured from it apply.
			start = new int[nTasks + 2];
			esc = new int[nTasks + 1];
			ls = new int[nTasks + 1];
			taskNodes = new LinkedListNode<Task>[nTasks + 1];

            for (int i = 0; i < ls.Length; i++)
            {
                esc[i] = D[0, i];
                // The latest start leaves room for the longest path to the end node; with ub 20
                // and D[i, n + 1] = 7, ls is 13.
                ls[i] = ub - D[i, n + 1];

                start[i] = -1;
            }
			
			start[0] = 0;			
		}


		public int GetCompletionTime()
		{
			return C;
		}



		public bool Schedule(Task task)
		{
			// Earliest start allowed by the tasks placed right now, which can differ from
			// this.esc, the value kept across evictions.
			int esc = EscTC(task);
			
			LinkedListNode<Task> nextNode;
			
			
			if (findPlace(task, esc, ls[task.id], out esc, out nextNode))
			{				
				place(task, nextNode, esc);
				removeTCConflictTasks(task);
		        return true;
			}

			
			// this.esc moves one past the previous start on each eviction, so once it passes ls
			// the task cannot fit and the whole attempt fails.
			if (this.esc[task.id] > ls[task.id])
				return false;

			nextNode = NodeAfter(this.esc[task.id], task.processor);
			placeViolently(task, nextNode);
			return true;
		}




		public int MinStartTimeBefore(LinkedListNode<Task> node, int criticality, int minStart, int processor)
		{
			LinkedListNode<Task> predNode;
			
			if (node == null)
				predNode = schedules[processor - 1].Last;
			else
                predNode = node.Previous;


			// Each predecessor delays the start until it finishes, measured at the lower of its
			// own and the given criticality, and the first one with at least the given criticality
			// ends the scan; a predecessor with p = [3, 5] at 4 gives 7 for a level-1 task.
			while (predNode != null)
			{
				Task predecessor = predNode.Value;
				
				int mST = MinStartTime(criticality, predecessor);
								
				if (mST > minStart)
					minStart = mST;
				
				if (predecessor.criticality >= criticality)
					break;
					
				predNode = predNode.Previous;
			}
		
			return minStart;
		
		}
		
		private bool findPlace(Task task, int earliestTime, int latestTime, out int placeTime, out LinkedListNode<Task> nextNode)
		{
			nextNode = NodeAfter(earliestTime, task.processor);
			placeTime = MinStartTimeBefore(nextNode, task.criticality, earliestTime, task.processor);			
			
			// Each blocking successor moves the candidate time past its end and the search past
			// it, so the loop ends when the list runs out or the time exceeds latestTime.
			while (placeTime <= latestTime)
			{
				LinkedListNode<Task> conNode;
				if (CanPlaceBefore(task, placeTime, nextNode, out conNode))
					return true;
				
				int minST = MinStartTime(task, conNode.Value);
				if (minST > placeTime)
					placeTime = minST;

				nextNode = conNode.Next;
			}
			
			return false;
		}
		
		private bool CanPlaceBefore(Task task, int taskStart, LinkedListNode<Task> nodeAfter, out LinkedListNode<Task> obstructNode)
		{
			while (nodeAfter != null)
			{
				Task current = nodeAfter.Value;
				
				// A lower-criticality successor needs the task to end, at that successor's level,
				// by its start; the first successor of equal or higher criticality needs the
				// task's full top-level time to fit and ends the check. A task with p = [2, 6] at
				// 10 before a level-1 successor at 11 ends at 12, so it is blocked.
				if (current.criticality >= task.criticality)
				{
					if (taskStart + task.p[task.criticality - 1] <= start[current.id])
					{
						obstructNode = null;
						return true;
					}
					else
					{
						obstructNode = nodeAfter;
						return false;
					}
				}
				
				if (taskStart + task.p[current.criticality - 1] > start[current.id])
				{
					obstructNode = nodeAfter;
					return false;
				}
				
				nodeAfter = nodeAfter.Next;
			}
			
			obstructNode = null;
			return true;
		}


		private int EscTC(Task task) {

            int esctc = 0;
            for (int i = 0; i < n + 1; i++)
            {
                if (start[i] != -1)
                {
                    // A task placed at 5 with D = 4 to this task forces a start of at least 9.
                    int newEsc = start[i] + D[i, task.id];
                    if (newEsc > esctc)
                        esctc = newEsc;
                }
            }
            
          return esctc;
		}

		/// <summary>
		/// Same rule as Task.resDist: the predecessor's run is measured at the lower of the two
		/// criticality levels.
		/// </summary>
		private int MinStartTime(int criticality, Task predecessor)
		{
			if (predecessor.criticality >= criticality)
				return start[predecessor.id] + predecessor.p[criticality - 1];

				return start[predecessor.id] + predecessor.p[predecessor.criticality - 1];
		}
		
		private int MinStartTime(Task task, Task predecessor)
		{
			if (predecessor.criticality >= task.criticality)
				return start[predecessor.id] + predecessor.p[task.criticality - 1];

				return start[predecessor.id] + predecessor.p[predecessor.criticality - 1];
		}
		
		
		private void place(Task task, int time)
		{
			LinkedListNode<Task> next = NodeAfter(time, task.processor);
			start[task.id] = time;
			
			if (next == null) // if task will be the last one on the processor
			{
				taskNodes[task.id] = schedules[task.processor - 1].AddLast(task);
			}
			else
			{
				taskNodes[task.id] = schedules[task.processor - 1].AddBefore(next, task);
			}
		}
		
		void place(Task task, LinkedListNode<Task> next, int time) {
			start[task.id] = time;
			
			if (next == null) // if task will be the last one on the processor
			{
				taskNodes[task.id] = schedules[task.processor - 1].AddLast(task);
			}
			else
			{
				taskNodes[task.id] = schedules[task.processor - 1].AddBefore(next, task);
			}			
		}
		
		void placeViolently(Task task, LinkedListNode<Task> next) {
			place(task, next, esc[task.id]);

			LinkedListNode<Task> removeNode;
			LinkedListNode<Task> predNode = taskNodes[task.id].Previous;
			
			while (predNode != null)
			{
				Task predecessor = predNode.Value;

				removeNode = predNode;
	          	// Moves on before removeNode is removed, since a removed node no longer links to
	          	// its neighbours.
	          	predNode = predNode.Previous;
				
				
				// Overlapping lower-criticality predecessors are removed and the walk continues;
				// the first predecessor of equal or higher criticality is removed only if it still
				// runs past the start, and the walk stops there.
				if (predecessor.criticality >= task.criticality)
				{
					if (start[predecessor.id] + predecessor.p[task.criticality - 1] <= start[task.id])
						break;
					
					remove(removeNode);
					break;
				}

				 
			    if (start[predecessor.id] + predecessor.p[predecessor.criticality - 1] > start[task.id])
				{
					remove(removeNode);
				}
			}
			
			
			if (next != null)
			{

				LinkedListNode<Task> successorNode = next;
				int filledTo = start[task.id];
							
				Task successor = successorNode.Value;
				LinkedListNode<Task> nextNode;


				
				int endTime = filledTo + task.p[task.criticality - 1];
				// Walks the successors that start before the task ends at its top level, removing
				// each one it conflicts with.
				while (filledTo < endTime)
				{
					// Next is saved first, because a removal unlinks the node.
					nextNode = successorNode.Next;
					if (conflict(task, successor))
						remove(successorNode);
					
					if (nextNode == null)
						break;
						
					successorNode = nextNode;
					successor = successorNode.Value;
					filledTo = start[successor.id];
				}
			}

            removeTCConflictTasks(task);
		}
		
		void removeTCConflictTasks(Task task) {
			// Evicts placed tasks that now start too soon after this task, then tasks that this
			// task now starts too soon after; with D[task, i] = 3, the task at 10 and i at 12, 13
			// > 12 evicts i.
			for (int i = 0; i < n + 1; i++) {
				if (start[i] != -1) {
					int minStart = start[task.id] + D[task.id, i];
					if(minStart > start[i])
						remove(tasks[i]);
				}

			}
						
			for (int i = 0; i < n + 1; i++) {
				if (start[i] != -1) {					
					int minStart = start[i] + D[i, task.id];
					if(minStart > start[task.id])
						remove(tasks[i]);
				}
			}
		}


		private bool conflict(Task first, Task second)
		{
			
			if (second.criticality >= first.criticality)
				return start[first.id] + first.p[first.criticality - 1] > start[second.id];
				
			return start[first.id] + first.p[second.criticality - 1] > start[second.id];
		}


		private void remove(LinkedListNode<Task> node)
		{
			queue.Enqueue(node.Value, -D[node.Value.id, n + 1]);
			schedules[node.Value.processor - 1].Remove(node);
			// Set before start is cleared, so the next attempt begins one unit later than where
			// the task was, and repeated evictions make progress.
			esc[node.Value.id] = start[node.Value.id] + 1;
			start[node.Value.id] = -1;
			taskNodes[node.Value.id] = null;
		}
		
		private void remove(Task task)
		{
			LinkedList<Task> procSchedule = schedules[task.processor - 1];
			
			queue.Enqueue(task, -D[task.id, n + 1]);
			
			procSchedule.Remove(task);
			esc[task.id] = start[task.id] + 1;
			start[task.id] = -1;
			taskNodes[task.id] = null;
		}

        private LinkedListNode<Task> NodeAfter(int time, int processor)
        {
            for (LinkedListNode<Task> node = schedules[processor - 1].Last;
                    node != null;
                    node = node.Previous)
            {
                // Returns the first node that starts at or after time; starts 0, 5 and 9 with time
                // 6 give the node at 9, and null means append at the end.
                if (start[node.Value.id] < time) return node.Next;
            }

            return schedules[processor - 1].First;
        }
        
        public int computeCmax() {
            C = 0;
            for (int i = 0; i < n + 1; i++)
            {
                // Makespan is the latest start plus the longest path to the end node, e.g. 4 + 6 =
                // 10.
                int end = start[i] + D[i, n + 1];
                if (end > C)
                    C = end;
            }

            return C;            
        }
        
        public override String ToString()
        {
        	return C.ToString();
        }
        
	}
}
