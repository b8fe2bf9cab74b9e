/*
 * Reads the numeric transaction result from the progress view's UI configuration, and returns -1
 * when it cannot be reached.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Burn.Flow.Common.Managers
{
    public class ProgressResultEvaluator : IProgressResultEvaluator
    {
        /// <summary>
        /// Gets the result of the progress view. Returns -1 if the result could not be retrieved.
        /// </summary>
        public int GetProgressResult(IBurnLogger burnLogger, List<IViewFlow> viewFlows)
        {
            int result = -1;
            try
            {
                // A missing Progress flow, a configuration that is not a ProgressUiConfig, or a
                // null anywhere along the chain raises NullReferenceException. The exception is
                // logged and result stays at -1.
                result = (viewFlows.FirstOrDefault(x => x.FlowId == ViewFlowEnum.Progress).Config.ViewDisplayerArgs.Configuration as ProgressUiConfig).ProgressResults.Result;
            }
            catch (System.NullReferenceException e)
            {
                burnLogger.AppendToLog("Failed to extract the result of the transaction. {0}", e);
            }

            return result;
        }
    }
}
