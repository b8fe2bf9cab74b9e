/*
 * Returns the string resource with the given name.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IResourceHandler
    {
        string GetStringResource(string resourceName);
    }
}
