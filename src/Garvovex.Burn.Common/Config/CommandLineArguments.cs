/*
 * Holds the desktop-shortcut choice from the command line as a string.
 */
namespace Garvovex.Burn.Common.Config
{
    public class CommandLineArguments
    {
        public string CreateDesktopShortcuts { get; set; }
    }
}
