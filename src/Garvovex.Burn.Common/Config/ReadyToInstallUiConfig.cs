/*
 * Checkbox choices of the ready-to-install view; the services choice is the inverse of
 * SkipStartServices.
 */
namespace Garvovex.Burn.Common.Config
{
    public class ReadyToInstallUiConfig : UiConfig
    {
        public bool CreateDesktopShortcuts { get; set; }
        public bool StartServicesWhenInstallationHasCompleted { get; set; }
    }
}
