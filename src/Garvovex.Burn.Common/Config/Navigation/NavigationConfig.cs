/*
 * Maps each view flow to the function that picks the next view from a button. AddView stores null
 * there, and Setup fills it.
 */
using System;
using System.Collections.Generic;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Config.Navigation
{
    public class NavigationConfig : IRootConfig
    {
        public Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>> ViewFlows { get; } = new Dictionary<IViewFlow, Func<ButtonEnum, FlowEvaluationResult>>();
    }
}
