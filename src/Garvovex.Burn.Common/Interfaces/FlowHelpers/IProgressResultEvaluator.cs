/*
 * Extracts the result held by the progress view among the given view flows, logging through the
 * given logger when it cannot.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Common.Interfaces.FlowHelpers
{
    public interface IProgressResultEvaluator
    {
        int GetProgressResult(IBurnLogger burnLogger, List<IViewFlow> viewFlows);
    }
}
