/*
 * View configuration type for the prerequisite flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class PrerequisiteFlowConfig : ViewConfig
    {
    }
}
