/*
 * UI config for a success view, holding a SummaryTexts created with it.
 */
namespace Garvovex.Burn.Common.Config
{
    public class SuccessUiConfig<TProgressResults> : UiConfig where TProgressResults : ProgressResults
    {
        public SummaryTexts SummaryTexts { get; } = new SummaryTexts();
    }
}
