/*
 * Failure view flow that fills in its UI configuration. Setup takes the FailureUiConfig from the
 * view's displayer arguments and picks a title and an information text from string resources. The
 * choice depends on the product's pending launch action, and Setup also records the bundle log
 * path on the config. The texts differ for uninstall, install, modify and repair: uninstall and
 * install each have a separate patch pair, and a non-patch install is split by whether any version
 * is already installed. Any other action gets a fallback pair.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class FailureFlow : ViewFlow
    {
        /// <summary>
        /// Setup assigns this field, and GetSummaryTexts relies on it already being non-null.
        /// </summary>
        private FailureUiConfig _config;

        public override ViewFlowEnum FlowId => ViewFlowEnum.Failure;

        public FailureFlow(IFlowTools flowTools, FailureFlowConfig failureConfig, IViewDisplayer viewDisplayer)
        {
            Config = failureConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        /// <summary>
        /// Throws when the displayer configuration is not a FailureUiConfig, so texts are only ever
        /// written to that type.
        /// </summary>
        public override void Setup()
        {
            _config = Config.ViewDisplayerArgs.Configuration as FailureUiConfig;

            if (_config == null)
            {
                throw new System.NullReferenceException("Failed to retrieve FailureUiConfig");
            }

            GetSummaryTexts();
            // The log path comes from the WixBundleLog string property and is stored after the
            // texts are set.
            _config.SetupLogFile = FlowTools.PropertyHandler.GetStringProperty("WixBundleLog");
        }

        private void GetSummaryTexts()
        {
            var resourceHandler = FlowTools.ResourceHandler; 
            // The pending launch action and the patch flag on the product config decide which text
            // pair is used below.
            var product = _config.ProductConfig;

            switch (product.PendingLaunchAction)
            {
                case LaunchAction.Uninstall:
                    {
                        if (product.IsPatch)
                        {
                            _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_UNINSTALL_PATCH_TITLE_TEXT");
                            _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_UNINSTALL_PATCH_ERROR_TEXT");
                        }
                        else
                        {
                            _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_UNINSTALL_TITLE_TEXT");
                            _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_UNINSTALL_ERROR_TEXT");
                        }
                        break;
                    }

                case LaunchAction.Install:
                    {
                        if (product.IsPatch)
                        {
                            _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_PATCH_TITLE_TEXT");
                            // The patch error text is formatted with the product Version as
                            // argument {0} and InstalledVersion as argument {1}.
                            _config.Information = string.Format(resourceHandler.GetStringResource("FAILURE_VIEW_PATCH_ERROR_TEXT"), _config.ProductConfig.Version, _config.ProductConfig.InstalledVersion);
                        }
                        else if (string.IsNullOrEmpty(product.InstalledVersion))
                        {
                            _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_TITLE_TEXT");
                            _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_ERROR_TEXT");
                        }
                        else
                        {
                            _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_UPGRADE_TITLE_TEXT");
                            _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_UPGRADE_ERROR_TEXT");
                        }
                        break;
                    }

                case LaunchAction.Modify:
                    _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_MODIFY_TITLE_TEXT");
                    _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_MODIFY_ERROR_TEXT");
                    break;

                case LaunchAction.Repair:
                    _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_REPAIR_TITLE_TEXT");
                    _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_REPAIR_ERROR_TEXT");
                    break;

                // Any launch action not handled above gets the fallback title and information
                // texts.
                default:
                    _config.Title = resourceHandler.GetStringResource("FAILURE_VIEW_FALLBACK_ERROR_TITLE");
                    _config.Information = resourceHandler.GetStringResource("FAILURE_VIEW_FALLBACK_ERROR_INFORMATION");
                    break;
            }
        }
    }
}
