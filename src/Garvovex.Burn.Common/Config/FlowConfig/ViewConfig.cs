/*
 * Base of the view configs: the view's displayer arguments and the init config. Both stay null
 * until set, as AddView sets them.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Common.Config.FlowConfig
{
    public abstract class ViewConfig : IViewConfig
    {
        public ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; set; }
        public InitFlowConfig InitFlowConfig { get; set; }
    }
}
