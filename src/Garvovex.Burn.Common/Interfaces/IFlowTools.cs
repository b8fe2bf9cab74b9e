/*
 * Bundles the services a flow uses, such as resources, file system, logging, navigation,
 * properties, MSI access, messages, flow management, the bootstrapper app, features and service
 * information. BurnHost returns itself for ten of these twelve properties.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFlowTools
    {
        IResourceHandler ResourceHandler { get; }
        IFileSystemManager FileSystemManager { get; }
        IBurnLogger BurnLogger { get; }
        INavigationManager NavigationManager { get; }
        IPropertyHandler PropertyHandler { get; }
        IMsiPropertyRetriever MsiPropertyRetriever { get; }
        IMsiManager MsiManager { get; }
        IMessageHelper MessageHelper { get; }
        IFlowManager FlowManager { get; }
        IBootstrapperApp BootstrapperApp { get; }
        IFeatureHandler FeatureHandler { get; }
        IServiceInfoRetriever ServiceInfoRetriever { get; }
    }
}
