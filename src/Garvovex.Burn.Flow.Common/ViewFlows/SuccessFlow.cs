/*
 * Fills in the title and message texts of the summary view shown after a successful run. Setup
 * takes the view configuration from Config.ViewDisplayerArgs and requires it to be a
 * GenericInstallSummaryUIConfiguration. It then picks localized resource strings by the product's
 * pending launch action and writes them onto that same configuration object, which the view
 * displays.
 */
namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    using System;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Garvovex.Burn.Common.Config;
    using Garvovex.Burn.Common.Config.Dialogs;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using Garvovex.Burn.Common.Interfaces.FlowHelpers;

    public class SuccessFlow : ViewFlow
    {
        /// <summary>
        /// Assigned in Setup and read by GetSummaryTexts, so GetSummaryTexts must only run after
        /// Setup has set it.
        /// </summary>
        private GenericInstallSummaryUIConfiguration _configuration;

        public override ViewFlowEnum FlowId
        {
            get { return ViewFlowEnum.Success; }
        }

        public SuccessFlow(IFlowTools flowTools, SuccessDialogConfig successConfig, IViewDisplayer viewDisplayer)
        {
            Config = successConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            // The as-cast yields null both for a missing configuration and for one of another
            // type; both cases throw here instead of failing later inside GetSummaryTexts.
            _configuration = Config.ViewDisplayerArgs.Configuration as GenericInstallSummaryUIConfiguration;
            if (_configuration == null)
            {
                throw new NullReferenceException("Failed to retrieve GenericInstallSummaryUIConfiguration");
            }
            GetSummaryTexts(_configuration.ProductConfig.PendingLaunchAction);
        }

        private void GetSummaryTexts(LaunchAction pendingLaunchAction)
        {
            var resourceHandler = FlowTools.ResourceHandler;
            // The click-finish text is set for every action before the switch, so even the
            // throwing default case has already written Information2.
            _configuration.Information2 = resourceHandler.GetStringResource("SUMMARY_VIEW_CLICK_FINISH_TEXT");
            switch (pendingLaunchAction)
            {
                case LaunchAction.Install:
                    // An empty InstalledVersion selects the fresh-install texts; any non-empty
                    // value, e.g. "1.0", selects the upgrade texts.
                    if (string.IsNullOrEmpty(_configuration.ProductConfig.InstalledVersion))
                    {
                        _configuration.Title = resourceHandler.GetStringResource("SUMMARY_VIEW_INSTALL_TITLE_TEXT");
                        _configuration.Information = string.Format(resourceHandler.GetStringResource("SUMMARY_VIEW_INSTALL_SUCCESS_TEXT"), _configuration.ProductConfig.Version);
                    }
                    else
                    {
                        _configuration.Title = resourceHandler.GetStringResource("SUMMARY_VIEW_UPGRADE_TITLE_TEXT");
                        // Unlike the other messages, this text gets two format arguments: product
                        // name as {0} and version as {1}.
                        _configuration.Information = string.Format(resourceHandler.GetStringResource("SUMMARY_VIEW_UPGRADE_SUCCESS_TEXT"), _configuration.ProductConfig.ProductName, _configuration.ProductConfig.Version);
                    }
                    break;
                case LaunchAction.Uninstall:
                    _configuration.Title = resourceHandler.GetStringResource("SUMMARY_VIEW_UNINSTALL_TITLE_TEXT");
                    _configuration.Information = string.Format(resourceHandler.GetStringResource("SUMMARY_VIEW_UNINSTALL_SUCCESS_TEXT"), _configuration.ProductConfig.Version);
                    break;
                case LaunchAction.Modify:
                    _configuration.Title = resourceHandler.GetStringResource("SUMMARY_VIEW_MODIFY_TITLE_TEXT");
                    _configuration.Information = string.Format(resourceHandler.GetStringResource("SUMMARY_VIEW_MODIFY_SUCCESS_TEXT"), _configuration.ProductConfig.Version);
                    break;
                case LaunchAction.Repair:
                    _configuration.Title = resourceHandler.GetStringResource("SUMMARY_VIEW_REPAIR_TITLE_TEXT");
                    _configuration.Information = string.Format(resourceHandler.GetStringResource("SUMMARY_VIEW_REPAIR_SUCCESS_TEXT"), _configuration.ProductConfig.Version);
                    break;
                // Any other launch action, such as Layout or Help, has no summary text and makes
                // Setup throw ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException("pendingLaunchAction", pendingLaunchAction, null);
            }
        }
    }
}
