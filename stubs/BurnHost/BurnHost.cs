// Stand-in for the WiX Burn engine and the product's setup window, which cannot run here.
// It plays the services that a bootstrapper application hands to the flows through IFlowTools:
// the log, the engine variables, the apply, the window (a console: it writes the view and reads
// the pressed button's name), the installed products and the prerequisite checks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.Flow.Common;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Host
{
    public class BurnHost : IFlowTools, IBurnLogger, IPropertyHandler, IFileSystemManager, IMsiManager, IMessageHelper,
        IFlowManager, IBootstrapperApp, IFeatureHandler, IServiceInfoRetriever, INavigationManager, IPrerequisiteValidator
    {
        private readonly TextReader _input;
        private readonly TextWriter _output;

        public BurnHost(TextReader input, TextWriter output)
        {
            _input = input;
            _output = output;
            // Burn sets WixBundleLog to the bundle's own log file; this stub points it at a new
            // empty temporary file, which AppendToLog appends to.
            Variables["WixBundleLog"] = Path.GetTempFileName();
        }

        public IResourceHandler ResourceHandler { get; } = new ResourceHandler();
        public IMsiPropertyRetriever MsiPropertyRetriever { get; } = new MsiPropertyRetriever();
        public IFileSystemManager FileSystemManager => this;
        public IBurnLogger BurnLogger => this;
        public INavigationManager NavigationManager => this;
        public IPropertyHandler PropertyHandler => this;
        public IMsiManager MsiManager => this;
        public IMessageHelper MessageHelper => this;
        public IFlowManager FlowManager => this;
        public IBootstrapperApp BootstrapperApp => this;
        public IFeatureHandler FeatureHandler => this;
        public IServiceInfoRetriever ServiceInfoRetriever => this;

        public List<string> Log { get; } = new List<string>();
        public Dictionary<string, object> Variables { get; } = new Dictionary<string, object>();
        public Dictionary<string, string> InstalledProducts { get; } = new Dictionary<string, string>();
        public List<ServiceInformation> ServiceInfoRequests { get; } = new List<ServiceInformation>();
        public LaunchAction? AppliedAction { get; private set; }
        public LaunchAction? EvaluatedFeatures { get; private set; }
        public int ExitValue { get; set; }
        public bool ExitButtonEnabled { get; private set; } = true;
        public bool OtherInstallerRunning { get; set; }
        public bool IsClosed { get; private set; }
        public IViewDisplayer CurrentViewDisplayer { get; set; }

        public event EventHandler<InstallCompletedEventArgs> InstallCompletedReceived;

        public void AppendToLog(string format, params object[] args)
        {
            var line = string.Format(format, args);
            Log.Add(line);
            File.AppendAllText(GetStringProperty("WixBundleLog"), line + Environment.NewLine);
        }

        public string GetStringProperty(string name)
        {
            return Variables.TryGetValue(name, out var value) ? value as string : null;
        }

        public void AddStringProperty(string name, string value) => Variables[name] = value;

        public void AddSecureStringProperty(string name, SecureString value) => Variables[name] = value;

        public void AddBoolProperty(string name, bool value) => Variables[name] = value;

        public void SetProperties<T>(IDictionary<string, T> properties, Action<string, T> addProperty)
        {
            foreach (var property in properties)
            {
                addProperty(property.Key, property.Value);
            }
        }

        /// <summary>
        /// This stub installs nothing. It records the action, logs the current ExitValue and raises
        /// InstallCompletedReceived at once on the caller's thread, whereas Burn's apply executes
        /// the packages and reports completion later, asynchronously.
        /// </summary>
        public void ApplyLaunchAction(LaunchAction launchAction)
        {
            AppliedAction = launchAction;
            AppendToLog("Apply {0} completed with exit code {1}.", launchAction, ExitValue);
            InstallCompletedReceived?.Invoke(this, new InstallCompletedEventArgs());
        }

        public void ToggleExitButton(bool enabled) => ExitButtonEnabled = enabled;

        public void Evaluate(LaunchAction launchAction) => EvaluatedFeatures = launchAction;

        public void GetServiceInfo(ServiceInformation serviceInformation) => ServiceInfoRequests.Add(serviceInformation);

        public string ExpandEnvironmentVariables(string path) => Environment.ExpandEnvironmentVariables(path);

        public string GetInstalldir(string msiUpgradeGuid)
        {
            return InstalledProducts.TryGetValue(msiUpgradeGuid, out var installdir) ? installdir : null;
        }

        /// <summary>
        /// Shows the view: its name and the texts of its UI config, then waits for a button's name on the input.
        /// </summary>
        public void NavigateTo(NavigationEnum navigationEnum, WindowAnimationTypeEnum windowAnimationTypeEnum, IUiConfig configuration)
        {
            _output.WriteLine("== {0}", navigationEnum);
            foreach (var property in configuration.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetValue(configuration) != null))
            {
                _output.WriteLine("   {0}: {1}", property.Name, property.GetValue(configuration));
            }
            if (configuration.ButtonConfig.ApplyText != null)
            {
                _output.WriteLine("   Apply button: {0}", configuration.ButtonConfig.ApplyText);
            }

            ButtonEnum button;
            string line;
            do
            {
                _output.Write("button> ");
                line = _input.ReadLine() ?? throw new EndOfStreamException("No button was pressed in " + navigationEnum);
            }
            while (!Enum.TryParse(line.Trim(), out button) || !Enum.IsDefined(typeof(ButtonEnum), button));

            CurrentViewDisplayer.InputMessage = new InputMessage { Action = button, Config = configuration };
        }

        public void NavigateActivityFinshed() => _output.WriteLine();

        public void Close()
        {
            if (!IsClosed)
            {
                _output.WriteLine("== window closed");
            }
            IsClosed = true;
        }

        public ValidationEnum SufficientDiskspace(string folder, long requiredBytes)
        {
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder)));
            return drive.AvailableFreeSpace >= requiredBytes ? ValidationEnum.Succeeded : ValidationEnum.Failed;
        }

        public ValidationEnum DetectProcess(string processName)
        {
            return Process.GetProcessesByName(processName).Any() ? ValidationEnum.Failed : ValidationEnum.Succeeded;
        }

        public ValidationEnum DetectInstaller()
        {
            return OtherInstallerRunning ? ValidationEnum.Failed : ValidationEnum.Succeeded;
        }
    }
}
