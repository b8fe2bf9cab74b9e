/*
 * Generic navigation flow in which the init flow and an apply-complete flow are typed by their
 * configs, MSI properties and prerequisite helper. Execute runs Setup only if it has not run yet,
 * then the init flow, then the InitComplete hook, and then starts the flow machine with this
 * instance. On the progress view, the Next button runs the apply-complete flow, then picks
 * Success, Failure or an immediate close from the progress results. The success view can close or
 * move to the prerequisite summary view, and the failure view can only close. View lookups and
 * installs go through NavigationConfig.ViewFlows and the shared ApplyFlow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Activities;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// The constraints tie the init flow to TInitFlowConfig and TPrerequisiteFlowHelper. They tie
    /// the apply-complete flow to its own config, to TMsiProperties and to the same
    /// TInitFlowConfig, so both flows are typed against one init config type.
    /// </summary>
    public abstract class NavigationFlow<TInitFlow, TInitFlowConfig, TApplyCompleteFlow, TApplyCompleteFlowConfig, TMsiProperties, TPrerequisiteFlowHelper> : Activity, INavigationFlow
        where TInitFlow : IInitFlow<TInitFlowConfig, TPrerequisiteFlowHelper>
        where TInitFlowConfig : InitFlowConfig
        where TApplyCompleteFlow : IApplyCompleteFlow<TApplyCompleteFlowConfig, TMsiProperties, TInitFlowConfig>
        where TApplyCompleteFlowConfig : ApplyCompleteFlowConfig
        where TMsiProperties : CommonMsiProperties
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        public abstract string FlowName { get; }
        protected readonly IApplyFlow ApplyFlow;
        public IFlowTools FlowTools { get; private set; }
        public NavigationConfig NavigationConfig { get; protected set; }
        public IFlowMachine FlowMachine { get; private set; }
        public Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc { get; protected set; }
        public NavigationEnum StartNavigationEnum { get; protected set; }
        public Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>> FlowEvaluationFuncs { get; private set; }
        public Func<IFlowMachine> FlowMachineGenerationFunc { get; private set; }
        public TInitFlow InitFlow { get; set; }

        public TApplyCompleteFlow ApplyCompleteFlow { get; set; }
        protected readonly IProgressResultEvaluator ProgressResultEvaluator;
        /// <summary>
        /// Setup sets this and Execute checks it, so a caller or subclass can run Setup early
        /// without Execute adding the same dictionary keys a second time.
        /// </summary>
        public bool SetupHasRun { get; set; }

        protected NavigationFlow(
            IFlowTools flowTools, 
            IProgressResultEvaluator progressResultEvaluator,
            Func<IFlowMachine> flowMachineGenerationFunc,
            IRootConfig navigationConfig,
            TInitFlow initFlow, 
            IApplyFlow applyFlow,
            TApplyCompleteFlow applyCompleteFlow
            )
        {
            FlowTools = flowTools;
            InitFlow = initFlow;
            ApplyCompleteFlow = applyCompleteFlow;
            ApplyFlow = applyFlow;
            // The as-cast leaves NavigationConfig null when the passed config is not a
            // NavigationConfig, and view lookups then throw a NullReferenceException.
            NavigationConfig = navigationConfig as NavigationConfig;
            FlowEvaluationFuncs = new Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>>();
            FlowMachineGenerationFunc = flowMachineGenerationFunc;
            ProgressResultEvaluator = progressResultEvaluator;
        }

        /// <summary>
        /// An override must call base.Setup for SetupHasRun to be set. Calling base.Setup twice
        /// throws, because Add rejects keys that are already present.
        /// </summary>
        public virtual void Setup()
        {
            FlowMachine = FlowMachineGenerationFunc();
            FlowEvaluationFuncs.Add(ViewFlowEnum.Progress, EvaluateProgress);
            FlowEvaluationFuncs.Add(ViewFlowEnum.Success, EvaluateSuccess);
            FlowEvaluationFuncs.Add(ViewFlowEnum.Failure, EvaluateFailure);
            SetupHasRun = true;
        }

        public virtual void Execute()
        {
            FlowTools.BurnLogger.AppendToLog("{0} started.", FlowName);

            if (!SetupHasRun) { Setup(); }
            InitFlow.Execute();
            // InitComplete runs after the init flow and before the machine starts, which gives
            // subclasses a step between the two.
            InitComplete();
            FlowMachine.Start(this);
            FlowTools.BurnLogger.AppendToLog("{0} finished.", FlowName);
        }

        /// <summary>
        /// Empty by default; subclasses override it.
        /// </summary>
        protected virtual void InitComplete() {}

        public Func<ButtonEnum, FlowEvaluationResult> GetEvaluationFunc(ViewFlowEnum viewFlowEnum)
        {
            try
            {
               // For a missing key, FirstOrDefault yields the default pair, whose Value is null,
               // so an unmapped view returns null instead of throwing.
               var result = FlowEvaluationFuncs.FirstOrDefault(x => x.Key.Equals(viewFlowEnum));
               return result.Value;
            }
            catch (ArgumentNullException ex)
            {
                FlowTools.BurnLogger.AppendToLog("There is no function mapped to {0} in {1}. Generic message {2}", viewFlowEnum, FlowName, ex.Message);
                throw;
            }
        } 

        public FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc)
        {
            var buttonEnum = viewFlow.Execute();
            return evaluationFunc(buttonEnum);
        }

        protected Tuple<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>> GetFlowKvp(ViewFlowEnum viewFlowEnum)
        {
            // A default pair has a null Key, and the check below uses that to detect a view that
            // is not configured.
            var result = NavigationConfig.ViewFlows.FirstOrDefault(x => x.Key.FlowId.Equals(viewFlowEnum));
            if (result.Key != null)
                return new Tuple<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>(result.Key, result.Value);
            throw new ArgumentOutOfRangeException($"Could not retrieve the flow {viewFlowEnum}");
        }

        protected void RunApplyFlow(LaunchAction launchAction)
        {
            // Writes the launch action into the shared apply config right before Execute, so that
            // run uses the action passed in.
            ApplyFlow.FlowConfig.LaunchAction = launchAction;
            ApplyFlow.Execute();
        }

        public FlowEvaluationResult EvaluateProgress(ButtonEnum buttonEnum)
        {
            // Only Next is accepted, and any other button throws. The apply-complete flow runs
            // before the progress results are read.
            if (buttonEnum.Equals(ButtonEnum.Next))
            {
                ApplyCompleteFlow.Execute();
                // The progress view's config must be a ProgressUiConfig; otherwise the as-cast
                // gives null and the next condition throws.
                var progressUiConfig = GetFlowKvp(ViewFlowEnum.Progress).Item1.Config.ViewDisplayerArgs
                    .Configuration as ProgressUiConfig;

                // Example: CloseSetupOnSuccess true with Result 0 closes at once. Result 0 with
                // CloseSetupOnSuccess false, or any nonzero Result, falls through to the
                // evaluator.
                if (progressUiConfig.ProgressResults.CloseSetupOnSuccess && progressUiConfig.ProgressResults.Result == 0)
                {
                    return HandleNavigationClose();
                }

                // A result of 0 from the evaluator selects the Success view, and anything else
                // selects the Failure view; the chosen view must be present in ViewFlows.
                var result = ProgressResultEvaluator.GetProgressResult(FlowTools.BurnLogger, NavigationConfig.ViewFlows.Select(x => x.Key).ToList());
                var viewFlowEnum = result == 0 ? ViewFlowEnum.Success : ViewFlowEnum.Failure;
                var navigationEnum = result == 0 ? NavigationEnum.Success : NavigationEnum.Failure;
                return CreateFlowEvaluationResultFromTuple(viewFlowEnum, navigationEnum);
            }

            throw new ArgumentOutOfRangeException(nameof(buttonEnum), buttonEnum, MethodBase.GetCurrentMethod().Name);
        }

        protected FlowEvaluationResult CreateFlowEvaluationResultFromTuple (ViewFlowEnum viewFlowEnum, NavigationEnum nextNavigationEnum)
        {
            // Pairs the looked-up view and its configured function with the next navigation value.
            var result = GetFlowKvp(viewFlowEnum);
            return new FlowEvaluationResult(result.Item1, nextNavigationEnum, result.Item2);
        }

        protected FlowEvaluationResult HandleNavigationClose()
        {
            FlowTools.NavigationManager.Close();
            return new FlowEvaluationResult { HasFinished = true };
        }
        public FlowEvaluationResult EvaluateSuccess(ButtonEnum buttonEnum)
        {
            // Close ends navigation, and Prerequisite moves to the prerequisite summary view,
            // which must be configured in ViewFlows. Any other button throws.
            switch (buttonEnum)
            {
                case ButtonEnum.Close:
                    return HandleNavigationClose();
                case ButtonEnum.Prerequisite:
                    return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.PrerequisiteSummary,
                        NavigationEnum.Prerequisite);

                default:
                    throw new ArgumentOutOfRangeException(nameof(buttonEnum), buttonEnum, MethodBase.GetCurrentMethod().Name);
            }
        }

        public FlowEvaluationResult EvaluateFailure(ButtonEnum buttonEnum)
        {
            // Close is the only accepted button and has the same effect as HandleNavigationClose.
            switch (buttonEnum)
            {
                case ButtonEnum.Close:
                    FlowTools.NavigationManager.Close();
                    return new FlowEvaluationResult { HasFinished = true };
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttonEnum), buttonEnum, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Stores the value on the apply flow's config, the object RunApplyFlow also edits, so it
        /// is already there when ApplyFlow.Execute runs.
        /// </summary>
        public void SetStringProperty(string key, string value)
        {
            ApplyFlow.FlowConfig.StringProperties[key] = value;
        }
   }
}
