/*
 * Bootstrapper operations the flows use: the exit value, enabling the exit button and applying a
 * launch action.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IBootstrapperApp
    {
        int ExitValue { get; }
        void ToggleExitButton(bool enabled);
        void ApplyLaunchAction(LaunchAction launchAction);
    }
}
