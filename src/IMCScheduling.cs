/*
 * Loads a mixed-criticality instance of n tasks plus a start node 0 and an end node n + 1, then
 * searches for the smallest makespan bound the list heuristic can meet. solve must follow load: it
 * closes a copy of the read matrix into longest paths in D, returns NullPlan on a positive cycle,
 * and otherwise binary-searches bounds between a lower and an upper estimate, building a Plan on a
 * fresh queue for each bound and keeping the best plan found.
 */
using System;
using System.IO;
using System.Text;

using Priority_Queue;


namespace IterativeMCScheduling
{
	/// <summary>
    /// Scheduler for MCS model with cross precedence constraints.
    /// 
    /// Cross-precedence constraints are known and fixed in advance. The objection function is makespan, metric anyC.
    /// The formulation can have at most one critical instant, the WCET is linear.
    /// </summary>
	public class IMCScheduling
	{
		public int n;
		public int m;

		public int maxCrit;

		public Task[] tasks;		
		
		/// <summary>
        /// Initial values.
        /// </summary>
		public int originalLB;
		public int originalUB;
		
		/// <summary>
		/// Bounds on the CMax.
		/// </summary>
        public int lb;
        public int ub;
		
		/// <summary>
		/// Raw constraint lengths as read, with 0 on the diagonal and NO_EDGE where none exists; D
		/// holds the longest-path closure of the same matrix.
		/// </summary>
		public int[,] adjency;
		public int[,] D;
		
		/// <summary>
		/// Largest constraint length read by load; it stays Int32.MinValue when the file has no
		/// edges.
		/// </summary>
		int maxL = Int32.MinValue;

		static char[] delimiterChars = {'\t'};
		
		const int START_TASK = 0;
		
		const double BUDGET_RATIO = 10.0;
		
		public IMCScheduling()
		{
		}

		public IPlan solve()
		{
			if (longestPaths() == CycleTestEnum.CYCLE)
				return NullPlan.GetInstance();

			return Schedule();
		}

		public void computeModifTCValue() {
		}
		
		public CycleTestEnum longestPaths()
		{		
			D = new int[n + 2, n + 2];
			// Copying keeps adjency as read, since the closure works in place.
			Array.Copy(adjency, D, adjency.Length);
			
			return FloydWarshallLongestPaths.ComputeLongestPaths(D);
		}

		private IPlan Schedule()
		{
			Console.WriteLine("start");		
			ComputeBounds();
			
			IPlan bestFeasiblePlan = NullPlan.GetInstance();
			IPlan solution;
			
			int budget = (int) (n * BUDGET_RATIO);
			
			// The first bound tried is the lower bound itself. A better plan drops ub below its
			// makespan; a result that does not beat the best so far raises lb past the tried
			// bound, so with lb 10 and ub 20 a miss at 10 gives lb 11 and next bound 15.
			int ubCMax = lb;
			
			while (lb <= ub)
			{
				// Each try gets a new queue, because a Plan consumes its queue.
				solution = Schedule(ubCMax, FillQueue(), budget);
				
				if (solution.GetCompletionTime() < bestFeasiblePlan.GetCompletionTime())
				{
					bestFeasiblePlan = solution;
					ub = solution.GetCompletionTime() - 1;

				} else {
					lb = ubCMax + 1;
				}
				
				ubCMax = (lb + ub)/2;
			}
			
			return bestFeasiblePlan;
		}
		
		private IPlan Schedule(int ub, HeapPriorityQueue<Task> queue, int budget) {
			Plan plan = new Plan(m, n, ub, tasks, queue, D);
            plan.budget = budget;
						
			bool success = true;

			while (queue.Count != 0)
			{
					// Each dequeue, including of tasks put back after eviction, costs one unit, so
					// with n = 5 at most 50 dequeues are made before giving up.
					if (plan.budget-- <= 0) {
						return NullPlan.GetInstance();
					}
					
				Task task = queue.Dequeue();
	            
	          success = plan.Schedule(task);
	            
					if (!success)
						return NullPlan.GetInstance();
			}

			// Once every task is placed, the shaker recomputes start times from the constraints
			// and processor order, and the makespan is taken from those times.
			Shaker shaker = new Shaker(plan, D);
			shaker.shake();
			plan.computeCmax();
			return plan;
		}
		                                     
	    private HeapPriorityQueue<Task> FillQueue() {
	        
	        HeapPriorityQueue<Task> queue = new HeapPriorityQueue<Task>(tasks.Length);

	        // Only tasks 1..n are queued, and those with a longer path to the end node come out
	        // first.
	        for (int i = 1; i <= n; i++)
	        	queue.Enqueue(tasks[i], -D[i, n + 1]); // negated, the queue dequeues the lowest priority first
	        
	        return queue;
	    }

