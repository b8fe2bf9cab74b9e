/*
 * Holds the apply button's text and the back button's visibility for one view.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    public class ButtonConfig
    {
        public string ApplyText { get; set; }
        public VisibilityEnum Back { get; set; }
    }
}
