/*
 * Expands environment variables within a path string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFileSystemManager
    {
        string ExpandEnvironmentVariables(string path);
    }
}
