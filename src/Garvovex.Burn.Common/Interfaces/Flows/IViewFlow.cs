/*
 * One view step: identified by FlowId, configured by Config, and returning the button the user
 * pressed.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IViewFlow
    {
        ViewFlowEnum FlowId { get; }
        IViewConfig Config { get; }
        ButtonEnum Execute();
    }
}
