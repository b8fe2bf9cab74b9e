/*
 * Read-only side of a view config: its displayer arguments and init config.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Common.Interfaces.Configs
{
    public interface IViewConfig
    {
        ViewDisplayerArgs<IUiConfig> ViewDisplayerArgs { get; }
        InitFlowConfig InitFlowConfig { get; }
    }
}
