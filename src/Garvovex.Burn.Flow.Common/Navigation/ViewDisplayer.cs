/*
 * Shows one view and blocks the calling thread until the user acts on it. Navigate asks the
 * navigation manager to display the view described by the constructor's args. It then waits on a
 * manual-reset event that the InputMessage setter signals, and resets it after waking. Because the
 * event is manual-reset, an InputMessage set even before WaitOne is reached still releases the
 * wait.
 */
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Messaging;
using System.Threading;

namespace Garvovex.Burn.Flow.Common.Navigation
{
    public class ViewDisplayer<TViewConfig, TUiConfig> : LongRunning<TViewConfig>, IViewDisplayer
        where TViewConfig : IViewConfig
        where TUiConfig : IUiConfig
    {
        private readonly ManualResetEvent _hasRetrievedUserActionMre;
        private readonly ViewDisplayerArgs<TUiConfig> _viewDisplayerArgs;

        private InputMessage _inputMessage;
        public InputMessage InputMessage
        {
            get
            {
                return _inputMessage;
            }

            set
            {
                _inputMessage = value;

                // The input message is set when the user has performed an
                // action with the view (It being navigation or pressing a button)
                _hasRetrievedUserActionMre.Set();
            }
        }

        public ViewDisplayer(INavigationManager navigationManager, ViewDisplayerArgs<TUiConfig> viewDisplayerArgs) : base(navigationManager)
        {
            _viewDisplayerArgs = viewDisplayerArgs;
            // Created unsignaled, so the first Navigate waits for input.
            _hasRetrievedUserActionMre = new ManualResetEvent(false);
        }

        public void Navigate()
        {
            NavigateTo(_viewDisplayerArgs.NavigationEnum, _viewDisplayerArgs.WindowAnimationTypeEnum, _viewDisplayerArgs.Configuration);

            // Wait until we have received an input message
            _hasRetrievedUserActionMre.WaitOne();

            // Resetting re-arms the event; without it every later Navigate would return at once.
            _hasRetrievedUserActionMre.Reset();
        }

        protected override void OnBookmarkCallback()
        {
        }
    }
}
