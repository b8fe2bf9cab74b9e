/*
 * Gives the apply-complete flow its ProgressResults, a fresh one unless set.
 */
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Config.Action
{
    public class ApplyCompleteFlowConfig
    {
        public ProgressResults ProgressResults { get; set; } = new ProgressResults();
    }
}
