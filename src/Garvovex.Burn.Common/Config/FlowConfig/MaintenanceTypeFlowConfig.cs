/*
 * View configuration type for the maintenance type flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class MaintenanceTypeFlowConfig : ViewConfig
    {
    }
}
