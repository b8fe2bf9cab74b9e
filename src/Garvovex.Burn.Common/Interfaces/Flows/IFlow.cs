/*
 * Marker interface for flows; declares no members.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IFlow
    {
    }
}
