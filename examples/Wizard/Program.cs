/*
 * Runs a bootstrapper setup on a console host. Main builds a BurnHost over standard input and
 * output, then constructs and runs a Wizard. Afterwards it prints the applied action, exit value
 * and engine variables, and returns the exit value. The constructor fills one InitFlowConfig from
 * the arguments and hands it to the init, apply and apply-complete flows. Run then executes a
 * silent flow over those three when the display is Display.None; otherwise it registers seven
 * views and executes WizardNavigationFlow.
 */
using System;
using System.Linq;
using Garvovex.Burn.Common.Args;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Config.Dialogs;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.Flow.Common;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Flow.Common.Managers;
using Garvovex.Burn.Flow.Common.Navigation;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Host;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Wizard
{
    using WizardInitFlow = InitFlow<InitFlowConfig, PrerequisiteFlowHelper>;
    using WizardApplyCompleteFlow = ApplyCompleteFlow<ApplyCompleteFlowConfig, CommonMsiProperties, InitFlowConfig>;

    /// <summary>
    /// Plays a product's bootstrapper application: reads Burn's command line (/quiet, /uninstall, /repair),
    /// builds the configs and flows, and runs the wizard on the host, or the silent setup with /quiet.
    /// </summary>
    public class Wizard
    {
        public BurnHost Host { get; }
        /// <summary>
        /// 50L &lt;&lt; 20 is 50 × 1,048,576 = 52,428,800 bytes (50 MiB), and 200L &lt;&lt; 20 is
        /// 209,715,200 bytes (200 MiB).
        /// </summary>
        public InitFlowConfig InitConfig { get; } = new InitFlowConfig { RequiredDiskspace = 50L << 20, RecommendedDiskspace = 200L << 20 };
        /// <summary>
        /// One object is given both to ApplyCompleteFlowConfig in the constructor and to the
        /// progress view's UI config in Run, so both hold the same ProgressResults.
        /// </summary>
        public ProgressResults ProgressResults { get; } = new ProgressResults();
        public WizardInitFlow InitFlow { get; }
        public ApplyFlow ApplyFlow { get; }
        public WizardApplyCompleteFlow ApplyCompleteFlow { get; }

        public Wizard(BurnHost host, params string[] args)
        {
            Host = host;
            var product = InitConfig.ProductConfig;
            product.ProductName = "Garvovex Wizard";
            product.Version = "1.2.0";
            product.ProductNameWithPublicVersion = "Garvovex Wizard 1.2";
            // Contains compares whole arguments exactly and case-sensitively: /quiet gives
            // Display.None, while /Quiet or -quiet gives Display.Full.
            product.Display = args.Contains("/quiet") ? Display.None : Display.Full;
            // /uninstall is tested first, so arguments holding both /uninstall and /repair give
            // Uninstall; with neither, the action is Install.
            product.PendingLaunchAction = args.Contains("/uninstall") ? LaunchAction.Uninstall : args.Contains("/repair") ? LaunchAction.Repair : LaunchAction.Install;
            InitConfig.CommonProperties.Installdir = @"[ProgramFiles64Folder]Garvovex\Wizard";

            // The product fields above must be set before this point, because InitConfig reaches
            // every flow built here, directly or through ApplyFlowConfig.
            InitFlow = new WizardInitFlow(host, InitConfig, new PrerequisiteFlowHelper(host, product, host.ResourceHandler, host));
            ApplyFlow = new ApplyFlow(host, new ApplyFlowConfig { InitFlowConfig = InitConfig });
            ApplyCompleteFlow = new WizardApplyCompleteFlow(host, new ApplyCompleteFlowConfig { ProgressResults = ProgressResults }, InitConfig.CommonProperties, InitConfig);
        }

        public void Run()
        {
            if (InitConfig.ProductConfig.Display == Display.None)
            {
                // The return keeps the navigation below from running after the silent flow.
                new SilentFlow<ApplyFlow, WizardInitFlow, WizardApplyCompleteFlow, InitFlowConfig, CommonMsiProperties, ApplyCompleteFlowConfig, PrerequisiteFlowHelper>(Host, ApplyFlow, InitFlow, ApplyCompleteFlow).Execute();
                return;
            }

            // Each AddView call creates a new view flow and adds it with a null evaluation
            // function; WizardNavigationFlow.Setup fills those in.
            var navigationConfig = new NavigationConfig();
            AddView<WelcomeFlowConfig>(navigationConfig, NavigationEnum.Welcome, new GeneralInfoUiConfig(), (config, displayer) => new WelcomeFlow(Host, config, displayer));
            AddView<ReadyToInstallFlowConfig>(navigationConfig, NavigationEnum.ReadyToInstall, new ReadyToInstallUiConfig(), (config, displayer) => new ReadyToInstallFlow(Host, config, displayer));
            // The repair and uninstall views both use the GeneralInfo screen and differ only in
            // flow and UI config; the start function picks between them.
            AddView<ReadyToRepairFlowConfig>(navigationConfig, NavigationEnum.GeneralInfo, new GeneralInfoUiConfig(), (config, displayer) => new ReadyToRepairFlow(Host, config, displayer));
            AddView<ReadyToUninstallFlowConfig>(navigationConfig, NavigationEnum.GeneralInfo, new ReadyToUninstallUiConfig(), (config, displayer) => new ReadyToUninstallFlow(Host, config, displayer));
            // The progress view gets the shared ProgressResults in place of its UI config's own
            // default instance.
            AddView<ProgressFlowConfig>(navigationConfig, NavigationEnum.Progress, new ProgressUiConfig { ProgressResults = ProgressResults }, (config, displayer) => new ProgressFlow(Host, config, displayer));
            AddView<SuccessDialogConfig>(navigationConfig, NavigationEnum.Success, new GenericInstallSummaryUIConfiguration(), (config, displayer) => new SuccessFlow(Host, config, displayer));
            AddView<FailureFlowConfig>(navigationConfig, NavigationEnum.Failure, new FailureUiConfig(), (config, displayer) => new FailureFlow(Host, config, displayer));
            new WizardNavigationFlow(Host, navigationConfig, InitFlow, ApplyFlow, ApplyCompleteFlow).Execute();
        }

        /// <summary>
        /// Adds a view to the navigation: its UI config on the shared product, its view config and its view displayer.
        /// </summary>
        public ViewFlow AddView<TConfig>(NavigationConfig navigationConfig, NavigationEnum navigationEnum, UiConfig uiConfig, Func<TConfig, IViewDisplayer, ViewFlow> createViewFlow)
            where TConfig : ViewConfig, new()
        {
            // Every view's UI config points to the one ProductConfig filled in the constructor.
            uiConfig.ProductConfig = InitConfig.ProductConfig;
            // One args object goes to both the view config and the displayer, so both see the same
            // NavigationEnum and UI config.
            var viewDisplayerArgs = new ViewDisplayerArgs<IUiConfig> { NavigationEnum = navigationEnum, Configuration = uiConfig };
            var config = new TConfig { ViewDisplayerArgs = viewDisplayerArgs, InitFlowConfig = InitConfig };
            var viewFlow = createViewFlow(config, new ViewDisplayer<TConfig, IUiConfig>(Host, viewDisplayerArgs));
            // Dictionary.Add throws ArgumentException for a key already present; each call site in
            // Run passes a newly created flow.
            navigationConfig.ViewFlows.Add(viewFlow, null);
            return viewFlow;
        }

        public static int Main(string[] args)
        {
            var host = new BurnHost(Console.In, Console.Out);
            new Wizard(host, args).Run();

            // AppliedAction stays null when no apply ran, and the format then prints nothing after
            // the colon.
            Console.WriteLine("Applied action: {0}", host.AppliedAction);
            Console.WriteLine("Exit value: {0}", host.ExitValue);
            Console.WriteLine("Engine variables:");
            foreach (var variable in host.Variables.OrderBy(x => x.Key))
            {
                Console.WriteLine("  {0} = {1}", variable.Key, variable.Value);
            }

            // The host's exit value becomes the process exit code.
            return host.ExitValue;
        }
    }
}
