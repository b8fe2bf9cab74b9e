/*
 * Result of evaluating a button press: the next view flow and the function that will evaluate its
 * buttons. The parameterless constructor gives an empty result whose HasFinished can be set.
 */
using System;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common
{
    public class FlowEvaluationResult
    {
        public bool HasFinished { get; set; }
        public IViewFlow NextViewFlow { get; }
        public Func<ButtonEnum, FlowEvaluationResult> NextEvaluationFunc { get; }

        public FlowEvaluationResult()
        {
        }

        public FlowEvaluationResult(IViewFlow nextViewFlow, NavigationEnum nextNavigationEnum, Func<ButtonEnum, FlowEvaluationResult> nextEvaluationFunc)
        {
            NextViewFlow = nextViewFlow;
            NextEvaluationFunc = nextEvaluationFunc;
        }
    }
}
