/*
 * Enabled is 0, so it is the default of this type.
 */
namespace Toolbox.Core.Helpers
{
    public enum ModelTechFeatureEnableState
    {
        Enabled,
        Disabled
    }
}
