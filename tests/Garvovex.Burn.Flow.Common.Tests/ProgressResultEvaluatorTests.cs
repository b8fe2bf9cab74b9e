/*
 * Checks that the progress result evaluator returns the Result stored in the progress view's UI
 * config when a ProgressFlow is in the list, and returns -1 with a logged failure when no progress
 * view is present.
 */
using System.Collections.Generic;
using System.IO;
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.Flow.Common.Managers;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Host;
using Xunit;

namespace Garvovex.Burn.Flow.Common.Tests
{
    public class ProgressResultEvaluatorTests
    {
        [Fact]
        public void ReturnsTheProgressViewsResultOrMinusOneWithoutIt()
        {
            var progressUiConfig = new ProgressUiConfig();
            progressUiConfig.ProgressResults.Result = 1603;
            var progressFlowConfig = new ProgressFlowConfig { ViewDisplayerArgs = new ViewDisplayerArgs<IUiConfig> { Configuration = progressUiConfig } };
            // Null flow tools and displayer suffice here because the evaluator only reads the
            // flow's configuration.
            var progressFlow = new ProgressFlow(null, progressFlowConfig, null);
            var welcomeFlow = new WelcomeFlow(null, new WelcomeFlowConfig(), null);
            var evaluator = new ProgressResultEvaluator();
            var host = new BurnHost(TextReader.Null, TextWriter.Null);

            // A null logger is passed for the found case, so that path is expected to finish
            // without using it.
            Assert.Equal(1603, evaluator.GetProgressResult(null, new List<IViewFlow> { welcomeFlow, progressFlow }));
            // Without a progress view the result is -1 and a line starting "Failed to extract the
            // result" is logged.
            Assert.Equal(-1, evaluator.GetProgressResult(host, new List<IViewFlow> { welcomeFlow }));
            Assert.Contains(host.Log, line => line.StartsWith("Failed to extract the result"));
        }
    }
}
