using System;
using System.Collections.Generic;

namespace IterativeMCScheduling
{
    public class Buldozer
    {
        public ISet<Task> tasks = null;
        /// <summary>
        /// Maps each unscheduled task to its index in unschedList; both must always hold the same
        /// tasks.
        /// </summary>
        private Dictionary<Task, int> unschedMap = null;
        private List<Task> unschedList = null;
        private Random random = null;

        public Buldozer()
        {
            this.tasks = new HashSet<Task>();
            this.unschedMap = new Dictionary<Task, int>();
            this.unschedList = new List<Task>();
            this.random = new Random();
        }

        public void Add(Task task)
        {
            this.tasks.Add(task);
            // A task already pending is not added to the unscheduled pool twice, so each pending
            // task is drawn at most once.
            if(!this.unschedMap.ContainsKey(task))
            { 
                this.unschedMap.Add(task, this.unschedList.Count);
                this.unschedList.Add(task);
            }
        }

        /// <summary>
        /// Randomly selects and removes a task from the unscheduled task pool.
        /// </summary>
        /// <returns>Randomly selected task</returns>
        public Task RemoveRandomly()
        {
            // Next's upper bound is exclusive, so with 3 tasks the index is 0, 1 or 2. An empty
            // pool makes the next line throw.
            int randomInd = this.random.Next(0, this.unschedList.Count); //random index
            Task randomTask = this.unschedList[randomInd]; //randomly selected task
            // Swap-remove: the last task moves into the drawn slot so removal from the list is
            // O(1); the map entry of the moved task is updated to the new index. When the drawn
            // task is already last, it is overwritten by itself and its map entry is removed
            // below.
            this.unschedList[randomInd] = this.unschedList[unschedList.Count - 1];
            this.unschedMap[this.unschedList[randomInd]] = randomInd;
            this.unschedList.RemoveAt(this.unschedList.Count - 1); //clear the last element
            this.unschedMap.Remove(randomTask); //clear the randomly selected task
            return randomTask;
        }

        /// <summary>
        /// Is the unscheuled task pool empty?
        /// </summary>
        /// <returns>True if empty, false otherwise</returns>
        public bool IsEmpty()
        {
            return this.unschedList.Count == 0;
        }
    }
}
