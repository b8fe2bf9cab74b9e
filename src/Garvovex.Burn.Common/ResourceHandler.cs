/*
 * Looks up setup texts by name in this assembly's Garvovex.Burn.Common.Strings resources, through
 * one ResourceManager that all instances share.
 */
using System.Resources;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common
{
    /// <summary>
    /// Reads the setup's texts from Strings.resx.
    /// </summary>
    public class ResourceHandler : IResourceHandler
    {
        private static readonly ResourceManager Strings = new ResourceManager("Garvovex.Burn.Common.Strings", typeof(ResourceHandler).Assembly);

        public string GetStringResource(string resourceName)
        {
            // ResourceManager.GetString uses the current UI culture and gives null for an unknown
            // name.
            return Strings.GetString(resourceName);
        }
    }
}
