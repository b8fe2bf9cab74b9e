/*
 * Drives the summary view shown after a successful action. Setup checks the configuration type and
 * fills the title and information text from the pending launch action. NavigateBegin asks the
 * service info retriever for the progress results' service information. This happens only when
 * starting services is not skipped, the action is not Uninstall, and NavigateComplete has not yet
 * run on this instance.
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
    public class SuccessFlow<TSuccessUiConfig, TProgressResults> : ViewFlow
        where TSuccessUiConfig : SuccessUiConfig<TProgressResults>
        where TProgressResults : ProgressResults
    {
        public override ViewFlowEnum FlowId => ViewFlowEnum.Summary;
        protected TSuccessUiConfig SuccessUiConfig;
        /// <summary>
        /// Set by NavigateComplete; once true, later NavigateBegin calls skip service retrieval.
        /// </summary>
        protected bool HasNavigated;

        public SuccessFlow(IFlowTools flowTools, SuccessFlowConfig<TSuccessUiConfig, TProgressResults> successConfig, IViewDisplayer viewDisplayer)
        {
            Config = successConfig;
            FlowTools = flowTools;
            ViewDisplayer = viewDisplayer;
        }

        public override void Setup()
        {
            SuccessUiConfig = Config.ViewDisplayerArgs.Configuration as TSuccessUiConfig;

            if (SuccessUiConfig == null)
            {
                throw new NullReferenceException("Failed to retrieve SuccessUiConfig");
            }

            GetSummaryTexts(SuccessUiConfig.ProductConfig.PendingLaunchAction);
        }

        public override void NavigateBegin()
        {
            base.NavigateBegin();
            RetrieveServiceInfo();
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();
            HasNavigated = true;
        }

        /// <summary>
        /// Tries to get service information from the launched installer. Will not retrieve service information if
        /// skip start services is enabled, or if the pending launch action is Uninstall
        /// </summary>
        private void RetrieveServiceInfo()
        {
            if (HasNavigated)
            {
                return;
            }

            // The constructor stores a SuccessFlowConfig with these type arguments, which exposes
            // ProgressResults and InitFlowConfig.
            var config = Config as SuccessFlowConfig<TSuccessUiConfig, TProgressResults>;

            if (config.InitFlowConfig.CommonProperties.SkipStartServices)
            {
                return;
            }

            if (SuccessUiConfig.ProductConfig.PendingLaunchAction == LaunchAction.Uninstall)
            {
                return;
            }

            // The retriever is given the progress results' ServiceInformation object.
            FlowTools.ServiceInfoRetriever
                .GetServiceInfo(config.ProgressResults.ServiceInformation);
        }

        private void GetSummaryTexts(LaunchAction pendingLaunchAction)
        {
            // Upgrade is checked before the switch, so Install with any InstalledVersion gets
            // SUMMARY_VIEW_UPGRADE_TITLE_TEXT and the matching success text.
            if (pendingLaunchAction == LaunchAction.Install && !string.IsNullOrEmpty(SuccessUiConfig.ProductConfig.InstalledVersion))
            {
                SetTitleAndInfo("SUMMARY_VIEW_UPGRADE_TITLE_TEXT", "SUMMARY_VIEW_UPGRADE_SUCCESS_TEXT");
            }
            else
            {
                switch (pendingLaunchAction)
                {
                    case LaunchAction.Install:
                        SetTitleAndInfo("SUMMARY_VIEW_INSTALL_TITLE_TEXT", "SUMMARY_VIEW_INSTALL_SUCCESS_TEXT");
                        break;
                    case LaunchAction.Uninstall:
                        SetTitleAndInfo("SUMMARY_VIEW_UNINSTALL_TITLE_TEXT", "SUMMARY_VIEW_UNINSTALL_SUCCESS_TEXT");
                        break;
                    case LaunchAction.Repair:
                        SetTitleAndInfo("SUMMARY_VIEW_REPAIR_TITLE_TEXT", "SUMMARY_VIEW_REPAIR_SUCCESS_TEXT", true);
                        break;
                    default:
                        // Any other launch action throws from Setup, so this flow only handles
                        // Install, Uninstall and Repair.
                        throw new ArgumentOutOfRangeException(nameof(pendingLaunchAction), pendingLaunchAction, null);
                }

            }
        }

        private void SetTitleAndInfo(string titleResource, string infoResource, bool useProductName = false)
        {
            var resourceHandler = FlowTools.ResourceHandler;
            var productConfig = SuccessUiConfig.ProductConfig;

            SuccessUiConfig.SummaryTexts.Title = resourceHandler.GetStringResource(titleResource);

            // With useProductName, the resource gets ProductName as {0} and
            // ProductNameWithPublicVersion as {1}. Otherwise ProductNameWithPublicVersion is the
            // only argument, so only the repair texts may use {1}.
            SuccessUiConfig.SummaryTexts.Information = useProductName
                ? string.Format(resourceHandler.GetStringResource(infoResource), productConfig.ProductName, productConfig.ProductNameWithPublicVersion)
                : string.Format(resourceHandler.GetStringResource(infoResource), productConfig.ProductNameWithPublicVersion);
        }
    }
}
