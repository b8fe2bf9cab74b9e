/*
 * Carries what a displayer needs to show one view: the screen, the window animation and the UI
 * config.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Args
{
    public class ViewDisplayerArgs<T> where T : IUiConfig
    {
        public NavigationEnum NavigationEnum { get; set; }
        public WindowAnimationTypeEnum WindowAnimationTypeEnum { get; set; }
        public T Configuration { get; set; }
    }
}
