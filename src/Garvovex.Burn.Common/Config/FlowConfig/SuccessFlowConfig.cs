/*
 * View config for a success view that carries progress results; TSuccessUiConfig only constrains
 * the type arguments.
 */
namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public class SuccessFlowConfig<TSuccessUiConfig, TProgressResults> : ViewConfig
        where TSuccessUiConfig : SuccessUiConfig<TProgressResults>
        where TProgressResults : ProgressResults
    {
        public TProgressResults ProgressResults { get; set; }
    }
}