        private void ComputeBounds()
        {

            this.lb = lowerBound();
            this.ub = upperBound();
	        originalLB = this.lb;
	        originalUB = this.ub;

        }
        
        /// <summary>
        /// Compute lower bound to normal mode.
        /// </summary>
        /// <returns>Lower bound to normal mode.</returns>
        private int lowerBound()
        {
            int[,] load = new int[m, maxCrit];
            
			Task[] taskArray = (Task[]) tasks.Clone();

			// Orders tasks by earliest start, the longest path from node 0.
			Array.Sort(taskArray, new IncreasingComparer(D));

			for (int i = 0; i < n + 2; i++) {
				Task task = taskArray[i];
				
				// Simulates each processor separately at every criticality level the task has,
				// starting each task no earlier than its earliest start; two level-1 tasks with
				// earliest starts 0 and 2 and times 3 and 4 give loads 3 and then 7.
				for(int j = 0; j < task.criticality; j++)
                    load[task.processor - 1, j] = Math.Max(load[task.processor - 1, j],
                        D[START_TASK,task.id]) + task.p[j];
			}

            return FindMax(load);
        }
        
        /// <summary>
        /// Compute upper bound to normal mode.
        /// </summary>
        /// <returns>Upper bound to normal mode.</returns>
        private int upperBound()
        {
            int end = 0;

            for (int i = 1; i < n + 2; i++)
            {
                var task = tasks[i];
                // Adds each task's top-level time, or maxL when that is larger; p = [2, 5] with
                // maxL 4 adds 5.
                end += Math.Max(task.p[task.criticality - 1], maxL);
            }
            return end;
        }
        
        private int FindMax(int[,] array)
        {
            int maxValue = Int32.MinValue;

            foreach (int item in array)
                if (item > maxValue)
                {
                    maxValue = item;
                }

            return maxValue;
        }
		

		public void load(String filename)
		{
			using (StreamReader sr = new StreamReader(filename, Encoding.Default))
			{ // Read
			
				String line;
				String[] fields;
			
                // Get the number of tasks & processors.
                line = sr.ReadLine();
				fields = line.Split(delimiterChars);
				n = Convert.ToInt32(fields[0]);
				m = Convert.ToInt32(fields[1]);
				maxCrit = Convert.ToInt32(fields[2]);
				
				tasks = new Task[n + 2];
				initTasks();
				
				adjency = new int[n + 2, n + 2];
				initPaths(adjency);
				
			
                // Get TC edges, adjacency matrix
	            int i;
				for (i = 0; i < n + 2; i++) {
					line = sr.ReadLine();
					fields = line.Split(delimiterChars);

					// Edge rows are read in index order; the first field is skipped, the second
					// gives the edge count, and pairs of target index and length follow.
					int outEdges = Convert.ToInt32(fields[1]);
					
					for (int j = 0; j < outEdges; j++) {
						int t2 = Convert.ToInt32(fields[2 + 2 * j]);						
						int value = Convert.ToInt32(fields[2 + 2 * j + 1]);		

						adjency[i, t2] = value;	
						
						if (value > maxL)	 // gets maximum value of durations for bulding bounds
							maxL = value;
					}
				}
				
                // Get PE edges
                for (i = 0; i < n + 2; i++)
				{
					Task source = tasks[i];

					line = sr.ReadLine();
					fields = line.Split(delimiterChars);
							
					// Processor numbers are 1-based, since Plan and lowerBound index by processor
					// - 1; one processing time per criticality level follows.
					source.processor = Convert.ToInt32(fields[1]);
					source.criticality = Convert.ToInt32(fields[2]);
					
					source.p = new int[source.criticality];
					
					for (int j = 0; j < source.criticality; j++) {
						source.p[j] = Convert.ToInt32(fields[3 + j]);
					}
				} // Reading Done
			}
		}
	
		private void initTasks() {
			for (int t = 0; t < n + 2; t++) {
				Task task = new Task(t);
				tasks[t] = task;
			}
		}
		
		
		private void initPaths(int[,] distances) {
			for (int i = 0; i < distances.GetLength(0); i++) {
				for (int j = 0; j < distances.GetLength(1); j++) {
					if (i == j)
						distances[i, j] = 0;
					else
						distances[i, j] = FloydWarshallLongestPaths.NO_EDGE;
				}
			}
		}
	}
}
