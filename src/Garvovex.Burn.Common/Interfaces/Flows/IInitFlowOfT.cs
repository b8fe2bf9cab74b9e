namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IInitFlow<T1, T2>
    {
        T1 FlowConfig { get; }
        void Execute();
    }
}
