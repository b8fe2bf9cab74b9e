/*
 * Prepares the install-location browse view. Setup fills the BrowseUiConfig title and text from
 * string resources, inserts the product name into the text, and sets the icon text.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces;
using System;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class InstallLocationFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.BrowseDialog;

        public InstallLocationFlow(IFlowTools flowTools, BrowseDialogConfig browseConfig, IViewDisplayer viewDisplayer)
        {
            Config = browseConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            var config = Config.ViewDisplayerArgs.Configuration as BrowseUiConfig;

            // The displayer configuration must be a BrowseUiConfig. Any other type, or null, fails
            // Setup here before anything is changed.
            if (config == null)
            {
                throw new NullReferenceException("Failed to retrieve BrowseUiConfig");
            }

            config.Title = FlowTools.ResourceHandler.GetStringResource("INSTALL_LOCATION_VIEW_TITLE_TEXT");
            // The resource is used as a format string whose {0} receives the product name.
            config.Text = string.Format(FlowTools.ResourceHandler.GetStringResource("INSTALL_LOCATION_VIEW_TEXT"), config.ProductConfig.ProductName);
            config.IconText = "Í";
        }
    }
}
