/*
 * Evaluates feature selections for the launch action about to be applied.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFeatureHandler
    {
        void Evaluate(LaunchAction launchAction);
    }
}
