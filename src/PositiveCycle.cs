/*
 * Two-valued result naming whether a positive cycle exists.
 */
namespace IterativeMCScheduling
{
    public enum PositiveCycle { Exists, NotExists }
}
