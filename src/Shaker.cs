/*
 * Recomputes a finished plan's start times as the earliest values that meet every temporal
 * constraint in D and the order each processor list fixes. Starts are reset to heads, then rounds
 * push them forward along D and along processor edges until nothing changes or n rounds pass.
 */
using System;
using System.Collections.Generic;

namespace IterativeMCScheduling
{
	internal class Shaker
	{	
		Plan plan;
		int[] nodeLastValue;
		
		public int[,] D;
		
		public Shaker(Plan plan, int[,] D)
		{
			this.plan = plan;
			// Start value each node had when it last propagated, so unchanged nodes are skipped.
			nodeLastValue = new int[plan.n + 2];

			this.D = D;
		}
		
		public void shake() {
			resetStartTimes();
			List<ResCon> cons = resourceConstraints();
			for (int i = 0; i < plan.n; i++)
			{
				bool anyChange = false;

				for (int source = 0; source < plan.n + 1; source++) 
				{
					if (plan.start[source] != nodeLastValue[source])
					{
						nodeLastValue[source] = plan.start[source];
						for (int dest = 0; dest < plan.n + 1; dest++) 
						{
							int newValue = plan.start[source] + D[source, dest];
							if (newValue > plan.start[dest])
							{
								plan.start[dest] = newValue;
								anyChange = true;
							}
						}
					}					
				}

				foreach (ResCon rc in cons)
				{
					int newValue = plan.start[rc.source.id] + rc.value;
					if (newValue > plan.start[rc.dest.id])
					{
						plan.start[rc.dest.id] = newValue;
						anyChange = true;
					}
				}

				if (!anyChange)
					break;
			}
		}



		private void resetStartTimes() {
			for (int i = 0; i < plan.start.Length; i++)
			{
				plan.start[i] = D[0, i];
				// Int32.MinValue differs from any start, so every node propagates in the first
				// round.
				nodeLastValue[i] = Int32.MinValue;
			}
		}
		
		private List<ResCon> resourceConstraints() {
			List<ResCon> cons = new List<ResCon>();
			
			foreach (LinkedList<Task> schedule in plan.schedules)
			{
				for (LinkedListNode<Task> node = schedule.First;
					node != null;
					node = node.Next)
				{
					
					LinkedListNode<Task> previousNode = node.Previous;
					Task task = node.Value;
					int minCrit = 0;
					
					while (previousNode != null)
					{
						Task pred = previousNode.Value;

						// The first earlier task of equal or higher criticality gives an edge with
						// its time at this task's level and ends the walk; lower ones give an edge
						// only when their criticality beats all seen so far. With A(1) and B(2, p
						// = [3, 4]) before C(3), B gives 4 and A is skipped.
						if (pred.criticality >= task.criticality)
						{
							cons.Add(new ResCon(pred, task, pred.p[task.criticality - 1]));
							break;
						}
						else if (pred.criticality > minCrit) 
						{
							minCrit = pred.criticality;
							cons.Add(new ResCon(pred, task, pred.p[pred.criticality - 1]));
						}

						previousNode = previousNode.Previous;
					}
				}
			}
			
			return cons;
		}
	}
}
