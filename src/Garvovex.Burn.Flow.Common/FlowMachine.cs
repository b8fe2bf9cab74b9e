/*
 * Drives a navigation flow to its end. Start stores the flow and gets a first result from its
 * start evaluation function for the Next button. It then keeps passing each result's next view
 * flow and evaluation function back to that flow's ExecuteFlow until a result reports HasFinished.
 * Finish then closes the navigation manager.
 */
using System;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common
{
    public class FlowMachine : IFlowMachine
    {
        private readonly IFlowTools _flowTools;
        /// <summary>
        /// Assigned only in Start, which RunFlow relies on, so RunFlow has no flow to use before
        /// Start is called.
        /// </summary>
        private INavigationFlow _navigationFlow;

        public FlowMachine(IFlowTools flowTools)
        {
            _flowTools = flowTools;
        }

        public void Start(INavigationFlow navigationFlow)
        {
            _navigationFlow = navigationFlow;
            var result = _navigationFlow.StartEvaluationFunc(ButtonEnum.Next);
            while (result.HasFinished == false)
            {
                result = RunFlow(result.NextViewFlow, result.NextEvaluationFunc);
            }

            Finish();
        }

        private FlowEvaluationResult RunFlow(
            IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> viewFlowEvaluationFunc)
        {
           return _navigationFlow.ExecuteFlow(viewFlow, viewFlowEvaluationFunc);
        }

        public void Finish()
        {
           _flowTools.NavigationManager.Close();
        }

    }
}
