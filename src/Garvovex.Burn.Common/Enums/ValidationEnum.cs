/*
 * Pass or fail result of a prerequisite check, such as disk space.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ValidationEnum
    {
        Succeeded,
        Failed
    }
}
