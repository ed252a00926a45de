// Stand-in for the priority-queue library that src/Priority_Queue was taken from: NuGet serves no
// version of it with HeapPriorityQueue. A binary min-heap with only the members this program calls.
namespace Priority_Queue
{
	public class HeapPriorityQueue<T> where T : PriorityQueueNode
	{
		T[] nodes;
		int count;
		long insertions;

		public HeapPriorityQueue(int maxNodes)
		{
			nodes = new T[maxNodes];
		}

		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Lower priorities come out first; equal priorities in the order they were enqueued.
		/// </summary>
		public void Enqueue(T node, double priority)
		{
			node.Priority = priority;
			node.InsertionIndex = insertions++;
			Put(node, count++);

			int i = node.QueueIndex;
			while (i > 0 && Before(nodes[i], nodes[(i - 1) / 2]))
			{
				Swap(i, (i - 1) / 2);
				i = (i - 1) / 2;
			}
		}

		public T Dequeue()
		{
			T first = nodes[0];
			Put(nodes[--count], 0);
			nodes[count] = null;

			int i = 0;
			while (true)
			{
				int smallest = i;
				for (int child = 2 * i + 1; child <= 2 * i + 2 && child < count; child++)
					if (Before(nodes[child], nodes[smallest]))
						smallest = child;
				if (smallest == i)
					break;
				Swap(i, smallest);
				i = smallest;
			}
			return first;
		}

		bool Before(T a, T b)
		{
			return a.Priority < b.Priority || (a.Priority == b.Priority && a.InsertionIndex < b.InsertionIndex);
		}

		void Put(T node, int index)
		{
			nodes[index] = node;
			node.QueueIndex = index;
		}

		void Swap(int i, int j)
		{
			T node = nodes[i];
			Put(nodes[j], i);
			Put(node, j);
		}
	}
}
