/*
 * Supplies the welcome view's flow id, config, displayer and tools; Setup does nothing, so the
 * view shows its configuration as given.
 */
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class WelcomeFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.Welcome;
        private bool _customVisible;

        public WelcomeFlow(IFlowTools flowTools, WelcomeFlowConfig welcomeConfig, IViewDisplayer viewDisplayer, bool customVisible = false)
        {
            ViewDisplayer = viewDisplayer;
            Config = welcomeConfig;
            FlowTools = flowTools;
            // customVisible defaults to false and is only stored here.
            _customVisible = customVisible;
        }

        public override void Setup() {}
    }
}
