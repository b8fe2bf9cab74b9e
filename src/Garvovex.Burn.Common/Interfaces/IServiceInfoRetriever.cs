/*
 * Fills a passed-in ServiceInformation object instead of returning a new one.
 */
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IServiceInfoRetriever
    {
        void GetServiceInfo(ServiceInformation serviceInformation);
    }
}
