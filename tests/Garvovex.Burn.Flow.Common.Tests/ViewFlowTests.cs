/*
 * Runs single view flows built through the wizard on a BurnHost whose input script answers Next,
 * then Apply, and checks the texts each flow writes into its UI config and the state it writes
 * back. Each test sets the pending launch action, installed version and patch flag, builds a view
 * with View, and calls Execute. Titles follow the action and whether an older version or a patch
 * is involved; the ready-to views also change PendingLaunchAction and the common MSI properties.
 */
using System;
using System.IO;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.Dialogs;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Config.Navigation;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Host;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Garvovex.Burn.Flow.Common.Tests
{
    public class ViewFlowTests
    {
        private readonly BurnHost _host;
        private readonly Wizard.Wizard _wizard;

        public ViewFlowTests()
        {
            // Each Execute consumes one scripted button, so the first view executed returns Next
            // and the second Apply; tests that need Apply call Execute twice.
            _host = new BurnHost(new StringReader("Next\nApply\n"), TextWriter.Null);
            _wizard = new Wizard.Wizard(_host);
        }

        /// <summary>
        /// Registers the view under NavigationEnum.Welcome in a new NavigationConfig on every call;
        /// the factory receives the created flow config and the displayer.
        /// </summary>
        private ViewFlow View<TConfig>(UiConfig uiConfig, Func<TConfig, IViewDisplayer, ViewFlow> createViewFlow) where TConfig : ViewConfig, new()
        {
            return _wizard.AddView(new NavigationConfig(), NavigationEnum.Welcome, uiConfig, createViewFlow);
        }

        /// <summary>
        /// Sets the product state the view flows read when picking texts; isPatch defaults to
        /// false.
        /// </summary>
        private void SetProduct(LaunchAction pendingLaunchAction, string installedVersion, bool isPatch = false)
        {
            _wizard.InitConfig.ProductConfig.PendingLaunchAction = pendingLaunchAction;
            _wizard.InitConfig.ProductConfig.InstalledVersion = installedVersion;
            _wizard.InitConfig.ProductConfig.IsPatch = isPatch;
        }

        /// <summary>
        /// Rows: no installed version means install, a version means upgrade, a version plus patch
        /// means update, and the same split holds for uninstall; Layout falls back to the generic
        /// Setup texts.
        /// </summary>
        [Theory]
        [InlineData(LaunchAction.Install, null, false, "Installation failed", "No changes were made")]
        [InlineData(LaunchAction.Install, "1.0.0", false, "Upgrade failed", "The upgrade could not")]
        [InlineData(LaunchAction.Install, "1.0.0", true, "Update failed", "Update 1.2.0 could not be applied to the installed version 1.0.0.")]
        [InlineData(LaunchAction.Uninstall, "1.0.0", false, "Uninstall failed", "could not be removed")]
        [InlineData(LaunchAction.Uninstall, "1.0.0", true, "Removing the update failed", "The update could not")]
        [InlineData(LaunchAction.Modify, "1.0.0", false, "Modify failed", "could not be modified")]
        [InlineData(LaunchAction.Repair, "1.0.0", false, "Repair failed", "could not be repaired")]
        [InlineData(LaunchAction.Layout, null, false, "Setup failed", "Setup could not")]
        public void FailureShowsTheTextsOfTheFailedActionAndTheLog(LaunchAction action, string installedVersion, bool isPatch, string title, string information)
        {
            SetProduct(action, installedVersion, isPatch);
            var uiConfig = new FailureUiConfig();

            // Execute fills uiConfig in place, so the test reads it afterwards.
            View<FailureFlowConfig>(uiConfig, (config, displayer) => new FailureFlow(_host, config, displayer)).Execute();

            Assert.Equal(title, uiConfig.Title);
            Assert.Contains(information, uiConfig.Information);
            // The log path shown comes from the host's WixBundleLog value.
            Assert.Equal(_host.GetStringProperty("WixBundleLog"), uiConfig.SetupLogFile);
        }

        /// <summary>
        /// The install row has no installed version yet still expects 1.2.0, so that version comes
        /// from the wizard's product, not InstalledVersion.
        /// </summary>
        [Theory]
        [InlineData(LaunchAction.Install, null, "Installation completed", "The installation of 1.2.0 completed successfully.")]
        [InlineData(LaunchAction.Install, "1.0.0", "Upgrade completed", "Garvovex Wizard has been upgraded successfully.")]
        [InlineData(LaunchAction.Uninstall, "1.2.0", "Uninstall completed", "The removal of 1.2.0 completed successfully.")]
        [InlineData(LaunchAction.Modify, "1.2.0", "Modify completed", "Version 1.2.0 has been modified successfully.")]
        [InlineData(LaunchAction.Repair, "1.2.0", "Repair completed", "The repair of 1.2.0 completed successfully.")]
        public void SuccessShowsTheTextsOfTheAppliedAction(LaunchAction action, string installedVersion, string title, string information)
        {
            SetProduct(action, installedVersion);
            var uiConfig = new GenericInstallSummaryUIConfiguration();

            View<SuccessDialogConfig>(uiConfig, (config, displayer) => new SuccessFlow(_host, config, displayer)).Execute();

            Assert.Equal(title, uiConfig.Title);
            Assert.Equal(information, uiConfig.Information);
            // Information2 is the same for every action.
            Assert.Equal("Click Finish to close Setup.", uiConfig.Information2);
        }

        /// <summary>
        /// Rows expect one service info request unless SkipStartServices is set or the action is
        /// Uninstall; Repair texts carry no version.
        /// </summary>
        [Theory]
        [InlineData(LaunchAction.Install, null, false, "Installation completed", "The installation of Garvovex Wizard 1.2 completed successfully.", 1)]
        [InlineData(LaunchAction.Install, "1.0.0", true, "Upgrade completed", "Garvovex Wizard 1.2 has been upgraded successfully.", 0)]
        [InlineData(LaunchAction.Uninstall, "1.2.0", false, "Uninstall completed", "The removal of Garvovex Wizard 1.2 completed successfully.", 0)]
        [InlineData(LaunchAction.Repair, "1.2.0", false, "Repair completed", "The repair of Garvovex Wizard completed successfully.", 1)]
        public void TheNewSuccessShowsItsTextsAndAsksForTheServicesUnlessSkipped(LaunchAction action, string installedVersion, bool skipStartServices, string title, string information, int serviceInfoRequests)
        {
            SetProduct(action, installedVersion);
            _wizard.InitConfig.CommonProperties.SkipStartServices = skipStartServices;
            var uiConfig = new SuccessUiConfig<ProgressResults>();

            View<SuccessFlowConfig<SuccessUiConfig<ProgressResults>, ProgressResults>>(uiConfig, (config, displayer) =>
            {
                // The wizard's ProgressResults is attached inside the factory, before the flow is
                // constructed from config.
                config.ProgressResults = _wizard.ProgressResults;
                return new SuccessFlow<SuccessUiConfig<ProgressResults>, ProgressResults>(_host, config, displayer);
            }).Execute();

            Assert.Equal(title, uiConfig.SummaryTexts.Title);
            Assert.Equal(information, uiConfig.SummaryTexts.Information);
            // ServiceInfoRequests counts the calls the host received to fetch service information.
            Assert.Equal(serviceInfoRequests, _host.ServiceInfoRequests.Count);
        }

        /// <summary>
        /// Rows map action, upgrade and patch to the progress title; Modify expects no title text.
        /// </summary>
        [Theory]
        [InlineData(LaunchAction.Install, null, false, "Installing")]
        [InlineData(LaunchAction.Install, "1.0.0", false, "Upgrading")]
        [InlineData(LaunchAction.Install, "1.0.0", true, "Updating")]
        [InlineData(LaunchAction.Uninstall, "1.0.0", false, "Uninstalling")]
        [InlineData(LaunchAction.Uninstall, "1.0.0", true, "Removing the update")]
        [InlineData(LaunchAction.Repair, "1.0.0", false, "Repairing")]
        [InlineData(LaunchAction.Modify, "1.0.0", false, "")]
        public void ProgressShowsTheTitleOfTheActionAndEnablesTheExitButtonAfterwards(LaunchAction action, string installedVersion, bool isPatch, string title)
        {
            SetProduct(action, installedVersion, isPatch);
            var uiConfig = new ProgressUiConfig();
            var progressFlow = View<ProgressFlowConfig>(uiConfig, (config, displayer) => new ProgressFlow(_host, config, displayer));

            // NavigateBegin must disable the exit button before the view shows; Execute enables it
            // again.
            progressFlow.NavigateBegin();
            Assert.False(_host.ExitButtonEnabled);
            progressFlow.Execute();

            Assert.Equal(title, uiConfig.Title);
            Assert.True(_host.ExitButtonEnabled);
        }

        [Fact]
        public void ReadyToInstallShowsTheChoicesAndWritesThemBackOnApply()
        {
            // Repair is pending with nothing installed, to see what the view does with the action.
            SetProduct(LaunchAction.Repair, null);
            var properties = _wizard.InitConfig.CommonProperties;
            properties.DesktopShortcuts = true;
            var uiConfig = new ReadyToInstallUiConfig();
            var readyToInstallFlow = View<ReadyToInstallFlowConfig>(uiConfig, (config, displayer) => new ReadyToInstallFlow(_host, config, displayer));

            // With Next the view only shows the current choices: shortcuts on, services on because
            // SkipStartServices is false, and Repair left pending.
            Assert.Equal(ButtonEnum.Next, readyToInstallFlow.Execute());
            Assert.True(uiConfig.CreateDesktopShortcuts);
            Assert.True(uiConfig.StartServicesWhenInstallationHasCompleted);
            // The apply button reads Install even though the pending action is Repair.
            Assert.Equal("Install", uiConfig.ButtonConfig.ApplyText);
            Assert.Equal(LaunchAction.Repair, _wizard.InitConfig.ProductConfig.PendingLaunchAction);

            // Clearing both boxes and pressing Apply writes them back: shortcuts off,
            // SkipStartServices on as the inverse, and Install becomes pending.
            uiConfig.CreateDesktopShortcuts = false;
            uiConfig.StartServicesWhenInstallationHasCompleted = false;
            Assert.Equal(ButtonEnum.Apply, readyToInstallFlow.Execute());
            Assert.False(properties.DesktopShortcuts);
            Assert.True(properties.SkipStartServices);
            Assert.Equal(LaunchAction.Install, _wizard.InitConfig.ProductConfig.PendingLaunchAction);
        }

        [Fact]
        public void ReadyToRepairAndReadyToUninstallSetTheirActionOnApply()
        {
            var repairUiConfig = new GeneralInfoUiConfig();
            var uninstallUiConfig = new ReadyToUninstallUiConfig();
            var product = _wizard.InitConfig.ProductConfig;

            // After the repair view consumes Next, PendingLaunchAction is Install; the uninstall
            // view then gets Apply and sets Uninstall.
            View<ReadyToRepairFlowConfig>(repairUiConfig, (config, displayer) => new ReadyToRepairFlow(_host, config, displayer)).Execute();
            Assert.Equal(LaunchAction.Install, product.PendingLaunchAction);
            View<ReadyToUninstallFlowConfig>(uninstallUiConfig, (config, displayer) => new ReadyToUninstallFlow(_host, config, displayer)).Execute();

            // Repair information cites version 1.2.0 although no installed version was set here.
            Assert.Equal("Setup is ready to repair version 1.2.0.", repairUiConfig.Information);
            Assert.Equal("Repair", repairUiConfig.ButtonConfig.ApplyText);
            Assert.Equal("Setup is ready to remove Garvovex Wizard from your computer.", uninstallUiConfig.Information);
            Assert.Equal("Uninstall", uninstallUiConfig.ButtonConfig.ApplyText);
            // The uninstall view keeps its Back button visible.
            Assert.Equal(VisibilityEnum.Visible, uninstallUiConfig.ButtonConfig.Back);
            Assert.Equal(LaunchAction.Uninstall, product.PendingLaunchAction);
        }

        [Fact]
        public void InstallLocationAndMaintenanceTypeFillTheirViewsAndNeedTheirOwnUiConfig()
        {
            var browseUiConfig = new BrowseUiConfig();
            var maintenanceTypeUiConfig = new MaintenanceTypeUIConfiguration();

            // Each flow here is given the UI config type of its own view.
            View<BrowseDialogConfig>(browseUiConfig, (config, displayer) => new InstallLocationFlow(_host, config, displayer)).Execute();
            View<MaintenanceTypeFlowConfig>(maintenanceTypeUiConfig, (config, displayer) => new MaintenanceTypeFlow(_host, config, displayer)).Execute();

            Assert.Equal("Choose the folder in which to install Garvovex Wizard.", browseUiConfig.Text);
            // Under the default product state, Modify is hidden and Repair is shown among the
            // maintenance choices.
            Assert.Equal(VisibilityEnum.Hidden, maintenanceTypeUiConfig.ModifyVisibility);
            Assert.Equal(VisibilityEnum.Visible, maintenanceTypeUiConfig.RepairVisibility);
            // Expects a NullReferenceException when MaintenanceTypeFlow gets a BrowseUiConfig
            // instead of its own UI config type.
            Assert.Throws<NullReferenceException>(() => View<MaintenanceTypeFlowConfig>(browseUiConfig, (config, displayer) => new MaintenanceTypeFlow(_host, config, displayer)).Execute());
        }
    }
}
