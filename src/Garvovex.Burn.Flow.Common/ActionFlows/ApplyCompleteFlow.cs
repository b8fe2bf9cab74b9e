/*
 * Records the result of the apply step. Execute runs Setup first if it has not run yet. It then
 * copies the bootstrapper application's exit value into the flow config's progress results, where
 * later steps can read it. Setup only raises the flag, so an override must still set SetupHasRun
 * or Execute will call it again.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using System.Collections.Generic;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class ApplyCompleteFlow<TFlowConfig, TMsiProperties, TInitFlowConfig> : IApplyCompleteFlow<TFlowConfig, TMsiProperties, TInitFlowConfig> where TFlowConfig : ApplyCompleteFlowConfig
                                                                                where TMsiProperties : CommonMsiProperties
                                                                                where TInitFlowConfig : InitFlowConfig
    {
        public TFlowConfig FlowConfig { get; }
        public TMsiProperties MsiProperties { get; set; }
        public TInitFlowConfig InitFlowConfig { get; set; }
        protected bool SetupHasRun { get; set; }
        protected IFlowTools FlowTools { get; set; }

        public Dictionary<NavigationEnum, IUiConfig> UiConfigs { get; set; }

        public ApplyCompleteFlow(IFlowTools flowTools, TFlowConfig flowConfig, TMsiProperties msiProperties, TInitFlowConfig initFlowConfig)
        {
            FlowTools = flowTools;
            FlowConfig = flowConfig;
            MsiProperties = msiProperties;
            InitFlowConfig = initFlowConfig;
            // Starts empty, and nothing in this class adds entries to it.
            UiConfigs = new Dictionary<NavigationEnum, IUiConfig>();
        }

        public virtual void Setup()
        {
            SetupHasRun = true;
        }

        public virtual void Execute()
        {
            if (!SetupHasRun)
            {
                Setup();
            }

            // Overwrites any earlier Result with the exit value as it stands at this call.
            FlowConfig.ProgressResults.Result = FlowTools.BootstrapperApp.ExitValue;
        }
    }
}
