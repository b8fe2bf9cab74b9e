/*
 * Controls the progress view. The exit button is disabled when navigation begins and enabled again
 * when it completes. NavigateBegin also writes a title, chosen from the pending launch action and
 * the product state, into the view's ProgressUiConfig. Setup has nothing to prepare.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.Flow.Common.ViewFlows
{
    public class ProgressFlow : ViewFlow
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.Progress;

        public ProgressFlow(IFlowTools flowTools, ProgressFlowConfig progressConfig, IViewDisplayer viewDisplayer)
        {
            Config = progressConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            // NOP
        }

        public override void NavigateBegin()
        {
            FlowTools.BootstrapperApp.ToggleExitButton(false);

            SetProgressTitle();
        }

        private void SetProgressTitle()
        {
            // If the configuration is some other type, the title is left unchanged.
            if (Config.ViewDisplayerArgs.Configuration is ProgressUiConfig progressUiConfig)
            {
                progressUiConfig.Title = GetProgressTitle();
            }
        }

        private string GetProgressTitle()
        {
            ProductConfig productConfig = Config.InitFlowConfig.ProductConfig;

            IResourceHandler resourceHandler = FlowTools.ResourceHandler;

            // For Install, patch is checked before upgrade, so a patch on an installed product
            // gets the patch title. For example, Install with IsPatch false and InstalledVersion
            // set yields PROGRESS_VIEW_UPGRADE_TITLE_TEXT.
            switch (productConfig.PendingLaunchAction)
            {
                case LaunchAction.Install:
                    if (productConfig.IsPatch)
                    {
                        return resourceHandler.GetStringResource("PROGRESS_VIEW_PATCH_TITLE_TEXT");
                    }

                    if (!string.IsNullOrEmpty(productConfig.InstalledVersion))
                    {
                        return resourceHandler.GetStringResource("PROGRESS_VIEW_UPGRADE_TITLE_TEXT");
                    }

                    return resourceHandler.GetStringResource("PROGRESS_VIEW_TITLE_TEXT");
                case LaunchAction.Uninstall:
                    return
                        resourceHandler.GetStringResource(productConfig.IsPatch
                            ? "PROGRESS_VIEW_REMOVE_PATCH_TITLE_TEXT"
                            : "PROGRESS_VIEW_UNINSTALL_TITLE_TEXT");
                case LaunchAction.Repair:
                    return resourceHandler.GetStringResource("PROGRESS_VIEW_REPAIR_TITLE_TEXT");
                // Any other launch action gives an empty title.
                default:
                    return string.Empty;
            }
        }

        public override void NavigateComplete()
        {
            // Re-enables what NavigateBegin disabled, once the progress view is done.
            FlowTools.BootstrapperApp.ToggleExitButton(true);
        }
    }
}
