/*
 * UI config for the uninstall view, with the same members as GeneralInfoUiConfig.
 */
namespace Garvovex.Burn.Common.Config
{
    public class ReadyToUninstallUiConfig : GeneralInfoUiConfig
    {
    }
}
