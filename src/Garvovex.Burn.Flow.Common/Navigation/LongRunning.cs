/*
 * Abstract base that gives view helpers a navigation call forwarded to a navigation manager, plus
 * a callback hook that subclasses must implement.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;

namespace Garvovex.Burn.Flow.Common.Navigation
{
    public abstract class LongRunning<T> where T : IViewConfig
    {
        protected abstract void OnBookmarkCallback();
        private readonly INavigationManager _navigationManager;

        protected LongRunning()
        {
        }

        protected LongRunning(INavigationManager navigationManager)
        {
            _navigationManager = navigationManager;
        }

        /// <summary>
        /// Relies on the manager set by the second constructor; the parameterless constructor
        /// leaves it unset.
        /// </summary>
        protected void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum, IUiConfig configuration)
        {
            _navigationManager.NavigateTo(navigationEnum, windowAnimationTypeEnum, configuration);
        }
    }
}
