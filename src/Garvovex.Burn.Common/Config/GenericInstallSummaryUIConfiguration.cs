/*
 * Title and two information lines of the older success summary view; SuccessFlow fills all three.
 */
namespace Garvovex.Burn.Common.Config
{
    public class GenericInstallSummaryUIConfiguration : UiConfig
    {
        public string Title { get; set; }
        public string Information { get; set; }
        public string Information2 { get; set; }
    }
}
