/*
 * Switches the UI to a navigation target with an animation and a UI config, signals a finished
 * activity, and closes the window.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface INavigationManager
    {
        void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum, IUiConfig configuration);
        void NavigateActivityFinshed();
        void Close();
    }
}
