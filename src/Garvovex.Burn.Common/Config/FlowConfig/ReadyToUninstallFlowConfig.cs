/*
 * View configuration type for the ready-to-uninstall flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class ReadyToUninstallFlowConfig : ViewConfig
    {
    }
}
