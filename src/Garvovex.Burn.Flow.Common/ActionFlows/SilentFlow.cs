/*
 * Runs the init, apply and apply-complete phases in that order on the calling thread. Execute
 * waits on a manual-reset event between the apply and apply-complete phases. The handler for the
 * InstallCompletedReceived event, subscribed in the constructor and removed in Dispose, signals
 * that event.
 */
using System.Activities;
using System.Threading;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class SilentFlow<TApplyFlow, TInitFlow, TApplyCompleteFlow, TInitFlowConfig, TMsiProperties, TApplyCompleteFlowConfig, TPrerequisiteFlowHelper> : Activity, ISilentFlow
        where TApplyFlow : IApplyFlow
        where TInitFlow : IInitFlow<TInitFlowConfig, TPrerequisiteFlowHelper>
        where TApplyCompleteFlow : IApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig>
        where TInitFlowConfig : InitFlowConfig
        where TMsiProperties : CommonMsiProperties
        where TApplyCompleteFlowConfig : ApplyCompleteFlowConfig
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        public IFlowTools FlowTools { get; }

        protected readonly TInitFlow InitFlow;
        protected readonly TApplyFlow ApplyFlow;
        protected readonly TApplyCompleteFlow ApplyCompleteFlow;

        /// <summary>
        /// Starts unsignaled and is never reset, so once it is set, any later wait returns at once.
        /// </summary>
        protected readonly ManualResetEvent InstallCompleteMre;

        public SilentFlow(IFlowTools flowTools, TApplyFlow applyFlow, TInitFlow initFlow, TApplyCompleteFlow applyCompleteFlow)
        {
            FlowTools = flowTools;

            InitFlow = initFlow;
            ApplyFlow = applyFlow;
            ApplyCompleteFlow = applyCompleteFlow;

            InstallCompleteMre = new ManualResetEvent(false);
            FlowTools.MessageHelper.InstallCompletedReceived += MessageHelper_InstallCompletedReceived;
        }

        /// <summary>
        /// This constructor sets no flows or tools and subscribes to nothing, so Execute and
        /// Dispose need the other constructor.
        /// </summary>
        public SilentFlow()
        {
        }

        public virtual void Setup()
        {
        }

        public virtual void Execute()
        {
            InitFlow.Execute();
            // The launch action is copied after InitFlow.Execute, so the apply phase gets the
            // pending launch action as it stands once init has run.
            ApplyFlow.FlowConfig.LaunchAction = InitFlow.FlowConfig.ProductConfig.PendingLaunchAction;
            ApplyFlow.Execute();
            // Waits with no timeout. A ValidationException thrown by InitFlow ends Execute before
            // ApplyFlow starts.
            InstallCompleteMre.WaitOne();
            ApplyCompleteFlow.Execute();
        }

        protected virtual void MessageHelper_InstallCompletedReceived(object sender, InstallCompletedEventArgs e)
        {
            FlowTools.BurnLogger.AppendToLog("Install complete");
            // Releases Execute. A completion that arrives before the wait still lets Execute pass,
            // because the event stays set.
            InstallCompleteMre.Set();
        }

        public void Dispose()
        {
            FlowTools.MessageHelper.InstallCompletedReceived -= MessageHelper_InstallCompletedReceived;
        }
    }
}
