/*
 * Prerequisite checks for free disk space in a folder, a running process by name, and another
 * running installer.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPrerequisiteValidator
    {
        ValidationEnum SufficientDiskspace(string folder, long requiredBytes);
        ValidationEnum DetectProcess(string processName);
        ValidationEnum DetectInstaller();
    }
}
