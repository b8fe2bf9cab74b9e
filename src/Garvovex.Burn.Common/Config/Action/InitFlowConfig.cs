/*
 * Holds the state the init flow reads and fills: product and common MSI settings, parsed
 * command-line arguments, required and recommended disk space, and the prerequisite messages
 * collected during the checks.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config.Action
{
    public class InitFlowConfig
    {
        public ProductConfig ProductConfig { get; set; } = new ProductConfig();
        public CommonMsiProperties CommonProperties { get; set; } = new CommonMsiProperties();
        public CommandLineArguments CommandLineArguments { get; } = new CommandLineArguments();
        public long RequiredDiskspace { get; set; }
        public long RecommendedDiskspace { get; set; }
        /// <summary>
        /// Get-only, so checks add to this one list instead of replacing it.
        /// </summary>
        public List<ValidationMessageEntity> PrerequisiteMessages { get; } = new List<ValidationMessageEntity>();
        public string SerializationFolder { get; set; }
    }
}
