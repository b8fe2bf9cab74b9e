/*
 * Presents the maintenance-type view. Setup edits the MaintenanceTypeUIConfiguration in the view
 * config to hide the modify option and show repair before the base Execute navigates.
 */
using System;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class MaintenanceTypeFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.MaintenanceType;

        public MaintenanceTypeFlow(IFlowTools flowTools, MaintenanceTypeFlowConfig maintenanceTypeConfig, IViewDisplayer viewDisplayer)
        {
            Config = maintenanceTypeConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            var config = Config.ViewDisplayerArgs.Configuration as MaintenanceTypeUIConfiguration;
            // A configuration of another type, or none, fails Setup here with a
            // NullReferenceException before any visibility is set.
            if (config == null) { throw new NullReferenceException("Failed to retrieve MaintenanceTypeUIConfiguration"); }
            config.ModifyVisibility = VisibilityEnum.Hidden;
            config.RepairVisibility = VisibilityEnum.Visible;
        }
    }
}
