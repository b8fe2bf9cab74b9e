/*
 * Prepares the repair confirmation view and records the user's choice. Setup fills the
 * GeneralInfoUiConfig's title and two information lines from resources, with the product version
 * inserted into the first line. It also labels the apply button. NavigateComplete sets the pending
 * launch action to Repair only when Apply was pressed, and leaves it untouched for any other
 * button.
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
    /// Shows a confirmation screen before the repair
    /// </summary>
    /// <remarks>Internally the GeneralInfo.cs view is used to display the information on the confirmation</remarks>
    public class ReadyToRepairFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.ReadyToRepair;
        
        public ReadyToRepairFlow(IFlowTools flowTools, ReadyToRepairFlowConfig readyToRepairFlowConfig, IViewDisplayer readyToRepairViewDisplayer)
        {
            FlowTools = flowTools;
            Config = readyToRepairFlowConfig;
            ViewDisplayer = readyToRepairViewDisplayer;
        }

        public override void Setup()
        {
            var configuration = Config.ViewDisplayerArgs.Configuration as GeneralInfoUiConfig;

            // Stops Setup with a descriptive message before any field of the configuration is
            // used.
            if (configuration == null)
            {
                throw new NullReferenceException("Failed to retrieve GeneralInfoUiConfig when ready to repair");
            }

            configuration.Title = FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_TITLE");
            // The version is the only format argument, so the resource can use only the {0}
            // placeholder.
            configuration.Information = string.Format(FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_INFORMATION"), configuration.ProductConfig.Version);
            configuration.Information2 = FlowTools.ResourceHandler.GetStringResource("GENERAL_INFORMATION_VIEW_REPAIR_VERIFICATION_INFORMATION2");

            // Set through the base configuration, which is the same object cast above.
            Config.ViewDisplayerArgs.Configuration.ButtonConfig.ApplyText = FlowTools.ResourceHandler.GetStringResource("REPAIR_BUTTON");
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();

            if (ViewDisplayer.InputMessage.Action.Equals(ButtonEnum.Apply))
            {
                ViewDisplayer.InputMessage.Config.ProductConfig.PendingLaunchAction = LaunchAction.Repair;
            }
        }
    }
}
