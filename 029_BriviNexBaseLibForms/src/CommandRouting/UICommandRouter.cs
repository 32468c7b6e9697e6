#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// Represents a command-routing tree root. A form can have less than 1 or 1 instances of this class (not more than 1).
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.ComponentModel.ToolboxItem(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester(typeof(BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
    [BriviNex.BaseLib.Testing.Tester(typeof(BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester))]
    public sealed partial class UICommandRouter : System.ComponentModel.Component
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UICommandRouter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for hosting under a designer.
        /// Exists for the sake of testers and Microsoft Code Analysis rules (that were, evidently, written by a buffoon).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UICommandRouter([NotNull] System.ComponentModel.IContainer container)
        {
            // The container argument is validated, the component is initialized and then added to
            // the container, so Dispose runs its cleanup block.
            ContractUtils.RequiresNotNull(container, nameof(container));
            InitializeComponent();
            container.Add(this);
        }

        [CanBeNull]
        internal static UICommandRouter FindRouter([NotNull] Control control)
        {
            // Reached from UICommandTarget.UpdateRouter only with a non-null container control.
            ContractUtils.RequiresNotNull(control, nameof(control));
            UICommandRouter result = null;
            return result;
        }

        /// <summary>
        /// Corresponding root form for the command-routing tree.
        /// The command router looks for command targets and controllers in this form.
        /// Note that the root form shall have exactly one command router on it.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Description("The root form.")]
        public Form RootForm
        {
            get { return _rootForm; }
            set
            {
                // The old form is captured before assignment so OnRootFormChanged can detach from
                // it.
                var oldRootForm = _rootForm;
                // Reassigning the same form is a no-op and raises no change notification.
                if (ReferenceEquals(value, oldRootForm))
                    return;

                // RouterDictionary maps each form by reference to its single router; a second
                // router on the same form is refused before any state changes.
                if ((value != null) && (RouterDictionary.ContainsKey(value)))
                    throw new InvalidOperationException("Only one UI command router is allowed on a form.");

                // The field is set before OnRootFormChanged runs, so the handler sees the new
                // value and receives the old one as an argument.
                _rootForm = value;
                OnRootFormChanged(oldRootForm);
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
                // Resiting with the same site does nothing, so RootForm is not recomputed.
                if (ReferenceEquals(value, base.Site))
                    return;

                base.Site = value;

                Form rootForm = null;
                // Outside a designer, or when the root component is not a Form, RootForm ends up
                // null.
                var designerHost = value?.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
                if (designerHost != null)
                {
                    System.ComponentModel.IComponent rootComponent = designerHost.RootComponent;
                    rootForm = rootComponent as Form;
                }

                // Goes through the property so the one-router-per-form check and the change
                // notification apply.
                RootForm = rootForm;
            }
        }

        /// <summary>
        /// Executes the specified command.
        /// The method can only be called if RootForm is specified.
        /// </summary>
        public UICommandResult ExecuteCommand([NotNull] UICommand command)
        {
            ContractUtils.RequiresNotNull(command, nameof(command));
            // Throws InvalidOperationException when no root form is set.
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(RootForm != null);
            UICommandResult result = default(UICommandResult);
            return result;
        }

        /// <summary>
        /// Executes the specified command.
        /// The method can only be called if RootForm is specified.
        /// </summary>
        public UICommandResult ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(args, nameof(args));
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(RootForm != null);
            UICommandResult result = default(UICommandResult);
            return result;
        }

        /// <summary>
        /// Computes whether a command is enabled or disabled.
        /// The method can only be called if RootForm is specified.
        /// </summary>
        public bool IsCommandEnabled([NotNull] UICommand command)
        {
            ContractUtils.RequiresNotNull(command, nameof(command));
            bool result = false;
            return result;
        }

        /// <summary>
        /// Computes whether a command is enabled or disabled.
        /// The method can only be called if RootForm is specified.
        /// </summary>
        public bool IsCommandEnabled([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(args, nameof(args));
            bool result = false;
            return result;
        }

        /// <summary>
        /// Schedules a state update check.
        /// </summary>
        public void NotifyStateDirty()
        {
            // Without an engine the call silently does nothing.
            Engine?.NotifyStateDirty();
        }

        /// <summary>
        /// Raised when a command has been executed.
        /// </summary>
        [field: NonSerialized]
        [System.ComponentModel.Description("Raised when a command has been executed.")]
        public event EventHandler<UIExecuteCommandEventArgs> CommandExecuted;

        /// <summary>
        /// Raised when a command is about to be executed.
        /// </summary>
        [field: NonSerialized]
        [System.ComponentModel.Description("Raised when a command is about to be executed.")]
        public event EventHandler<UIExecuteCommandEventArgs> CommandExecuting;

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        // ReSharper disable UnusedMember.Local
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Whenever a root form is set, an engine must exist.
            System.Diagnostics.Contracts.Contract.Invariant((RootForm == null) || (Engine != null));
        }

        /// <summary>
        /// Maintains a global collection of command-routers and their forms.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        private static readonly Dictionary<Form, UICommandRouter> RouterDictionary =
            new Dictionary<Form, UICommandRouter>(ReferenceEqualityComparer<Form>.Instance);

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UICommandRoutingEngine _engine;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Form _rootForm;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Engine.
        /// </summary>
        [CanBeNull]
        [System.ComponentModel.DefaultValue(null)]
        internal UICommandRoutingEngine Engine => _engine;

        /// <summary>
        /// Disposes internal objects when no longer needed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Clearing RootForm before disposing the engine lets OnRootFormChanged release the
                // old form while the engine still exists.
                RootForm = null; // We are disposing, so this is needed
                _engine?.Dispose();
                components.Dispose();
                components = null;
            }
            // Always runs, including on finalization when disposing is false.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
