/*
 * Screens the window can show; several view flows may share one, such as GeneralInfo.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum NavigationEnum
    {
        Welcome,
        ReadyToInstall,
        GeneralInfo,
        Progress,
        Success,
        Failure,
        Prerequisite
    }
}
