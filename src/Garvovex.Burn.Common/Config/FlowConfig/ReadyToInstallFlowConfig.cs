/*
 * View config for the ready-to-install view; it adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class ReadyToInstallFlowConfig : ViewConfig
    {
    }
}
