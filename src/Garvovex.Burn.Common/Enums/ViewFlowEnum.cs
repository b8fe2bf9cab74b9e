/*
 * Identifies each view flow; a navigation flow looks up the evaluation function that chooses the
 * next step by this id.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ViewFlowEnum
    {
        Welcome,
        License,
        BrowseDialog,
        MaintenanceType,
        Prerequisite,
        PrerequisiteSummary,
        ReadyToInstall,
        ReadyToRepair,
        ReadyToUninstall,
        Progress,
        Success,
        Summary,
        Failure
    }
}
