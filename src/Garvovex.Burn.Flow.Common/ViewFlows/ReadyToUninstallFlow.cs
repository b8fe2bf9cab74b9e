/*
 * Prepares the uninstall confirmation view and records the user's choice. Setup chooses whether
 * the Back button shows and fills the title and two information lines from resources, with the
 * product name in the first line. It also labels the apply button. NavigateComplete sets the
 * pending launch action to Uninstall only when Apply was pressed.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using System;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    /// <summary>
    /// Shows a confirmation screen before the uninstall
    /// </summary>
    /// <remarks>Internally the GeneralInfo.cs view is used to display the information on the confirmation</remarks>
    public class ReadyToUninstallFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToUninstall;

        public ReadyToUninstallFlow(IFlowTools flowTools, ReadyToUninstallFlowConfig readyToUninstallConfig, IViewDisplayer viewDisplayer)
        {
            Config = readyToUninstallConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            var configuration = Config.ViewDisplayerArgs.Configuration as ReadyToUninstallUiConfig;

            if (configuration == null)
            {
                throw new NullReferenceException("Failed to retrieve ReadyToUninstallUiConfig");
            }

            // Back is collapsed when Uninstall is already pending and visible for any other
            // pending action; for example, a pending Repair shows Back.
            configuration.ButtonConfig.Back = configuration.ProductConfig.PendingLaunchAction == LaunchAction.Uninstall
                ? VisibilityEnum.Collapsed
                : VisibilityEnum.Visible;
            configuration.Title = FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_UNINSTALL_VERIFICATION_TITLE");
            // ProductName is the only format argument, so the resource can use only {0}.
            configuration.Information = string.Format(FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_UNINSTALL_VERIFICATION_INFORMATION"), configuration.ProductConfig.ProductName);
            configuration.Information2 = FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_UNINSTALL_VERIFICATION_INFORMATION2");

            Config.ViewDisplayerArgs.Configuration.ButtonConfig.ApplyText = FlowTools.ResourceHandler.GetStringResource("UNINSTALL_BUTTON");
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();

            if (ViewDisplayer.InputMessage.Action.Equals(ButtonEnum.Apply))
            {
                // Any button other than Apply leaves the pending launch action unchanged.
                ViewDisplayer.InputMessage.Config.ProductConfig.PendingLaunchAction = LaunchAction.Uninstall;
            }
        }
    }
}
