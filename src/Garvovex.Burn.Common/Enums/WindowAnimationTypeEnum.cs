/*
 * Animation used when the navigation manager switches views; only None is defined.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum WindowAnimationTypeEnum
    {
        None
    }
}
