/*
 * Drives a bootstrapper's page-to-page navigation. Execute builds a flow machine, maps the
 * progress, success and failure views to evaluation functions, runs the init flow and then starts
 * the machine with this instance. Each view runs and returns the button the user pressed, and that
 * view's evaluation function turns the button into a FlowEvaluationResult. The result names the
 * next view and its function, or it is a finished result after the navigation manager closes. View
 * lookups go through NavigationConfig.ViewFlows, which pairs each view with its evaluation
 * function. Installs run through the shared ApplyFlow, whose config carries the launch action and
 * the string properties.
 */
namespace Garvovex.Burn.Flow.Common
{
    using System;
    using System.Activities;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Garvovex.Burn.Common;
    using Garvovex.Burn.Common.Config;
    using Garvovex.Burn.Common.Config.Navigation;
    using Garvovex.Burn.Common.Entities;
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces;
    using Garvovex.Burn.Common.Interfaces.Configs;
    using Garvovex.Burn.Common.Interfaces.Flows;
    using Garvovex.Burn.Common.Interfaces.FlowHelpers;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Subclasses supply FlowName and may set StartEvaluationFunc, StartNavigationEnum and
    /// StartFlow; this class declares these as protected-set but never assigns them.
    /// </summary>
    public abstract class NavigationFlow : Activity, INavigationFlow
    {
        public abstract string FlowName { get; }

        protected readonly IApplyFlow ApplyFlow;

        protected readonly IProgressResultEvaluator ProgressResultEvaluator;

        public IFlowTools FlowTools { get; private set; }

        public NavigationConfig NavigationConfig { get; protected set; }

        public IFlowMachine FlowMachine { get; private set; }

        public Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc { get; protected set; }

        public NavigationEnum StartNavigationEnum { get; protected set; }

        public IViewFlow StartFlow { get; protected set; }

        public Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>> FlowEvaluationFuncs { get; private set; }

        public Func<IFlowMachine> FlowMachineGenerationFunc { get; private set; }

        public IInitFlow InitFlow { get; set; }

        protected NavigationFlow(IFlowTools flowTools, 
                                 IProgressResultEvaluator progressResultEvaluator, 
                                 Func<IFlowMachine> flowMachineGenerationFunc, 
                                 IRootConfig navigationConfig, 
                                 IInitFlow initFlow, 
                                 IApplyFlow applyFlow)
        {
            FlowTools = flowTools;

            InitFlow = initFlow;
            ApplyFlow = applyFlow;
            // The as-cast leaves NavigationConfig null when the passed config is not a
            // NavigationConfig, and every later view lookup then throws a NullReferenceException.
            NavigationConfig = navigationConfig as NavigationConfig;
            FlowEvaluationFuncs = new Dictionary<ViewFlowEnum, Func<ButtonEnum, FlowEvaluationResult>>();
            FlowMachineGenerationFunc = flowMachineGenerationFunc;
            ProgressResultEvaluator = progressResultEvaluator;
        }

        /// <summary>
        /// Dictionary.Add throws on a key that is already present, so Setup can run only once per
        /// instance. Execute calls it unconditionally, which makes Execute single-use as well.
        /// </summary>
        public virtual void Setup()
        {
            FlowMachine = FlowMachineGenerationFunc();
            FlowEvaluationFuncs.Add(ViewFlowEnum.Progress, EvaluateProgress);
            FlowEvaluationFuncs.Add(ViewFlowEnum.Success, EvaluateSuccess);
            FlowEvaluationFuncs.Add(ViewFlowEnum.Failure, EvaluateFailure);
        }

        public virtual void Execute()
        {
            FlowTools.BurnLogger.AppendToLog("{0} started.", FlowName);

            // Setup runs first so that FlowMachine exists before Start, and the init flow
            // completes before the machine is started.
            Setup();
            InitFlow.Execute();
            FlowMachine.Start(this);

            FlowTools.BurnLogger.AppendToLog("{0} finished.", FlowName);
        }

