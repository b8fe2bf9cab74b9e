using Garvovex.Burn.Common.Interfaces.FlowHelpers;

namespace Garvovex.Burn.Common.Interfaces
{
    /// <summary>
    /// Receives the view displayer that is currently active; the property is write-only.
    /// </summary>
    public interface IFlowManager
    {
        IViewDisplayer CurrentViewDisplayer { set; }
    }
}
