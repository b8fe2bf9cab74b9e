/*
 * Turns prerequisite checks into lists of validation messages. Each method asks the prerequisite
 * validator about one condition: free disk space, named processes still running, or another
 * installer busy. Each failure is wrapped in a ValidationMessageEntity, with text from the caller
 * or the resource handler. The product config decides whether a check runs and how severe its
 * message is.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Burn.Flow.Common.Managers
{
    public class PrerequisiteFlowHelper : IPrerequisiteFlowHelper
    {
        protected readonly IPrerequisiteValidator PrerequisiteValidator;
        protected readonly ProductConfig ProductConfig;
        public readonly IResourceHandler ResourceHandler;
        public readonly IFileSystemManager FileSystemManager;

        public PrerequisiteFlowHelper(IPrerequisiteValidator prerequisiteValidator, ProductConfig productConfig, IResourceHandler resourceHandler, IFileSystemManager fileSystemManager)
        {
            PrerequisiteValidator = prerequisiteValidator;
            ProductConfig = productConfig;
            ResourceHandler = resourceHandler;
            FileSystemManager = fileSystemManager;
        }

        public virtual IEnumerable<ValidationMessageEntity> ValidateDiskspace(string installdir, long requiredDiskspaceInBytes, MessageTypeEnum failureMessageType, string failureMessage)
        {
            // Returns null, not an empty list, when the display is Full or the pending action is
            // not Install, so callers must handle both null and empty results.
            if (ProductConfig.Display.Equals(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display.Full))
            {
                return null;
            }

            if (!ProductConfig.PendingLaunchAction.Equals(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install))
            {
                return null;
            }

            // A single message built from the caller's type and text is added only when the check
            // reports Failed. Otherwise the list comes back empty.
            ValidationEnum diskValidation = PrerequisiteValidator.SufficientDiskspace(installdir, requiredDiskspaceInBytes);

            var validationMessages = new List<ValidationMessageEntity>();
            if (diskValidation.Equals(ValidationEnum.Failed))
            {
                validationMessages.Add(new ValidationMessageEntity { MessageType = failureMessageType, Message = failureMessage });
            }

            return validationMessages;
        }

        public IEnumerable<ValidationMessageEntity> ValidateRunningProcesses(IEnumerable<string> processes)
        {
            // Install: running process is an error
            // Repair or Uninstall: running process is a warning

            if (string.IsNullOrEmpty(ProductConfig.InstalledVersion) && ProductConfig.ResumeType != Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ResumeType.Arp)
            {
                return new List<ValidationMessageEntity>();
            }

            // Error arises only when InstalledVersion is empty, which past the check above means
            // the resume type is Arp. With any installed version the severity is Warning.
            var messageType = string.IsNullOrEmpty(ProductConfig.InstalledVersion) ? MessageTypeEnum.Error : MessageTypeEnum.Warning;

            // The query is lazy: DetectProcess runs when the result is enumerated, and again on
            // each enumeration. Each process name also serves as a resource key. For example, for
            // processes A and B where only B is detected, one message is produced by formatting
            // PREREQUISITE_WARNING_PROCESSES with the resource text for B.
            return processes.Select(x => new KeyValuePair<string, ValidationEnum>(x, PrerequisiteValidator.DetectProcess(x)))
                .Where(x => x.Value == ValidationEnum.Failed)
                .Select(keyValuePair => new ValidationMessageEntity
                {
                    MessageType = messageType,
                    Message = string.Format(ResourceHandler.GetStringResource("PREREQUISITE_WARNING_PROCESSES"), ResourceHandler.GetStringResource(keyValuePair.Key))
                });
        }

        public IEnumerable<ValidationMessageEntity> ValidateRunningInstaller()
        {
            var validationMessages = new List<ValidationMessageEntity>();

            if (PrerequisiteValidator.DetectInstaller() == ValidationEnum.Failed)
            {
                const MessageTypeEnum messageType = MessageTypeEnum.Warning;
                // No arguments are passed, but the resource must still be a valid format string.
                string message = string.Format(ResourceHandler.GetStringResource("FAILURE_OTHER_MSI_RUNNING"));

                validationMessages.Add(new ValidationMessageEntity
                                            {
                                                MessageType = messageType,
                                                Message = message
                                            });
            }

            return validationMessages;
        }
    }
}
