/*
 * Texts of the failure view; SetupLogFile receives the bundle log path from WixBundleLog.
 */
namespace Garvovex.Burn.Common.Config
{
    public class FailureUiConfig : UiConfig
    {
        public string Title { get; set; }
        public string Information { get; set; }
        public string SetupLogFile { get; set; }
    }
}
