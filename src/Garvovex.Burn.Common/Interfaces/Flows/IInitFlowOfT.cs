/*
 * Initialization flow exposing its typed configuration, with a type parameter for its prerequisite
 * helper.
 */
namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IInitFlow<TFlowConfig, TPrerequisiteFlowHelper>
    {
        TFlowConfig FlowConfig { get; }
        void Execute();
    }
}
