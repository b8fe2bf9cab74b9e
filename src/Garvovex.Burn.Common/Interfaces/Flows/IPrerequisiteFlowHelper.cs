/*
 * Prerequisite checks that return validation messages: one for a running installer, and one for an
 * install folder's free space, with the failure message to report.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces.Flows
{
    public interface IPrerequisiteFlowHelper
    {
        IEnumerable<ValidationMessageEntity> ValidateRunningInstaller();
        IEnumerable<ValidationMessageEntity> ValidateDiskspace(string installdir, long requiredDiskspaceInBytes, MessageTypeEnum failureMessageType, string failureMessage);
    }
}
