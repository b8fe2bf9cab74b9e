/*
 * Runs a navigation flow from its start, driving the views it evaluates.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IFlowMachine
    {
        void Start(INavigationFlow navigationFlow);
    }
}
