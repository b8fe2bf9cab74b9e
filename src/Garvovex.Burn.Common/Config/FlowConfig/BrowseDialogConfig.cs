/*
 * View configuration type for the browse dialog flow; adds nothing to ViewConfig.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class BrowseDialogConfig : ViewConfig
    {
    }
}
