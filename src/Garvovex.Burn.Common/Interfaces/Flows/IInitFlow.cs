/*
 * Initialization flow, run through a single parameterless Execute call.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IInitFlow
    {
        void Execute();
    }
}
