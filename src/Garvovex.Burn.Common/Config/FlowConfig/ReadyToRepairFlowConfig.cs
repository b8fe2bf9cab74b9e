/*
 * View configuration type for the ready-to-repair flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class ReadyToRepairFlowConfig : ViewConfig
    {
    }
}
