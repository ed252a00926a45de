/*
 * Per-item state kept by HeapPriorityQueue; Task derives from it.
 */
namespace Priority_Queue
{
	public class PriorityQueueNode
	{
		public double Priority { get; set; }

		public long InsertionIndex { get; set; }

		public int QueueIndex { get; set; }
	}
}
