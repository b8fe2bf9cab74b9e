/*
 * View config for the success view; it adds nothing to ViewConfig.
 */
using Garvovex.Burn.Common.Config.FlowConfig;

namespace Garvovex.Burn.Common.Config.Dialogs
{
    public class SuccessDialogConfig : ViewConfig
    {
    }
}
