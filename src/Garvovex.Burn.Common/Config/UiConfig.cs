/*
 * Base UI config: the button settings are created with it, and ProductConfig stays null until set,
 * as AddView sets it.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public abstract class UiConfig : IUiConfig
    {
        public ButtonConfig ButtonConfig { get; } = new ButtonConfig();
        public ProductConfig ProductConfig { get; set; }
    }
}
