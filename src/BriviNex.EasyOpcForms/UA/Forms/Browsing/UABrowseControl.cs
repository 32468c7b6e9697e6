using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// OPC-UA browsing control.
    /// </summary>
    [ToolboxBitmap(typeof(UABrowseControl))]
    [Description("A control with various OPC-UA nodes from which the user can select. This control can be " +
        "configured to serve many different purposes.")]
    [ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UABrowseControl : BrowseControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseControl"/> class.
        /// </summary>
        public UABrowseControl()
        {
            // Construct lives in another part of this partial class. It must set _inputs,
            // _inputsOutputs, _mode, Outputs and BrowseSupport_, because the object invariant
            // requires all of them to be non-null once construction is done.
            Construct();
        }

        #region Inputs

        /// <summary>
        /// Inputs to the browsing.
        /// </summary>
        /// <value>
        /// Inputs to the browsing. The value cannot be <c>null</c>.
        /// </value>
        [Browsable(false)]
        [Description("Contains inputs to the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UABrowseInputs Inputs
        {
            get
            {
                // The getter promises a non-null result, which depends on _inputs having been set
                // during construction. The setter below keeps that rule afterwards by refusing
                // null.
                ContractUtils.EnsuresNotNullResult<UABrowseInputs>();

                return _inputs;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected here, and the InvalidValue attribute declares that an
                // ArgumentNullException is the expected outcome for a null value.
                ContractUtils.RequiresNotNull(value, "value");

                _inputs = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseInputs _inputs;

        #endregion

        #region InputsOutputs

        /// <summary>
        /// Inputs/Outputs of the browsing.
        /// </summary>
        /// <value>
        /// The Inputs/Outputs of the browsing. The value cannot be <c>null</c>.
        /// </value>
        [Browsable(false)]
        [Description("Contains inputs/outputs to/from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UABrowseInputsOutputs InputsOutputs
        {
            get
            {
                // The non-null promise rests on the same rule as Inputs, and the setter keeps it
                // by refusing null.
                ContractUtils.EnsuresNotNullResult<UABrowseInputsOutputs>();

                return _inputsOutputs;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _inputsOutputs = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseInputsOutputs _inputsOutputs;

        /// <summary>
        /// Any change to an input property can change what is browseable, so the browseable data is
        /// rebuilt.
        /// </summary>
        private void InputsOnPropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");

            RefreshBrowseable();
        }

        /// <summary>
        /// When the current node descriptor changes from outside, the displayed current path is
        /// recomputed to follow it.
        /// </summary>
        private void InputsOutputsOnCurrentNodeDescriptorChanged(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

            RefreshCurrentPath();
        }

        /// <summary>
        /// When the selection descriptors change from outside, the displayed selected node paths
        /// are recomputed.
        /// </summary>
        private void InputsOutputsOnSelectionDescriptorsChanged(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

            RefreshSelectedNodePaths();
        }

        #endregion InputsOutputs

        #region UABrowseMode

        /// <summary>
        /// Determines the browsing mode.
        /// </summary>
        /// <value>
        /// Determines the browsing mode. The value cannot be <c>null</c>.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public UABrowseMode Mode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseMode>();

                return _mode;
            }
            // The setter is private, so Mode can only be replaced from inside the class, for
            // example by ResetMode. Callers change the mode by editing its contents, which is why
            // the designer serializes it as Content.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                UABrowseMode oldValue = _mode;
                if (ReferenceEquals(oldValue, value))
                    return;
                _mode = value;
                // Construct subscribes the first mode; a replacing mode takes the handler over here.
                if (oldValue != null)
                {
                    oldValue.PropertyChanged -= ModeOnPropertyChanged;
                    _mode.PropertyChanged += ModeOnPropertyChanged;
                    OnModeChange(oldValue);
                    ModeChanged();
                }
            }
        }


        /// <summary>
        /// The designer calls this through its naming convention. It restores the default mode
        /// instance.
        /// </summary>
        private void ResetMode()
        {
            Mode = UABrowseMode.Default;
        }

        /// <summary>
        /// The designer also calls this by convention. It writes Mode to designer code only when it
        /// differs from the default, and that comparison uses the equality of UABrowseMode.
        /// </summary>
        private bool ShouldSerializeMode()
        {
            return Mode != UABrowseMode.Default;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseMode _mode;

        /// <summary>
        /// This returns early while the component is still initializing, so a half-configured
        /// control is not re-browsed. Once initialization is over, any mode change triggers a full
        /// refresh.
        /// </summary>
        private void ModeChanged()
        {
            // Callback during component initialization
            if (Initializing)
                return;

            // Browsing mode has changed, need to re-browse.
            RefreshAll();
        }

        /// <summary>
        /// Any property change on the mode is treated as possibly affecting everything. Appearance
        /// is refreshed first, then identifiers, the browseable data, the current path and the
        /// selection.
        /// </summary>
        private void ModeOnPropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");

            // Display semantics changes?
            RefreshAppearance();

            // Any other changes? To be safe, assume that all else must be refreshed.
            RefreshIdentifiers();
            RefreshBrowseable();
            RefreshCurrentPath();
            RefreshSelectedNodePaths();
        }

        #endregion UABrowseMode

        #region Outputs

        /// <summary>
        /// Contains outputs from the browsing. The value cannot be <c>null</c>.
        /// </summary>
        [Browsable(false)]
        [Description("Contains outputs from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public UABrowseOutputs Outputs { get; private set; }

        /// <summary>
        /// The old value is checked for null but not otherwise used.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnModeChange([NotNull] UABrowseMode oldValue)
        {
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }

        #endregion

        #region _Simulated

        /// <summary>
        /// Determines whether the underlying browseable data for this control will be simulated.
        /// </summary>
        [Category("Browsing")]
        [DefaultValue(false)]
        [Description("Determines whether the underlying browseable data for this control will be simulated.")]
        public bool Simulated
        {
            get
            {
                return _simulated;
            }
            set
            {
                // Capture the previous value before assigning, so the change handler runs only
                // when the value actually flips. Setting the same value twice does nothing.
                bool oldValue = _simulated;
                _simulated = value;
                if (_simulated != oldValue)
                    OnSimulatedChange(oldValue);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnSimulatedChange(bool oldValue)
        {
            // The effective value combines two things: design-time mode always forces simulation,
            // whatever this property says. For example, Simulated = false in the designer still
            // gives true.
            bool oldEffectiveValue = BrowseSupport.Simulated;
            bool newEffectiveValue = LicenseManagerUtilities.InDesigntimeMode() || Simulated;
            BrowseSupport.Simulated = newEffectiveValue;

            // The browseable data is refreshed only if the effective value changed. Toggling
            // Simulated in the designer leaves the effective value true, so nothing is re-browsed.
            if (BrowseSupport.Simulated != oldEffectiveValue)
                RefreshBrowseable();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _simulated;

        #endregion

        #region Overridables

        /// <summary>
        /// Fills the node descriptor and the element with values corresponding to the current selected node.
        /// </summary>
        /// <param name="currentPath">
        /// Path to the current node that will be used to retrieve the values for the dialog inputs/outputs.
        /// </param>
        protected override void RetrieveCurrentNode(System.Collections.Generic.IEnumerable<object> currentPath)
        {
            UABrowseNodeDescriptor currentNodeDescriptor;
            UABrowseNodeElement currentNodeElement;
            // Both outputs come from a single lookup on the given path. The descriptor goes to
            // InputsOutputs, and the element goes to Outputs.
            BrowseSupport.RetrieveNode(currentPath, out currentNodeDescriptor, out currentNodeElement);

            // Assigning the descriptor may raise the CurrentNodeDescriptorChanged handler, which
            // then refreshes the current path.
            InputsOutputs.CurrentNodeDescriptor = currentNodeDescriptor;
            Outputs.CurrentNodeElement = currentNodeElement;
        }

        /// <summary>
        /// Fills selected descriptors and elements with values corresponding to the current selected nodes.
        /// </summary>
        /// <param name="selectedNodePaths">
        /// Paths to the selected nodes. This collection is used to retrieve the values for the dialog inputs/outputs.
        /// </param>
        protected override void RetrieveSelection(
            System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> selectedNodePaths)
        {
            // The existing SelectionDescriptors and SelectionElements collections are passed in to
            // be filled in place; they are not replaced.
            BrowseSupport.RetrieveNodes(selectedNodePaths,
                InputsOutputs.SelectionDescriptors, Outputs.SelectionElements);
        }

        #endregion

        #region Internal Implementation

        [NotNull]
        private UABrowseSupport BrowseSupport
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseSupport>();

                return BrowseSupport_;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                BrowseSupport_ = value;
            }
        }

        /// <summary>
        /// This is the backing field for BrowseSupport. It should only be accessed through the
        /// property, which enforces non-null on both get and set.
        /// </summary>
        [NotNull]
        private UABrowseSupport BrowseSupport_;

        #endregion

        #region Object Invariant

        /// <summary>
        /// This is the Code Contracts object invariant, checked after public members run. Every
        /// state field must stay non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_inputs != null);
            Contract.Invariant(_inputsOutputs != null);
            Contract.Invariant(_mode != null);
            Contract.Invariant(Outputs != null);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its
        /// child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources;
        /// <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose; it is skipped
            // during finalization. The base class still runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // UABrowseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UABrowseControl";
            this.Size = new System.Drawing.Size(450, 300);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
