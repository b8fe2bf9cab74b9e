/*
 * Runs a view flow and hands the button it returns to an evaluation function that decides the next
 * step; StartEvaluationFunc decides the first.
 */
using System;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface INavigationFlow
    {
        Func<ButtonEnum, FlowEvaluationResult> StartEvaluationFunc { get; }
        FlowEvaluationResult ExecuteFlow(IViewFlow viewFlow, Func<ButtonEnum, FlowEvaluationResult> evaluationFunc);
    }
}
