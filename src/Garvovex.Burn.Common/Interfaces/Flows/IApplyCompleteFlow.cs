namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IApplyCompleteFlow<T1, T2, T3>
    {
        void Execute();
    }
}
