/*
 * Shows a view and carries the user's input message back from it.
 */
using Garvovex.Burn.Common.Messaging;

namespace Garvovex.Burn.Common.Interfaces.FlowHelpers
{
    public interface IViewDisplayer
    {
        InputMessage InputMessage { get; set; }
        void Navigate();
    }
}
