/*
 * Contract for an enumerable priority queue of PriorityQueueNode items ordered by double
 * priorities, with removal, priority updates and membership checks.
 */
using System.Collections.Generic;

namespace Priority_Queue
{
    public interface IPriorityQueue<T>
        : IEnumerable<T>, System.Collections.IEnumerable
        where T : PriorityQueueNode
    {
        void Remove(T node);
        void UpdatePriority(T node, double priority);
        void Enqueue(T node, double priority);
        T Dequeue();
        T First { get; }
        int Count { get; }
        int MaxSize { get; }
        void Clear();
        bool Contains(T node);
    }
}
