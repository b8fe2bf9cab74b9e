/*
 * Applies start-up settings to a shared InitFlowConfig. Execute runs the Setup hook, then
 * HandleCommandLine, which replaces the DesktopShortcuts default with the parsed
 * CreateDesktopShortcuts argument when one was given, then InitCreateDesktopIcons.
 */
namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    using System.Collections.Generic;
    using System.Linq;
    using Garvovex.Burn.Common.Config.Action;
    using Garvovex.Burn.Common.Interfaces;
    using Garvovex.Burn.Common.Interfaces.Flows;

    public class InitFlow : IInitFlow
    {
        public InitFlowConfig InitFlowConfig { get; set; }
        public IFlowTools FlowTools { get; private set; }

        public InitFlow(IFlowTools flowTools, InitFlowConfig initFlowConfig)
        {
            FlowTools = flowTools;
            InitFlowConfig = initFlowConfig;
        }

        public virtual void Setup()
        {

        }

        /// <summary>
        /// Setup runs first, so a DesktopShortcuts value a subclass sets there is still replaced by
        /// an explicit command-line value afterwards.
        /// </summary>
        public virtual void Execute()
        {
            Setup();
            HandleCommandLine();
            InitCreateDesktopIcons();
        }

        protected virtual void HandleCommandLine()
        {
            InitFlowConfig.CommonProperties.DesktopShortcuts = GetCommandLineOrDefault(InitFlowConfig.CommandLineArguments.CreateDesktopShortcuts, InitFlowConfig.CommonProperties.DesktopShortcuts);
        }

        /// <summary>
        /// Null or empty keeps the default; any other value is true only if it matches "1", "true"
        /// or "yes" ignoring case, so "TRUE" gives true while "no" or "on" give false.
        /// </summary>
        private static bool GetCommandLineOrDefault(string commandLineValue, bool defaultValue)
        {
            if (string.IsNullOrEmpty(commandLineValue))
            {
                return defaultValue;
            }
            var trueStatements = new List<string> { "1", "true", "yes" };
            return trueStatements.Any(x => x.Equals(commandLineValue, System.StringComparison.InvariantCultureIgnoreCase));
        }


        protected void InitCreateDesktopIcons()
        {
            string.IsNullOrEmpty(InitFlowConfig.ProductConfig.InstalledVersion);
        }

        /// <summary>
        /// Writes the log line before asking MsiManager for the INSTALLDIR found under the given
        /// upgrade GUID.
        /// </summary>
        protected string GetInstalldirFromProductGuid(string msiUpgradeGuid)
        {
            FlowTools.BurnLogger.AppendToLog("Existing INSTALLDIR detected. It will be used as the default value.");
            return FlowTools.MsiManager.GetInstalldir(msiUpgradeGuid);
        }
    }
}
