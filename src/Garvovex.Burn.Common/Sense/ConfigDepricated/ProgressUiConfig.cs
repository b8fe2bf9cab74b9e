/*
 * UI config for the progress view: a title and progress results, fresh unless replaced, as Wizard
 * replaces them.
 */
using Garvovex.Burn.Common.Config;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class ProgressUiConfig : UiConfig
    {
        public ProgressResults ProgressResults { get; set; } = new ProgressResults();
        public string Title { get; set; }
    }
}
