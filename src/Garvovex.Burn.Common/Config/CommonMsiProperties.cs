using Garvovex.Burn.Common.Attributes;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// The MSI properties common to the products; each is exported to the MSI under its BurnProperty name.
    /// </summary>
    public class CommonMsiProperties
    {
        [BurnProperty("INSTALLDIR")]
        public string Installdir { get; set; }

        [BurnProperty("DESKTOPSHORTCUTS")]
        public bool DesktopShortcuts { get; set; }

        [BurnProperty("SKIPSTARTSERVICES")]
        public bool SkipStartServices { get; set; }

        [BurnProperty("FAIL")]
        public string Fail { get; set; }
    }
}
