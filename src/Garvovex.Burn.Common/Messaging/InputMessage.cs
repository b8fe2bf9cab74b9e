using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Messaging
{
    /// <summary>
    /// What the user did in a view: the button pressed and the view's UI configuration.
    /// </summary>
    public class InputMessage
    {
        /// <summary>
        /// Setting the whole message on a ViewDisplayer wakes its waiting Navigate call.
        /// </summary>
        public ButtonEnum Action { get; set; }
        public IUiConfig Config { get; set; }
    }
}
