/*
 * Buttons a view can report; BurnHost accepts the exact names or the numbers 0 to 4.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ButtonEnum
    {
        Next,
        Apply,
        Close,
        Finish,
        Prerequisite
    }
}
