/*
 * Applies the launch action set in its FlowConfig when executed.
 */
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IApplyFlow
    {
        ApplyFlowConfig FlowConfig { get; }
        void Execute();
    }
}
