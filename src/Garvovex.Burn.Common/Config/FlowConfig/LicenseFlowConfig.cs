/*
 * View configuration type for the license flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class LicenseFlowConfig : ViewConfig
    {
    }
}
