using System.Activities;
using System.Threading;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class SilentFlow<T1, T2, T3, T4, T5, T7, T8> : Activity, ISilentFlow
        where T1 : IApplyFlow
        where T2 : IInitFlow<T4, T8>
        where T3 : IApplyCompleteFlow<T7, T5, T4>
        where T4 : InitFlowConfig
        where T5 : CommonMsiProperties
        where T7 : ApplyCompleteFlowConfig
        where T8 : IPrerequisiteFlowHelper
    {
        public IFlowTools FlowTools { get; }

        protected readonly T2 InitFlow;
        protected readonly T1 ApplyFlow;
        protected readonly T3 ApplyCompleteFlow;

        protected readonly ManualResetEvent InstallCompleteMre;

        public SilentFlow(IFlowTools flowTools, T1 applyFlow, T2 initFlow, T3 applyCompleteFlow)
        {
            FlowTools = flowTools;

            InitFlow = initFlow;
            ApplyFlow = applyFlow;
            ApplyCompleteFlow = applyCompleteFlow;

            InstallCompleteMre = new ManualResetEvent(false);
            FlowTools.MessageHelper.InstallCompletedReceived += MessageHelper_InstallCompletedReceived;
        }

        public SilentFlow()
        {
        }

        public virtual void Setup()
        {
        }

        public virtual void Execute()
        {
            InitFlow.Execute();
            ApplyFlow.FlowConfig.LaunchAction = InitFlow.FlowConfig.ProductConfig.PendingLaunchAction;
            ApplyFlow.Execute();
            InstallCompleteMre.WaitOne();
            ApplyCompleteFlow.Execute();
        }

        protected virtual void MessageHelper_InstallCompletedReceived(object sender, InstallCompletedEventArgs e)
        {
            FlowTools.BurnLogger.AppendToLog("Install complete");
            InstallCompleteMre.Set();
        }

        public void Dispose()
        {
            FlowTools.MessageHelper.InstallCompletedReceived -= MessageHelper_InstallCompletedReceived;
        }
    }
}
