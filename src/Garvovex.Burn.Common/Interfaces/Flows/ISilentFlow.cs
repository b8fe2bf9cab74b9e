/*
 * Marker interface for the silent flow; declares no members.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface ISilentFlow
    {
    }
}
