/*
 * View configuration type for the progress flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class ProgressFlowConfig : ViewConfig
    {
    }
}
