/*
 * Presents the prerequisite view from its config. Setup is empty, so the step only follows the
 * base ViewFlow sequence of setting the current displayer, navigating and returning the chosen
 * action.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Config.FlowConfig;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class PrerequisiteFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.Prerequisite;

        public PrerequisiteFlow(IFlowTools flowTools, PrerequisiteFlowConfig prerequisiteFlowConfig, IViewDisplayer viewDisplayer)
        {
            Config = prerequisiteFlowConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup() {}
    }
}
