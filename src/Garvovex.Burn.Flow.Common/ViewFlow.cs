/*
 * Base for one installer view step. Subclasses supply FlowId, the view config and Setup. Execute
 * makes the displayer the flow manager's current one and navigates it between the NavigateBegin
 * and NavigateComplete hooks. It then reports the finished activity, logs, and returns the action
 * from the displayer's input message. Connect stores callbacks that set string and secure string
 * properties.
 */
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Configs;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Enums;
using System;
using System.Security;

namespace Garvovex.Burn.Flow.Common
{
    public abstract class ViewFlow : IFlow, IViewFlow
    {
        public abstract ViewFlowEnum FlowId { get; }
        public IViewDisplayer ViewDisplayer { get; set; }
        public IViewConfig Config { get; protected set; }

        public IFlowTools FlowTools { get; protected set; }
        private bool _setupHasBeenRun;

        public Action<string, string> SetStringPropertyAction { get; set; }

        public Action<string, SecureString> SetSecureStringPropertyAction { get; set; }

        public abstract void Setup();

        public ButtonEnum Execute()
        {
            // Setup runs only on the first Execute, so later executions reuse what it configured.
            if (!_setupHasBeenRun) { Setup(); }

            // The flag is set after Setup returns, so a Setup that throws is tried again on the
            // next Execute.
            _setupHasBeenRun = true;
            FlowTools.FlowManager.CurrentViewDisplayer = ViewDisplayer;
            NavigateBegin();
            ViewDisplayer.Navigate();
            FlowTools.NavigationManager.NavigateActivityFinshed();
            NavigateComplete();
            FlowTools.BurnLogger.AppendToLog("ViewFlow: Navigation completed.");
            return ViewDisplayer.InputMessage.Action;
        }

        public virtual void Connect(Action<string, string> setStringPropertyAction, Action<string, SecureString> setSecureStringPropertyAction)
        {
            SetStringPropertyAction = setStringPropertyAction;
            SetSecureStringPropertyAction = setSecureStringPropertyAction;
        }

        public virtual void NavigateBegin() {}

        public virtual void NavigateComplete() {}
    }
}
