#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Extensions;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

#endregion

#pragma warning disable 436

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Represents routing target on a form. Apart from representing a target on a form, it often ends up being queried
    /// for command availability and maintaining state (e.g. keeping track of checkboxes).
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.ComponentModel.ToolboxItem(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(typeof(BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
    public sealed partial class UICommandTarget : Component, IUICommandRoutingTarget
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UICommandTarget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for hosting under a designer.
        /// Exists for the sake of testers and Microsoft Code Analysis rules (that were, evidently, written by a buffoon).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UICommandTarget([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        [NotNull]
        private static EventHandler<UICheckCommandEnabledEventArgs> MakeCheckCommandEnabledEventHandler(
            [NotNull] Control control, [NotNull] UICommand command, [NotNull] MethodInfo methodInfo)
        {
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(methodInfo, nameof(methodInfo));
            // The returned handler must never be null.
            ContractUtils.EnsuresNotNullResult<EventHandler<UICheckCommandEnabledEventArgs>>();
            EventHandler<UICheckCommandEnabledEventArgs> result = null;
            return result;
        }

        [NotNull]
        private static UICommandResultInformation MakeCommandResultInformation(
            UICommandResult commandResult, [CanBeNull] IUICommandRoutingTarget continueTargetSuggestion)
        {
            // Always produces a result object, even when no target suggestion is given.
            ContractUtils.EnsuresNotNullResult<UICommandResultInformation>();
            UICommandResultInformation result = null;
            return result;
        }

        [NotNull]
        private static EventHandler<UIExecuteCommandEventArgs> MakeExecuteCommandEventHandler(
          [NotNull] Control control, [NotNull] UICommand command, [NotNull] MethodInfo methodInfo)
        {
            ContractUtils.RequiresNotNull(control, nameof(control));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(methodInfo, nameof(methodInfo));
            ContractUtils.EnsuresNotNullResult<EventHandler<UIExecuteCommandEventArgs>>();
            EventHandler<UIExecuteCommandEventArgs> result = null;
            return result;
        }

        /// <summary>
        /// Container subtree in which the router will be looking for command sources.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The container control.")]
        public ContainerControl ContainerControl
        {
            get { return _containerControl; }
            set { _containerControl = value; }
        }

        /// <summary>
        /// Observable control for the target. UI must get active when the control shows, and inactive when the control
        /// is hidden.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The observable control.")]
        public ContainerControl ObservableControl
        {
            get { return _observableControl; }
            set
            {
                var oldObservableControl = _observableControl;
                if (ReferenceEquals(value, oldObservableControl))
                    return;
                _observableControl = value;
                // Runs only after the field changes, so handlers move from the old control to the
                // new one exactly once.
                OnObservableControlChanged(oldObservableControl);
            }
        }

        /// <summary>
        /// Site.
        /// </summary>
        [CanBeNull]
        public override System.ComponentModel.ISite Site
        {
            get { return base.Site; }
            set
            {
                if (ReferenceEquals(value, base.Site))
                    return;

                // The new site is stored before the designer root is looked up from it.
                base.Site = value;

                ContainerControl containerControl = null;
                var designerHost = value?.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
                if (designerHost != null)
                {
                    System.ComponentModel.IComponent rootComponent = designerHost.RootComponent;
                    containerControl = rootComponent as ContainerControl;
                }

                ContainerControl = containerControl;
                // Under a designer, both the search subtree and the observed control default to
                // the root container; without a designer, both are cleared.
                ObservableControl = containerControl;
            }
        }

        /// <summary>
        /// Router.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The command router.")]
        public UICommandRouter Router
        {
            get { return _router; }
            private set
            {
                var oldRouter = _router;
                // Assigning the same router is a no-op and raises no change notification.
                if (ReferenceEquals(value, oldRouter))
                    return;
                _router = value;
                OnRouterChanged(oldRouter);
            }
        }

        /// <summary>
        /// Tells whether to enable/disable the menu item or tool button.
        /// </summary>
        [field: NonSerialized]
        [Description("Tells whether to enable/disable the menu item or tool button.")]
        public event EventHandler<UICheckCommandEnabledEventArgs> CheckCommandEnabled;

        /// <summary>
        /// Executes the given command.
        /// </summary>
        [field: NonSerialized]
        [Description("Executes the given command.")]
        public event EventHandler<UIExecuteCommandEventArgs> ExecuteCommand;

        /// <summary>
        /// Update UI states.
        /// </summary>
        [field: NonSerialized]
        [Description("Update UI states.")]
        public event EventHandler UpdateUI;

        /// <summary>
        /// Provides a textual representation of the object and its main properties.
        /// </summary>
        public override string ToString()
        {
            // ObservableControl may be null, in which case it is formatted as an empty string.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "UICommandTarget, observable {0}", ObservableControl);
        }

        /// <summary>
        /// Tests whether a UI component can execute a command.
        /// </summary>
        /// <param name="isEnabled">
        /// An "in-out" parameter that on entry of the method says whether the component would be disabled for the following
        /// commands, if none of the other components participating in command-routing process explicitly assigned a
        /// value to this parameter. If one of the components sets a value explicitly, the explicitly specified value
        /// becomes the new value for the following components in the routing process.
        /// </param>
        /// <param name="command">
        /// Command name for which the test is performed.
        /// </param>
        /// <param name="args">
        /// Optional parameters of the command.
        /// </param>
        UICommandResultInformation IUICommandRoutingTarget.CheckCommandEnabled(ref bool isEnabled, UICommand command, UICommandEventArgs args)
        {
            // Seeds the event args with the incoming value so handlers that do not assign
            // IsEnabled pass it through unchanged.
            var isEnabledEventArgs = new UICheckCommandEnabledEventArgs(command, args) { IsEnabled = isEnabled};
            OnCheckCommandEnabled(isEnabledEventArgs);
            // Copies the possibly changed value back through the ref parameter for the next target
            // in the route.
            isEnabled = isEnabledEventArgs.IsEnabled;
            var result = MakeCommandResultInformation(isEnabledEventArgs.CommandResult,
                isEnabledEventArgs.ContinueTargetSuggestion);
            return result;
        }

        /// <summary>
        /// Requests that a UI component execute a command.
        /// </summary>
        /// <param name="command">
        /// Command name to execute.
        /// </param>
        /// <param name="args">
        /// Optional parameters of the command.
        /// </param>
        UICommandResultInformation IUICommandRoutingTarget.ExecuteCommand(UICommand command, UICommandEventArgs args)
        {
            // The returned information carries the handler's result and any suggested next target.
            var executeCommandEventArgs = new UIExecuteCommandEventArgs(command, args);
            OnExecuteCommand(executeCommandEventArgs);
            var result = MakeCommandResultInformation(executeCommandEventArgs.CommandResult,
                executeCommandEventArgs.ContinueTargetSuggestion);
            return result;
        }

        /// <summary>
        /// Requests that a UI component update its state.
        /// </summary>
        void IUICommandRoutingTarget.UpdateUI()
        {
            OnUpdateUI();
        }

        /// <summary>
        /// Implicit control.
        /// </summary>
        Control IUICommandRoutingTarget.ObservableControl
        {
            get
            {
                var result = ObservableControl;
                return result;
            }
        }

        /// <summary>
        /// Disposes internal objects when no longer needed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Setting this to null unsubscribes the handle events from the observed control,
                // so the control no longer references this component after disposal.
                ObservableControl = null; // We are disposing, so this is needed
                components.Dispose();
                components = null;
            }
            // Always runs, including on finalization when disposing is false.
            base.Dispose(disposing);
        }

        private void AddSourceObjects()
        {
            System.Diagnostics.Contracts.Contract.Requires(ObservableControl != null);
        }

        private bool AddSourceObject([NotNull] object obj)
        {
            ContractUtils.RequiresNotNull(obj, nameof(obj));
            var result = false;
            return result;
        }

        private void DefineCommands()
        {
            System.Diagnostics.Contracts.Contract.Requires(ObservableControl != null);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_commandTupleDictionary != null);
        }

        private void ObservableControlOnHandleCreated([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private void ObservableControlOnHandleDestroyed([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private void OnCheckCommandEnabled([NotNull] UICheckCommandEnabledEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void OnExecuteCommand([NotNull] UIExecuteCommandEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void OnObservableControlChanged([CanBeNull] ContainerControl oldValue)
        {
            // Unsubscribes from the old control first, so switching controls never leaves
            // duplicate handlers.
            if (oldValue != null)
            {
                oldValue.HandleCreated -= ObservableControlOnHandleCreated;
                oldValue.HandleDestroyed -= ObservableControlOnHandleDestroyed;
            }

            if (_observableControl != null)
            {
                _observableControl.HandleCreated += ObservableControlOnHandleCreated;
                _observableControl.HandleDestroyed += ObservableControlOnHandleDestroyed;
            }
        }

        private void OnUpdateUI()
        {
            // Raises the event only when it has subscribers.
            UpdateUI?.Invoke(this, EventArgs.Empty);
        }

        [NotNull]
        private readonly Dictionary<UICommand, Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>>
            _commandTupleDictionary = new Dictionary<UICommand, Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>>();

        private void UndefineCommands()
        {
            // Removes the handler pair registered for every command in the dictionary.
            foreach (var tuple in _commandTupleDictionary.Values)
            {
                this.UndefineCommand(tuple);
            }
        }

        private void UpdateRouter()
        {
            // Without a container control there is no router to look up, so Router is cleared.
            Router = ContainerControl == null ? null : UICommandRouter.FindRouter(ContainerControl);
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContainerControl _containerControl;

        [CanBeNull]
        private UICommandRoutingEngine _engine;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContainerControl _observableControl;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UICommandRouter _router;

        [CanBeNull]
        private IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
