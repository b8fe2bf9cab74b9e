/*
 * Gathers what an apply needs: the launch action, three typed property maps that start empty, and
 * the init config. ProductConfig and CommonMsiProperties are not stored; they are read through
 * InitFlowConfig on each access.
 */
using System.Collections.Generic;
using System.Security;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces.Configs;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Config.Action
{
    public class ApplyFlowConfig : IActionConfig
    {
        public LaunchAction LaunchAction { get; set; }
        public Dictionary<string, string> StringProperties { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, SecureString> SecureStringProperties { get; set; } = new Dictionary<string, SecureString>();
        public Dictionary<string, bool> BoolProperties { get; set; } = new Dictionary<string, bool>();
        public InitFlowConfig InitFlowConfig { get; set; } = new InitFlowConfig();
        /// <summary>
        /// Throws NullReferenceException if InitFlowConfig has been set to null.
        /// </summary>
        public ProductConfig ProductConfig => InitFlowConfig.ProductConfig;
        public CommonMsiProperties CommonMsiProperties => InitFlowConfig.CommonProperties;
    }
}
