/*
 * Looks up the install folder of a product by its MSI upgrade code.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMsiManager
    {
        string GetInstalldir(string msiUpgradeGuid);
    }
}
