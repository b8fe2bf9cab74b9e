/*
 * Button and product settings that every view's UI configuration exposes.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IUiConfig
    {
        ButtonConfig ButtonConfig { get; }
        ProductConfig ProductConfig { get; }
    }
}
