/*
 * Runs the whole wizard, and an older navigation flow, on a BurnHost that reads scripted button
 * presses and writes each shown view to an output writer. Views in the output are separated by "==
 * ", which the end-to-end test splits on to find the last view before the window closes. A silent
 * repair checks the applied action, the exported UI level, the recorded exit value and the
 * completion log line.
 */
using System;
using System.IO;
using System.Linq;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Dialogs;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Common.Managers;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Host;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.Flow.Common.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Rows: exit 0 ends on Success, 1603 on Failure, and with CloseSetupOnSuccess the window
        /// closes straight from Progress, so one button fewer is scripted.
        /// </summary>
        [Theory]
        [InlineData(0, false, "Next\nApply\nNext\nClose\n", "Success\n   Title: Installation completed")]
        [InlineData(1603, false, "Next\nApply\nNext\nClose\n", "Failure\n   Title: Installation failed")]
        [InlineData(0, true, "Next\nApply\nNext\n", "Progress\n   Title: Installing")]
        public void AnInstallEndsInTheViewOfItsResultAndClosesTheWindow(int exitValue, bool closeSetupOnSuccess, string buttons, string lastViewShown)
        {
            // NewLine is fixed to \n so the expected view texts match on every platform.
            var output = new StringWriter { NewLine = "\n" };
            var host = new BurnHost(new StringReader(buttons), output) { ExitValue = exitValue };
            var wizard = new Wizard.Wizard(host);
            wizard.ProgressResults.CloseSetupOnSuccess = closeSetupOnSuccess;

            wizard.Run();

            // The last segment is the close marker and the one before it the last view shown.
            var views = output.ToString().Split(new[] { "== " }, StringSplitOptions.None);
            Assert.Equal(LaunchAction.Install, host.AppliedAction);
            // The host's ExitValue becomes the recorded progress result.
            Assert.Equal(exitValue, wizard.ProgressResults.Result);
            Assert.StartsWith(lastViewShown, views[views.Length - 2]);
            Assert.Equal("window closed\n", views[views.Length - 1]);
        }

        [Fact]
        public void TheOldNavigationFlowGoesFromProgressToSuccessAndCloses()
        {
            var host = new BurnHost(new StringReader("Close\nFinish\n"), TextWriter.Null);
            var wizard = new Wizard.Wizard(host);
            var navigationConfig = new NavigationConfig();
            var progressUiConfig = new GenericProgressUIConfiguration { ProgressResults = wizard.ProgressResults };
            var successUiConfig = new GenericInstallSummaryUIConfiguration();
            // Both views go into one NavigationConfig that the older navigation flow walks.
            wizard.AddView<ProgressFlowConfig>(navigationConfig, NavigationEnum.Progress, progressUiConfig, (config, displayer) => new ProgressFlow(host, config, displayer));
            wizard.AddView<SuccessDialogConfig>(navigationConfig, NavigationEnum.Success, successUiConfig, (config, displayer) => new SuccessFlow(host, config, displayer));

            // The progress view consumes Close and the success view Finish, after which the host
            // window is closed.
            new OldNavigationFlow(host, navigationConfig, new InitFlow(host, wizard.InitConfig), wizard.ApplyFlow).Execute();

            Assert.Equal("Installing", progressUiConfig.Title);
            Assert.Equal("Installation completed", successUiConfig.Title);
            Assert.True(host.IsClosed);
        }

        [Fact]
        public void ASilentSetupAppliesThePendingActionAndCompletesTheApply()
        {
            // The exit value 3010 should land unchanged in ProgressResults.Result.
            var host = new BurnHost(TextReader.Null, TextWriter.Null) { ExitValue = 3010 };
            // /quiet with /repair makes the run silent and the pending action Repair.
            var wizard = new Wizard.Wizard(host, "/quiet", "/repair");

            wizard.Run();

            Assert.Equal(LaunchAction.Repair, host.AppliedAction);
            Assert.Equal("2", host.GetStringProperty("BURNUILEVEL"));
            Assert.Equal(3010, wizard.ProgressResults.Result);
            // The completion message is logged in silent mode too.
            Assert.Contains("Install complete", host.Log);
        }

        /// <summary>
        /// Navigation flow that sets every view's evaluation to the base lookup by FlowId and
        /// starts directly at Progress.
        /// </summary>
        private class OldNavigationFlow : NavigationFlow
        {
            public override string FlowName => "Old wizard";

            /// <summary>
            /// The machine factory builds a new FlowMachine on the same flow tools each time it is
            /// called.
            /// </summary>
            public OldNavigationFlow(IFlowTools flowTools, NavigationConfig navigationConfig, IInitFlow initFlow, IApplyFlow applyFlow)
                : base(flowTools, new ProgressResultEvaluator(), () => new FlowMachine(flowTools), navigationConfig, initFlow, applyFlow)
            {
            }

            public override void Setup()
            {
                base.Setup();
                // ToList snapshots the keys before values are replaced, so the loop does not
                // enumerate the dictionary it modifies.
                foreach (var viewFlow in NavigationConfig.ViewFlows.Keys.ToList())
                {
                    NavigationConfig.ViewFlows[viewFlow] = GetEvaluationFunc(viewFlow.FlowId);
                }

                // Whatever button is passed, the first step goes to the Progress view.
                StartEvaluationFunc = button => CreateFlowEvaluationResultFromTuple(ViewFlowEnum.Progress, NavigationEnum.Progress);
            }
        }
    }
}
