/*
 * Severity of a prerequisite message, with explicit values; an Error stops a silent setup.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum MessageTypeEnum
    {
        Error = 1,
        Warning = 2,
        Failure = 4
    }
}
