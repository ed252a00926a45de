/*
 * Contract for a plan that reports an integer completion time.
 */
namespace IterativeMCScheduling
{
    public interface IPlan
    {
        int GetCompletionTime();
    }
}
