/*
 * Flow run after an apply completes, typed by its configuration types.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IApplyCompleteFlow<TFlowConfig, TMsiProperties, TInitFlowConfig>
    {
        void Execute();
    }
}
