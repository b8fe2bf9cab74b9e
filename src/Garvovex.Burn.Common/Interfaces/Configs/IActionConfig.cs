/*
 * Marker interface without members for action-flow configs, such as ApplyFlowConfig.
 */
namespace Garvovex.Burn.Common.Interfaces.Configs
{
    public interface IActionConfig
    {
    }
}
