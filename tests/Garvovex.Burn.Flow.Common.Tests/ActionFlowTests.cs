/*
 * Exercises the init and apply action flows on a BurnHost built with null readers and writers. The
 * init tests vary display mode, disk thresholds and whether another installer runs, then check the
 * last log line and whether a ValidationException stops a silent setup. The apply test checks the
 * MSI properties exported to the host and the launch action it receives, and a last test checks
 * how a running process is rated against the installed state.
 */
using System.Activities;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Host;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.Flow.Common.Tests
{
    public class ActionFlowTests
    {
        /// <summary>
        /// Last log line expected when every check passes.
        /// </summary>
        private const string NoMessages = "PREREQUISITE CHECK: No warnings or errors detected.";

        /// <summary>
        /// Rows: silent with required = long.MaxValue stops on the disk error; Full with the same
        /// shortfall logs no messages; Passive with recommended = long.MaxValue only warns; another
        /// installer running only warns even when silent; Embedded logs no messages.
        /// </summary>
        [Theory]
        [InlineData(Display.None, long.MaxValue, 0L, false, "PREREQUISITE CHECK: Error There is not enough disk space to install the product.", true)]
        [InlineData(Display.Full, long.MaxValue, 0L, false, NoMessages, false)]
        [InlineData(Display.Passive, 0L, long.MaxValue, false, "PREREQUISITE CHECK: Warning There is less disk space than recommended for the product.", false)]
        [InlineData(Display.None, 0L, 0L, true, "PREREQUISITE CHECK: Warning Another installation is in progress. Please wait until it has finished.", false)]
        [InlineData(Display.Embedded, long.MaxValue, long.MaxValue, true, NoMessages, false)]
        public void InitChecksThePrerequisitesAndStopsASilentSetupOnAnError(Display display, long required, long recommended, bool otherInstallerRunning, string logged, bool stops)
        {
            // OtherInstallerRunning makes the host report another installer to the prerequisite
            // check.
            var host = new BurnHost(TextReader.Null, TextWriter.Null) { OtherInstallerRunning = otherInstallerRunning };
            var wizard = new Wizard.Wizard(host);
            wizard.InitConfig.ProductConfig.Display = display;
            wizard.InitConfig.RequiredDiskspace = required;
            wizard.InitConfig.RecommendedDiskspace = recommended;

            // Only the silent row with a disk-space error expects Execute to throw; every other
            // row must complete.
            if (stops)
            {
                Assert.Throws<ValidationException>(() => wizard.InitFlow.Execute());
            }
            else
            {
                wizard.InitFlow.Execute();
            }

            // The last log line is compared without regard to case.
            Assert.Equal(logged, host.Log.Last(), ignoreCase: true);
        }

        [Fact]
        public void InitReportsAPrerequisiteCheckThatFails()
        {
            var host = new BurnHost(TextReader.Null, TextWriter.Null);
            var wizard = new Wizard.Wizard(host, "/quiet");
            // With Installdir null the disk-space check cannot run; the test expects a Failure
            // message naming that check, not an exception.
            wizard.InitConfig.CommonProperties.Installdir = null;

            wizard.InitFlow.Execute();

            var message = wizard.InitConfig.PrerequisiteMessages.First();
            Assert.Equal(MessageTypeEnum.Failure, message.MessageType);
            Assert.Equal("The prerequisite check 'Required disk space' could not be run.", message.Message);
        }

        /// <summary>
        /// Rows: "yes" turns shortcuts on, "0" turns them off, and an empty value leaves the
        /// earlier true in place.
        /// </summary>
        [Theory]
        [InlineData("yes", false, true)]
        [InlineData("0", true, false)]
        [InlineData("", true, true)]
        public void TheOldInitTakesDesktopShortcutsFromTheCommandLine(string commandLineValue, bool before, bool after)
        {
            var config = new InitFlowConfig();
            config.CommonProperties.DesktopShortcuts = before;
            config.CommandLineArguments.CreateDesktopShortcuts = commandLineValue;

            // Builds InitFlow directly on a bare InitFlowConfig instead of using the wizard's init
            // flow.
            new InitFlow(new BurnHost(TextReader.Null, TextWriter.Null), config).Execute();

            Assert.Equal(after, config.CommonProperties.DesktopShortcuts);
        }

        /// <summary>
        /// Rows: Full exports BURNUILEVEL 5, Passive 2, Embedded 2 plus ISEMBEDDED 1; ISEMBEDDED is
        /// null for the other modes.
        /// </summary>
        [Theory]
        [InlineData(Display.Full, "5", null)]
        [InlineData(Display.Passive, "2", null)]
        [InlineData(Display.Embedded, "2", "1")]
        public void ApplyExportsTheMsiPropertiesAndAppliesTheLaunchAction(Display display, string uiLevel, string embedded)
        {
            var host = new BurnHost(TextReader.Null, TextWriter.Null);
            var wizard = new Wizard.Wizard(host);
            wizard.InitConfig.ProductConfig.Display = display;
            wizard.InitConfig.CommonProperties.DesktopShortcuts = true;
            // The action set here must reach both the feature evaluation and the host's apply.
            wizard.ApplyFlow.FlowConfig.LaunchAction = LaunchAction.Modify;

            wizard.ApplyFlow.Execute();

            Assert.Equal(uiLevel, host.GetStringProperty("BURNUILEVEL"));
            Assert.Equal(embedded, host.GetStringProperty("ISEMBEDDED"));
            // INSTALLDIR keeps the wizard's default because the test never sets it.
            Assert.Equal(@"[ProgramFiles64Folder]Garvovex\Wizard", host.GetStringProperty("INSTALLDIR"));
            // Boolean properties arrive in host.Variables as bools, not strings.
            Assert.Equal(true, host.Variables["DESKTOPSHORTCUTS"]);
            Assert.Equal(false, host.Variables["SKIPSTARTSERVICES"]);
            Assert.Equal(LaunchAction.Modify, host.EvaluatedFeatures);
            Assert.Equal(LaunchAction.Modify, host.AppliedAction);
        }

        /// <summary>
        /// Rows: nothing installed and no resume gives no message; an installed 1.0.0 gives a
        /// Warning; resume type Arp with nothing installed gives an Error that stops the quiet
        /// setup.
        /// </summary>
        [Theory]
        [InlineData(null, ResumeType.None, null)]
        [InlineData("1.0.0", ResumeType.None, MessageTypeEnum.Warning)]
        [InlineData(null, ResumeType.Arp, MessageTypeEnum.Error)]
        public void ARunningProcessIsAnErrorThatStopsASilentSetupOnlyWhenNothingIsInstalled(string installedVersion, ResumeType resumeType, MessageTypeEnum? expected)
        {
            var wizard = new Wizard.Wizard(new BurnHost(TextReader.Null, TextWriter.Null), "/quiet");
            wizard.InitConfig.ProductConfig.InstalledVersion = installedVersion;
            wizard.InitConfig.ProductConfig.ResumeType = resumeType;

            // The current process is surely running and "no-such-process" is not, so at most one
            // message comes back; SingleOrDefault would throw on two.
            var messages = wizard.InitFlow.PrerequisiteFlowHelper.ValidateRunningProcesses(new[] { Process.GetCurrentProcess().ProcessName, "no-such-process" }).ToList();
            wizard.InitConfig.PrerequisiteMessages.AddRange(messages);
            // Record.Exception captures any throw; only a ValidationException counts as a stop.
            var stopped = Record.Exception(() => wizard.InitFlow.Execute()) is ValidationException;

            Assert.Equal(expected, messages.SingleOrDefault()?.MessageType);
            // Only the Error row should stop the quiet setup.
            Assert.Equal(expected == MessageTypeEnum.Error, stopped);
        }
    }
}
