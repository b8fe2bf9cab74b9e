/*
 * Runs the apply step of the bundle. Setup copies the string, bool and secure-string MSI
 * properties out of the common MSI properties into the flow config and adds the UI level. Execute
 * runs Setup first if needed and passes an embedded-display marker and those properties to the
 * property handler. It then has the feature handler evaluate the configured launch action and asks
 * the bootstrapper application to apply it. After the apply call, a test hook may serialize the
 * properties, depending on the Fail property.
 */
using Garvovex.Burn.Common.Config.Action;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.Flows;
using System.Security;
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Flow.Common.ActionFlows
{
    public class ApplyFlow : IApplyFlow
    {
        public bool SetupHasRun { get; set; }
        public IFlowTools FlowTools { get; private set; }
        public ApplyFlowConfig FlowConfig { get; private set; }
        public ApplyFlow(IFlowTools flowTools, IActionConfig applyFlowConfig)
        {
            FlowTools = flowTools;
            // Callers must pass an ApplyFlowConfig: the as cast gives null for any other type, and
            // Setup and Execute read FlowConfig directly.
            FlowConfig = applyFlowConfig as ApplyFlowConfig;
        }

        public virtual void Setup()
        {
            SetupHasRun = true;
            InitProperties();
        }

        public virtual void Execute()
        {
            if (!SetupHasRun)
            {
                Setup();
            }

            ExportDisplayTypeEmbeddedToMsi();
            // Depends on Setup having filled the three dictionaries, including the BURNUILEVEL
            // entry added there.
            ExportConfigPropertiesToMsi();

            LaunchAction launchAction = FlowConfig.LaunchAction;

            // Features are evaluated for the same action just before the bootstrapper applies it.
            FlowTools.FeatureHandler.Evaluate(launchAction);

            FlowTools.BootstrapperApp.ApplyLaunchAction(launchAction);

            HandleTestMode();
        }

        /// <summary>
        /// Export the various configuration types in the FlowConfig to the MSI. This will populate the PropertyTable
        /// with all the properties that are "registered" on the FlowConfig
        /// </summary>
        private void ExportConfigPropertiesToMsi()
        {
            IPropertyHandler propertyHandler = FlowTools.PropertyHandler;

            propertyHandler.SetProperties(FlowConfig.StringProperties, propertyHandler.AddStringProperty);
            propertyHandler.SetProperties(FlowConfig.SecureStringProperties, propertyHandler.AddSecureStringProperty);
            propertyHandler.SetProperties(FlowConfig.BoolProperties, propertyHandler.AddBoolProperty);
        }

        private void ExportDisplayTypeEmbeddedToMsi()
        {
            // Only an embedded display adds ISEMBEDDED. With Full or any other display the
            // property is not added at all, rather than set to another value.
            if (FlowConfig.ProductConfig.Display != Display.Embedded)
            {
                return;
            }

            FlowTools.PropertyHandler.AddStringProperty("ISEMBEDDED", "1");
        }

        private void HandleTestMode()
        {
            if (string.IsNullOrEmpty(FlowConfig.CommonMsiProperties.Fail))
            {
                return;
            }

            // The match ignores case under the current culture, so "Test" or "TEST" also triggers
            // serialization. Any other non-empty value does nothing.
            if (!FlowConfig.CommonMsiProperties.Fail.Equals("test", StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }

            // The two parts are joined with no separator, so SerializationFolder must already end
            // with a path separator for the file to land inside it.
            string serializationPath = FlowConfig.InitFlowConfig.SerializationFolder + FileConstants.TEST_PARAMETERS_FILE_NAME;

            SerializeMsiProperties(serializationPath);
        }

        /// <summary>
        /// Called only from HandleTestMode, after ApplyLaunchAction, with the full file path.
        /// </summary>
        protected virtual void SerializeMsiProperties(string serializationPath)
        {
            // Override this if we need to serialize data in a test scenario
        }

        /// <summary>
        /// Get and setup MSI properties (StringProperties, BoolProperties, SecureStringProperties)
        /// </summary>
        private void InitProperties()
        {
            IMsiPropertyRetriever msiPropertyRetriever = FlowTools.MsiPropertyRetriever;

            FlowConfig.StringProperties = msiPropertyRetriever.GetPropertyDictionary<string>(FlowConfig.CommonMsiProperties);
            FlowConfig.BoolProperties = msiPropertyRetriever.GetPropertyDictionary<bool>(FlowConfig.CommonMsiProperties);
            FlowConfig.SecureStringProperties = msiPropertyRetriever.GetPropertyDictionary<SecureString>(FlowConfig.CommonMsiProperties);
            SetBurnUiLevel();
        }

        /// <summary>
        /// Sets the UI level passed on to the MSI: "5" (full UI) when the bootstrapper runs with full display,
        /// "2" (no UI) otherwise.
        /// See: http://msdn.microsoft.com/en-us/library/windows/desktop/aa370061(v=vs.85).aspx
        /// </summary>
        private void SetBurnUiLevel()
        {
            var uiLevel = ((FlowConfig.ProductConfig.Display == Display.Full) ? "5" : "2");

            // Added to the retrieved dictionary so the level travels with the other string
            // properties through ExportConfigPropertiesToMsi.
            FlowConfig.StringProperties.Add("BURNUILEVEL", uiLevel);
        }
    }
}
