/*
 * Presents the license view with the given license config. Setup is empty, so the displayer shows
 * its configuration as supplied.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Config.FlowConfig;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class LicenseFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.License;

        public LicenseFlow(IFlowTools flowTools, LicenseFlowConfig licenseConfig, IViewDisplayer viewDisplayer)
        {
            Config = licenseConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup() {}
    }
}
