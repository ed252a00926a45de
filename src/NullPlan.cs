/*
 * Single, lazily created empty plan. It prints as "NF" and reports Int32.MaxValue as its
 * completion time, so no int completion time of another plan can be smaller than its value.
 */
using System;

namespace IterativeMCScheduling
{
    /// <summary>
    /// Singleton class implementing empty plan
    /// </summary>
    public class NullPlan : IPlan
    {
        /// <summary>
        /// Stays null until the first GetInstance call creates the shared object.
        /// </summary>
        private static NullPlan instance;

        private NullPlan() {}

        public static NullPlan GetInstance()
        {
            if (instance == null)
            {
                instance = new NullPlan();
            }

            return instance;
        }

        public int GetCompletionTime()
        {
            return Int32.MaxValue;
        }

        public override string ToString()
        {
            return "NF";
        }
    }
}
