/*
 * Title and information text the newer success flow writes into its summary view.
 */
namespace Garvovex.Burn.Common.Config
{
    public class SummaryTexts
    {
        public string Title { get; set; }
        public string Information { get; set; }
    }
}
