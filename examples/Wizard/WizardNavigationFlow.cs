/*
 * Decides which view follows which button in the wizard. Setup adds evaluation functions for
 * Welcome and the three ready views. It then gives each registered view flow the function found
 * for its FlowId and sets the start function. The start function picks the first view from the
 * pending launch action. Welcome moves to ReadyToInstall on Next, and each ready view runs the
 * apply on Apply and moves to Progress; any other button throws.
 */
using System;
using System.Linq;
using System.Reflection;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Common.Managers;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Wizard
{
    using WizardInitFlow = InitFlow<InitFlowConfig, PrerequisiteFlowHelper>;
    using WizardApplyCompleteFlow = ApplyCompleteFlow<ApplyCompleteFlowConfig, CommonMsiProperties, InitFlowConfig>;

    /// <summary>
    /// The product's navigation: Welcome (Next) leads to ReadyToInstall; a ready view (Apply) starts the apply and
    /// leads to Progress. An install starts at Welcome, a repair or an uninstall at its ready view.
    /// </summary>
    public class WizardNavigationFlow : NavigationFlow<WizardInitFlow, InitFlowConfig, WizardApplyCompleteFlow, ApplyCompleteFlowConfig, CommonMsiProperties, PrerequisiteFlowHelper>
    {
        public override string FlowName => "Wizard";

        /// <summary>
        /// A factory is passed, not a machine: each call of the lambda creates a new FlowMachine on
        /// the same flow tools.
        /// </summary>
        public WizardNavigationFlow(IFlowTools flowTools, NavigationConfig navigationConfig, WizardInitFlow initFlow, IApplyFlow applyFlow, WizardApplyCompleteFlow applyCompleteFlow)
            : base(flowTools, new ProgressResultEvaluator(), () => new FlowMachine(flowTools), navigationConfig, initFlow, applyFlow, applyCompleteFlow)
        {
        }

        public override void Setup()
        {
            base.Setup();
            FlowEvaluationFuncs.Add(ViewFlowEnum.Welcome, EvaluateWelcome);
            // The three ready views share one function, since each applies the pending action and
            // then moves to Progress.
            FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToInstall, EvaluateReadyToApply);
            FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToRepair, EvaluateReadyToApply);
            FlowEvaluationFuncs.Add(ViewFlowEnum.ReadyToUninstall, EvaluateReadyToApply);
            // The keys are copied first so that the loop can overwrite values without changing the
            // dictionary it enumerates.
            foreach (var viewFlow in NavigationConfig.ViewFlows.Keys.ToList())
            {
                NavigationConfig.ViewFlows[viewFlow] = GetEvaluationFunc(viewFlow.FlowId);
            }

            StartEvaluationFunc = EvaluateStart;
        }

        /// <summary>
        /// The button is ignored here; only PendingLaunchAction decides the first view.
        /// </summary>
        private FlowEvaluationResult EvaluateStart(ButtonEnum buttonEnum)
        {
            switch (InitFlow.FlowConfig.ProductConfig.PendingLaunchAction)
            {
                case LaunchAction.Repair:
                    return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToRepair, NavigationEnum.GeneralInfo);
                case LaunchAction.Uninstall:
                    return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToUninstall, NavigationEnum.GeneralInfo);
                // Install, and every action other than Repair and Uninstall (such as Modify),
                // starts at Welcome.
                default:
                    return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.Welcome, NavigationEnum.Welcome);
            }
        }

        private FlowEvaluationResult EvaluateWelcome(ButtonEnum buttonEnum)
        {
            if (buttonEnum == ButtonEnum.Next)
            {
                return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.ReadyToInstall, NavigationEnum.ReadyToInstall);
            }

            // Any button other than Next, such as Close, throws with this method's name,
            // EvaluateWelcome, as the message.
            throw new ArgumentOutOfRangeException(nameof(buttonEnum), buttonEnum, MethodBase.GetCurrentMethod().Name);
        }

        private FlowEvaluationResult EvaluateReadyToApply(ButtonEnum buttonEnum)
        {
            if (buttonEnum == ButtonEnum.Apply)
            {
                // The apply starts with the action chosen at startup before Progress is returned,
                // so the repair view applies Repair.
                RunApplyFlow(InitFlow.FlowConfig.ProductConfig.PendingLaunchAction);
                return CreateFlowEvaluationResultFromTuple(ViewFlowEnum.Progress, NavigationEnum.Progress);
            }

            throw new ArgumentOutOfRangeException(nameof(buttonEnum), buttonEnum, MethodBase.GetCurrentMethod().Name);
        }
    }
}
