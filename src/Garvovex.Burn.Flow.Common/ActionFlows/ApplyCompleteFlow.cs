using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using System.Collections.Generic;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class ApplyCompleteFlow<T1, T2, T3> : IApplyCompleteFlow<T1, T2, T3> where T1 : ApplyCompleteFlowConfig
                                                                                where T2 : CommonMsiProperties
                                                                                where T3 : InitFlowConfig
    {
        public T1 FlowConfig { get; }
        public T2 MsiProperties { get; set; }
        public T3 InitFlowConfig { get; set; }
        protected bool SetupHasRun { get; set; }
        protected IFlowTools FlowTools { get; set; }

        public Dictionary<NavigationEnum, IUiConfig> UiConfigs { get; set; }

        public ApplyCompleteFlow(IFlowTools flowTools, T1 flowConfig, T2 msiProperties, T3 initFlowConfig)
        {
            FlowTools = flowTools;
            FlowConfig = flowConfig;
            MsiProperties = msiProperties;
            InitFlowConfig = initFlowConfig;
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

            int exitValue = FlowTools.BootstrapperApp.ExitValue;
            FlowConfig.ProgressResults.Result = exitValue;
        }
    }
}
