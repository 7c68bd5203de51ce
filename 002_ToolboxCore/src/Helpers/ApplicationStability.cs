/*
 * Implicit values run 0 to 3, so comparisons follow declaration order.
 */
namespace Toolbox.Core.Helpers
{
    public enum ApplicationStability
    {
        Unstable,
        Alpha,
        Beta,
        Stable
    }
}
