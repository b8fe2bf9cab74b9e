/*
 * Display state of a button or choice in a UI config.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum VisibilityEnum
    {
        Visible,
        Hidden,
        Collapsed
    }
}
