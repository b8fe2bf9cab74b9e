/*
 * UI config that sets how the modify and repair choices are shown.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    public class MaintenanceTypeUIConfiguration : UiConfig
    {
        public VisibilityEnum ModifyVisibility { get; set; }
        public VisibilityEnum RepairVisibility { get; set; }
    }
}
