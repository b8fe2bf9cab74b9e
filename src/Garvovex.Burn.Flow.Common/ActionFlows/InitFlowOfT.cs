/*
 * Runs the first phase of an install: an optional one-time setup, a command-line hook,
 * prerequisite checks and then a report on their results. The checks cover another running
 * installer, the required disk space and, unless the required check already failed, the
 * recommended disk space. Every check adds its findings to FlowConfig.PrerequisiteMessages, and
 * HandlePrerequisiteResults then reads that list to log each finding or stop the install.
 */
using System;
using System.Linq;
using System.Activities;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class InitFlow<TFlowConfig, TPrerequisiteFlowHelper> : IInitFlow<TFlowConfig, TPrerequisiteFlowHelper>
        where TFlowConfig : InitFlowConfig, new()
        where TPrerequisiteFlowHelper : IPrerequisiteFlowHelper

    {
        public TPrerequisiteFlowHelper PrerequisiteFlowHelper { get; }

        public TFlowConfig FlowConfig { get; set; }

        public IFlowTools FlowTools { get; }

        /// <summary>
        /// Lets Execute call Setup only when the caller has not already done so.
        /// </summary>
        public bool SetupHasRun { get; set; }

        public InitFlow(IFlowTools flowTools, TFlowConfig flowConfig, TPrerequisiteFlowHelper prerequisiteFlowHelper)
        {
            PrerequisiteFlowHelper = prerequisiteFlowHelper;
            FlowTools = flowTools;
            this.FlowConfig = flowConfig;
        }

        public virtual void Setup()
        {
            SetupHasRun = true;
        }

        public virtual void Execute()
        {
            // An override of Setup must call the base method or set this flag itself; otherwise
            // Setup runs again on every Execute.
            if (!this.SetupHasRun)
                this.Setup();

            HandleCommandLine();
            CheckPrerequisites();
            HandlePrerequisiteResults();
        }

        protected virtual void CheckPrerequisites()
        {
            // With an embedded display no checks run, so HandlePrerequisiteResults sees only the
            // messages that were already in the list.
            if (FlowConfig.ProductConfig.Display == Display.Embedded)
                return;

            RunPrerequisite(() => PrerequisiteFlowHelper.ValidateRunningInstaller(), FlowTools.ResourceHandler.GetStringResource("FAILURE_OTHER_MSI_RUNNING"));

            var programFiles64Folder = FlowTools.FileSystemManager.ExpandEnvironmentVariables("%ProgramW6432%");

            var installdir = FlowConfig.CommonProperties.Installdir;
            // For example, "[ProgramFiles64Folder]App" becomes the expanded %ProgramW6432% value
            // followed by "App"; a null install directory stays null.
            installdir = installdir?.Replace("[ProgramFiles64Folder]", programFiles64Folder);

            var diskspaceErrorMessage = FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_ERROR_DISKSPACE");
            RunPrerequisite(() => PrerequisiteFlowHelper.ValidateDiskspace(installdir, FlowConfig.RequiredDiskspace, MessageTypeEnum.Error, diskspaceErrorMessage), FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_CHECK_REQUIRED_DISKSPACE"));

            // A failed required-space check is found by matching the same error text passed to
            // ValidateDiskspace, and in that case the recommended-space warning is not added as
            // well.
            if (FlowConfig.PrerequisiteMessages.Any(x => x.Message.Equals(diskspaceErrorMessage)))
                return;

            var diskspaceWarningMessage = FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_WARNING_DISKSPACE");
            RunPrerequisite(() => PrerequisiteFlowHelper.ValidateDiskspace(installdir, FlowConfig.RecommendedDiskspace, MessageTypeEnum.Warning, diskspaceWarningMessage), FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_CHECK_RECOMMENDED_DISKSPACE"));
        }

        /// <summary>
        /// If a validator throws, its exception becomes a single Failure message that names the
        /// validator. If it returns null, nothing is added.
        /// </summary>
        protected void RunPrerequisite(Func<System.Collections.Generic.IEnumerable<ValidationMessageEntity>> prerequisiteFunc, string prerequisiteValidatorName)
        {
            try
            {
                var validationMessageEntities = prerequisiteFunc.Invoke();
                if (validationMessageEntities != null)
                    FlowConfig.PrerequisiteMessages.AddRange(validationMessageEntities);
            }
            catch (Exception)
            {
                FlowConfig.PrerequisiteMessages.Add(new ValidationMessageEntity()
                {
                    MessageType = MessageTypeEnum.Failure,
                    Message = String.Format(FlowTools.ResourceHandler.GetStringResource("PREREQUISITE_FAILURE"), prerequisiteValidatorName)
                });
            }
        }

        protected void HandlePrerequisiteResults()
        {
            var display = FlowConfig.ProductConfig.Display;

            // DistinctBy keeps the first entry for each message text. If the same text appears
            // first as a Warning and then as an Error, only the Warning is kept, so nothing is
            // thrown for it.
            var displayedMessages = FlowConfig.PrerequisiteMessages.Where(validationMessageEntity => validationMessageEntity != null)
                .DistinctBy(x => x.Message).ToList();
            if (displayedMessages.Any())
            {
                foreach (var message in displayedMessages)
                {
                    var messageTypeString = message.MessageType.ToString("F");
                    FlowTools.BurnLogger.AppendToLog("PREREQUISITE CHECK: " + messageTypeString + " " + message.Message);
                    // Only Error entries throw, and only when the display is neither Full nor
                    // Embedded. The throw ends the loop, so later messages are not logged; Warning
                    // and Failure entries are only logged.
                    if (display != Display.Full && display != Display.Embedded && message.MessageType == MessageTypeEnum.Error)
                        throw new ValidationException(message.Message);
                }
            }
            else
            {
                FlowTools.BurnLogger.AppendToLog("PREREQUISITE CHECK: " + "No warnings or errors detected.");
            }
        }

        /// <summary>
        /// Empty hook that subclasses can use to read the command line before the checks run.
        /// </summary>
        protected virtual void HandleCommandLine()
        { }

        protected string GetInstalldirFromProductGuid(string msiUpgradeGuid)
        {
            return FlowTools.MsiManager.GetInstalldir(msiUpgradeGuid);
        }
    }
}
