namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// The services of the installed product, as the service info retriever finds them after the apply.
    /// </summary>
    public class ServiceInformation
    {
    }
}
