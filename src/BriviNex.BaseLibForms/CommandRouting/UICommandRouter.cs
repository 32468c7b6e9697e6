/*
 * Routes UI commands for a single form by keeping one routing engine per root form. Setting
 * RootForm, either directly or through a designer site, registers the router in a static
 * form-to-router map and hooks the form's Load and Closed events. Load builds a fresh
 * UICommandRoutingEngine for the form, and Closed clears it. ExecuteCommand wraps the engine call
 * with Executing and Executed events, and the query methods fall back to false or do nothing when
 * no engine exists. FindRouter climbs a control's Parent chain to the nearest registered form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.BaseLib.Forms.CommandRouting
{
    #region Design
    [ComVisible(false)]
    [Designable]
    [DisplayName("UI Command Router")]
    [ToolboxItem(false)]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public sealed class UICommandRouter : Component
    {
        /// <summary>
        /// Shared by every router and keyed by form reference identity rather than Equals, so each
        /// form has at most one router; entries are added and removed only in OnRootFormChanged.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        static readonly Dictionary<Form, UICommandRouter>
            RouterDictionary = new Dictionary<Form, UICommandRouter>(
                BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<Form>.Default);

        #region Construction
        public UICommandRouter()
        {
            InitializeComponent();
        }


        public UICommandRouter([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            // Adding to the container assigns Site, which runs the Site setter below and may set
            // RootForm from a designer host.
            container.Add(this);
            InitializeComponent();
        }
        #endregion

        #region Private and protected methods
        /// <summary>
        /// Walks upward from the control through Parent and returns the router of the first
        /// registered Form it meets. For example, a button inside a panel on registered form F
        /// checks the button, then the panel, then F, and returns F's router; reaching a null
        /// parent returns null.
        /// </summary>
        [CanBeNull]
        internal static UICommandRouter FindRouter([NotNull] Control control)
        {
            for (;;)
            {
                if (control == null)
                    return null;
                if (control is Form form && RouterDictionary.TryGetValue(form, out UICommandRouter router))
                    return router;
                control = control.Parent;
            }
        }
        #endregion
        #region Class invariant

        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Note that any invariants placed in here must be true both inside and outside of the
            // class. For invariants not holding within the class, use "ObjectInvariant".
        }
        #endregion

        #region Members

        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [DisplayName("Engine")]
        [Description("The command routing engine.")]
        public UICommandRoutingEngine Engine
        {
            [Pure]
            get => _engine;
            set
            {
                // Re-assigning the current engine raises no EngineChanged.
                if (value == _engine)
                    return;
                UICommandRoutingEngine oldValue = _engine;
                _engine = value;
                OnEngineChanged(oldValue);
            }
        }

        [CanBeNull]
        [DefaultValue(null)]
        [DisplayName("Root Form")]
        [Description("The root form.")]
        public Form RootForm
        {
            get => _rootForm;
            set
            {
                Form oldValue = _rootForm;
                if (value == oldValue)
                    return;
                // The check runs after the equality test, so re-assigning this router's own form
                // returns early instead of throwing; a rejected form leaves the previous
                // registration untouched.
                if ((value != null) && RouterDictionary.ContainsKey(value))
                    throw new InvalidOperationException("Only one UI command router is allowed on a form.")
                        .SetErrorId(@"BriviNex.{F9B84AC9}");
                // OnRootFormChanged reads _rootForm, so the field must be updated first.
                _rootForm = value;
                OnRootFormChanged(oldValue);
            }
        }

        [CanBeNull]
        public override ISite Site
        {
            get => base.Site;
            // When sited in a designer, the root form becomes the host's root component if that is
            // a Form; removing the site, or a site without a designer host, resets RootForm to
            // null and unregisters the router.
            set
            {
                if (value == base.Site)
                    return;
                base.Site = value;
                Form rootForm = null;
                if ((value?.GetService(typeof(IDesignerHost)) is IDesignerHost host))
                    rootForm = host.RootComponent as Form;
                RootForm = rootForm;
            }
        }

        public UICommandResult ExecuteCommand([NotNull] UICommand command)
        {
            Always.RequiresNotNull(command, nameof(command));
            // Only ExecuteCommand demands a root form; IsCommandEnabled and NotifyStateDirty
            // accept its absence.
            Always.RequiresState(RootForm != null);

            return ExecuteCommand(command, UICommandEventArgs.Empty);
        }


        public UICommandResult ExecuteCommand([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            Always.RequiresNotNull(command, nameof(command));
            Always.RequiresNotNull(args, nameof(args));
            Always.RequiresState(RootForm != null);

            // Nothing handlers set on executingArgs is read afterwards, so they cannot change or
            // stop the call.
            UIExecuteCommandEventArgs executingArgs = new UIExecuteCommandEventArgs(command, args);
            CommandExecuting?.Invoke(this, executingArgs);
            // With no engine, before Load or after Closed, no target handles the command.
            UICommandResult result = Engine?.ExecuteCommand(command, args) ?? UICommandResult.None;
            // A separate args object carries the result to CommandExecuted handlers.
            UIExecuteCommandEventArgs executedArgs = new UIExecuteCommandEventArgs(command, args) {CommandResult = result};
            CommandExecuted?.Invoke(this, executedArgs);
            return result;
        }


        public bool IsCommandEnabled([NotNull] UICommand command)
        {
            Always.RequiresNotNull(command, nameof(command));

            // Returns false whenever no engine exists, for example before Load or after Closed.
            return Engine?.IsCommandEnabled(command) ?? false;
        }


        public bool IsCommandEnabled([NotNull] UICommand command, [NotNull] UICommandEventArgs args)
        {
            Always.RequiresNotNull(command, nameof(command));
            Always.RequiresNotNull(args, nameof(args));

            return Engine?.IsCommandEnabled(command, args) ?? false;
        }


        public void NotifyStateDirty()
        {
            Engine?.NotifyStateDirty();
        }


        protected override void Dispose(bool disposing)
        {
            // Release managed resources
            if (disposing && (components != null))
            {
                // Clearing RootForm first unregisters the form and detaches the Load and Closed
                // handlers before the engine is disposed.
                RootForm = null;
                Engine?.Dispose();
                components.Dispose();
                components = null;
            }
            base.Dispose(disposing);
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Note that any invariants placed in here may NOT hold in other parts of the class.
            // For code that is valid in both class and outside of it, use "ClassInvariant".
        }


        void OnEngineChanged([CanBeNull] UICommandRoutingEngine oldValue)
        {
            EngineChanged?.Invoke(this, EventArgs.Empty);
        }


        void OnRootFormChanged([CanBeNull] Form oldValue)
        {
            // The old form is unhooked before the new one is hooked, so a form change leaves no
            // handlers or map entry behind.
            if (oldValue != null)
            {
                RouterDictionary.RemoveExisting(oldValue);
                oldValue.Load -= RootFormOnActivated;
                oldValue.Closed -= RootFormOnDeactivate;
            }
            if (_rootForm != null)
            {
                _rootForm.Load += RootFormOnActivated;
                _rootForm.Closed += RootFormOnDeactivate;
                RouterDictionary.AddNew(_rootForm, this);
            }
        }


        void RootFormOnActivated([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The engine is built from _rootForm rather than sender, and the previous engine is
            // disposed before the new one is assigned and EngineChanged is raised.
            UICommandRoutingEngine engine = new UICommandRoutingEngine(_rootForm);
            Engine?.Dispose();
            Engine = engine;
        }


        void RootFormOnDeactivate([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Clears the reference only, which raises EngineChanged; afterwards commands yield
            // UICommandResult.None.
            Engine = null;
        }


        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }


        /// <summary>
        /// Changed only through the Engine setter, so EngineChanged fires on each change.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UICommandRoutingEngine _engine;

        /// <summary>
        /// Also the key of this router's entry in RouterDictionary while non-null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Form _rootForm;

        [CanBeNull] // Needed for designer
        System.ComponentModel.IContainer components;

        #endregion

        #region Events

        /// <summary>
        /// Handlers receive the engine's result, or UICommandResult.None when there was no engine.
        /// </summary>
        [DisplayName("Command Executed")]
        [Description("Raised when a command has been executed.")]
        [field: NonSerialized]
        public event EventHandler<UIExecuteCommandEventArgs> CommandExecuted;


        /// <summary>
        /// Raised before the engine runs, even when no engine is present.
        /// </summary>
        [DisplayName("Command Executing")]
        [Description("Raised when a command is about to be executed.")]
        [field: NonSerialized]
        public event EventHandler<UIExecuteCommandEventArgs> CommandExecuting;


        /// <summary>
        /// Raised with EventArgs.Empty; the previous engine is not passed on.
        /// </summary>
        [DisplayName("Engine Changed")]
        [Description("Raised when the associated command routing engine has changed.")]
        [field: NonSerialized]
        public event EventHandler EngineChanged;

        #endregion
    }
}
