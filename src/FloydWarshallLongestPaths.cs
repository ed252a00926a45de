/*
 * Computes all-pairs longest paths in place over a square matrix of temporal constraint lengths
 * and reports whether a positive cycle makes them contradictory; AddEdge updates an already closed
 * matrix for one raised edge.
 */
namespace IterativeMCScheduling
{
	internal class FloydWarshallLongestPaths
	{
		/// <summary>
		/// Half of int.MinValue, so adding two missing edges gives int.MinValue instead of wrapping
		/// around.
		/// </summary>
		public static int NO_EDGE = int.MinValue / 2;

		public static CycleTestEnum ComputeLongestPaths(int[,] dist)
		{

			int n = dist.GetLength(0);

			for (int k = 0; k < n; k++)
			{
				for (int i = 0; i < n; i++)
				{
					for (int j = 0; j < n; j++)
					{
						// Lengthens i to j whenever going through k is longer, e.g. 3 + 4 = 7
						// replaces 5.
						if (dist[i,j] < dist[i,k] + dist[k,j])
						{
							dist[i,j] = dist[i,k] + dist[k,j];
						}
					}
				}
			}

			return PositiveCycleTest(dist);
		}

		public static void AddEdge(int source, int dest, int value, int[,] dist)
		{
			if (value <= dist[source, dest])
			{
				return;
			}

			// Only paths that use the raised edge can grow, so relaxing over its source and then
			// its destination updates the closed matrix without a full recomputation.
			dist[source, dest] = value;
			ComputeLongestOverOneVertex(source, dist);
			ComputeLongestOverOneVertex(dest, dist);
		}

		public static void ComputeLongestOverOneVertex(int k, int[,] dist)
		{
			for (int i = 0; i < dist.GetLength(0); i++)
			{
				for (int j = 0; j < dist.GetLength(1); j++)
				{
					if (dist[i,j] < dist[i,k] + dist[k,j])
					{
						dist[i,j] = dist[i,k] + dist[k,j];
					}
				}
			}
		}

		public static CycleTestEnum PositiveCycleTest(int[,] dist)
		{
			for (int k = 0; k < dist.GetLength(0); k++)
			{
				// A positive diagonal entry means a cycle of positive total length, which no
				// assignment of start times can satisfy.
				if (dist[k,k] > 0)
				{
					return CycleTestEnum.CYCLE;
				}
			}

			return CycleTestEnum.NO_CYCLE;
		}

	}
}
