/*
 * View configuration type for the failure flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class FailureFlowConfig : ViewConfig
    {
    }
}
