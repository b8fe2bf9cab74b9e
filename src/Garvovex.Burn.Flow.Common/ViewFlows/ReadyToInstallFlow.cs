/*
 * Backs the ready-to-install view with a two-way copy of user options. Setup copies the
 * desktop-shortcut and skip-start-services settings from the init config into the view's
 * ReadyToInstallUiConfig, turning the skip flag into a start flag. It also picks the apply button
 * text. NavigateComplete copies the user's choices back and sets the pending action to Install,
 * but only when Apply was pressed; on any other button the common properties stay as they were.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class ReadyToInstallFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToInstall;
        private ReadyToInstallUiConfig _readyToInstallUiConfiguration;

        public ReadyToInstallFlow(IFlowTools flowTools, ReadyToInstallFlowConfig readyToInstallConfig, IViewDisplayer viewDisplayer)
        {
            ViewDisplayer = viewDisplayer;
            Config = readyToInstallConfig;
            FlowTools = flowTools;
        }

        public override void Setup()
        {
            // The configuration must be a ReadyToInstallUiConfig, since the next lines use the
            // cast result directly.
            _readyToInstallUiConfiguration = Config.ViewDisplayerArgs.Configuration as ReadyToInstallUiConfig;

            _readyToInstallUiConfiguration.CreateDesktopShortcuts = Config.InitFlowConfig.CommonProperties.DesktopShortcuts;

            _readyToInstallUiConfiguration.StartServicesWhenInstallationHasCompleted = !Config.InitFlowConfig.CommonProperties.SkipStartServices;

            SetApplyText();
        }

        private void SetApplyText()
        {
            // An empty InstalledVersion gives the install text; any installed version gives the
            // upgrade text.
            string buttonResourceName = string.IsNullOrEmpty(_readyToInstallUiConfiguration.ProductConfig.InstalledVersion) ? "INSTALL_BUTTON" : "UPGRADE_BUTTON";

            _readyToInstallUiConfiguration.ButtonConfig.ApplyText =
                FlowTools.ResourceHandler.GetStringResource(buttonResourceName);
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();
            
            if (!ViewDisplayer.InputMessage.Action.Equals(ButtonEnum.Apply))
            {
                return;
            }

            Config.InitFlowConfig.CommonProperties.DesktopShortcuts = _readyToInstallUiConfiguration.CreateDesktopShortcuts;

            // Inverted back, so leaving start-services on stores SkipStartServices as false.
            Config.InitFlowConfig.CommonProperties.SkipStartServices = !_readyToInstallUiConfiguration.StartServicesWhenInstallationHasCompleted;

            ViewDisplayer.InputMessage.Config.ProductConfig.PendingLaunchAction = LaunchAction.Install;
        }
    }
}
