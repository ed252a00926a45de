/*
 * Two-valued result naming whether a cycle test found a cycle.
 */
namespace IterativeMCScheduling
{
    public enum CycleTestEnum { CYCLE, NO_CYCLE }
}
