/*
 * View configuration type for the welcome flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class WelcomeFlowConfig : ViewConfig
    {
    }
}