        public Func<ButtonEnum, FlowEvaluationResult> GetEvaluationFunc(ViewFlowEnum viewFlowEnum)
        {
            try
            {
                // For a missing key, FirstOrDefault yields the default pair, whose Value is null,
                // so an unmapped view returns null to the caller instead of throwing.
                var kvp = FlowEvaluationFuncs.FirstOrDefault(x => x.Key.Equals(viewFlowEnum));
                return kvp.Value;
            }
            catch (ArgumentNullException e)
            {
                FlowTools.BurnLogger.AppendToLog("There is no function mapped to {0} in {1}. Generic message {2}", viewFlowEnum, FlowName, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Runs the view to get the pressed button and passes that button to the given function.
        /// For example, a progress view that returns Close, paired with EvaluateProgress, yields
        /// either the Success or the Failure result.
        /// </summary>
        public FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc)
        {
            var buttonEnumResult = viewFlow.Execute();
            return evaluationFunc(buttonEnumResult);
        }

        protected Tuple<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>> GetFlowKvp(ViewFlowEnum viewFlowEnum)
        {
            // A default pair has a null Key, and the check below uses that to detect a view that
            // is not configured.
            var kvp = NavigationConfig.ViewFlows.FirstOrDefault(x => x.Key.FlowId.Equals(viewFlowEnum));
            if (kvp.Key != null)
            {
                return new Tuple<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>(kvp.Key, kvp.Value);
            }

            throw new ArgumentOutOfRangeException(string.Format("Could not retrieve the flow {0}", viewFlowEnum));
        }

        protected void RunApplyFlow(LaunchAction launchAction)
        {
            // The launch action is written into the shared apply config just before Execute, so
            // the apply run uses the action passed in here.
            ApplyFlow.FlowConfig.LaunchAction = launchAction;
            ApplyFlow.Execute();
        }

        public FlowEvaluationResult EvaluateProgress(ButtonEnum buttonEnum)
        {
            // Only the Close button is accepted here; any other button throws.
            if (buttonEnum == ButtonEnum.Close)
            {
                // The progress view's config must be a GenericProgressUIConfiguration, because
                // otherwise the as-cast gives null and the next line throws. Example:
                // CloseSetupOnSuccess true with Result 0 closes at once; Result 0 with
                // CloseSetupOnSuccess false falls through to the evaluator.
                var progressUiConfig = GetFlowKvp(ViewFlowEnum.Progress).Item1.Config.ViewDisplayerArgs.Configuration as GenericProgressUIConfiguration;
                if (progressUiConfig.CloseSetupOnSuccess && progressUiConfig.Result == 0)
                {
                    return HandleNavigationClose();
                }

                // The evaluator receives every configured view. A result of 0 selects the Success
                // view and NavigationEnum.Success, and any other value selects Failure; the chosen
                // view must exist in ViewFlows, or GetFlowKvp throws.
                var result = ProgressResultEvaluator.GetProgressResult(FlowTools.BurnLogger, NavigationConfig.ViewFlows.Select(x => x.Key).ToList());
                var viewFlowEnum = result == 0 ? ViewFlowEnum.Success : ViewFlowEnum.Failure;
                var navigationEnum = result == 0 ? NavigationEnum.Success : NavigationEnum.Failure;
                return CreateFlowEvaluationResultFromTuple(viewFlowEnum, navigationEnum);
            }

            throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, MethodBase.GetCurrentMethod().Name);
        }

        protected FlowEvaluationResult CreateFlowEvaluationResultFromTuple(ViewFlowEnum viewFlowEnum, NavigationEnum nextNavigationEnum)
        {
            var tuple = GetFlowKvp(viewFlowEnum);
            return new FlowEvaluationResult(tuple.Item1, nextNavigationEnum, tuple.Item2);
        }

        /// <summary>
        /// Closes the navigation manager and returns a result with only HasFinished set.
        /// </summary>
        protected FlowEvaluationResult HandleNavigationClose()
        {
            FlowTools.NavigationManager.Close();
            return new FlowEvaluationResult { HasFinished = true };
        }

        /// <summary>
        /// Finish is the only button accepted on the success view.
        /// </summary>
        public FlowEvaluationResult EvaluateSuccess(ButtonEnum buttonEnum)
        {
            if (buttonEnum == ButtonEnum.Finish)
            {
                return HandleNavigationClose();
            }
            throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Has the same effect as HandleNavigationClose and is reached only through Finish.
        /// </summary>
        public FlowEvaluationResult EvaluateFailure(ButtonEnum buttonEnum)
        {
            if (buttonEnum == ButtonEnum.Finish)
            {
                FlowTools.NavigationManager.Close();
                return new FlowEvaluationResult { HasFinished = true };
            }
            throw new ArgumentOutOfRangeException("buttonEnum", buttonEnum, MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Stores the value on the apply flow's config, the same object RunApplyFlow sets the
        /// launch action on, so values set before RunApplyFlow are already on that config when
        /// ApplyFlow.Execute runs.
        /// </summary>
        public void SetStringProperty(string key, string value)
        {
            ApplyFlow.FlowConfig.StringProperties[key] = value;
        }
    }
}
