/*
 * Product and run settings: display level, pending action, resume type, names, versions and a
 * patch flag. Wizard fills one from the command line and shares it with every view.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Entities
{
    public class ProductConfig
    {
        public Display Display { get; set; }
        public LaunchAction PendingLaunchAction { get; set; }
        public ResumeType ResumeType { get; set; }
        public string ProductName { get; set; }
        public string ProductNameWithPublicVersion { get; set; }
        public string Version { get; set; }
        public string InstalledVersion { get; set; }
        public bool IsPatch { get; set; }
    }
}
