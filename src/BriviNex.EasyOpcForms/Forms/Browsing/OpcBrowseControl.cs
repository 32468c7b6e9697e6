using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Internal;
namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// A control with various OPC nodes from which the user can select.
    /// This control can be configured to serve many different purposes.
    /// </summary>
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    // Contract test(s)
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    // Class attributes
    [ToolboxBitmap(typeof(OpcBrowseControl))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A control with various OPC nodes from which the user can select. This control can be configured to serve many different purposes.")]
    [ComVisible(false)]
    public sealed partial class OpcBrowseControl
        : BrowseControl
    {
        #region Construction

        /// <summary>
        /// Creates an instance of <see cref="OpcBrowseControl"/>.
        /// </summary>
        /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">Referenced license provider was not granted a license needed to create an instance of this object.</exception>
        public OpcBrowseControl()
        {
            // Construct can throw LicensingException when the Browsing Controls licence option is
            // not granted, so a failed licence check means no usable instance is returned.
            Construct();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains inputs to the browsing.
        /// </summary>
        [Browsable(false)]
        [Description("Contains inputs to the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public OpcBrowseInputs Inputs
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Declares the postcondition that the getter never returns null.
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();
                return _inputs;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected with ArgumentNullException, matching the InvalidValue attribute
                // on the property.
                ContractUtils.RequiresNotNull(value, "value");
                _inputs = value;
            }
        }

        /// <summary>
        /// Contains inputs/outputs to/from the browsing.
        /// </summary>
        [Browsable(false)]
        [Description("Contains inputs/outputs to/from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public OpcBrowseInputsOutputs InputsOutputs
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
                return _inputsOutputs;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _inputsOutputs = value;
            }
        }

        /// <summary>
        /// Determines the browsing mode.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        // ReSharper disable once CommentTypo
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [NotNull]
        public OpcBrowseMode Mode
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Declares the postcondition that Mode is never null; ShouldSerializeMode and
                // ObjectInvariant both rely on this.
                ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
                return _mode;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _mode = value;
            }
        }

        /// <summary>
        /// Contains outputs from the browsing.
        /// </summary>
        [Browsable(false)]
        [Description("Contains outputs from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public OpcBrowseOutputs Outputs
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _outputs; }
            private set
            {
                _outputs = value;
            }
        }

        /// <summary>
        /// Determines whether the underlying browseable data for this control will be simulated.
        /// </summary>
        [Category("Browsing")]
        [DefaultValue(false)]
        [Description("Determines whether the underlying browseable data for this control will be simulated.")]
        public bool Simulated
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _simulated; }
            set
            {
                bool oldValue = _simulated;
                _simulated = value;
                // OnSimulatedChange runs only on a real change, so assigning the same value again
                // does not trigger a refresh.
                if (_simulated != oldValue)
                    OnSimulatedChange(oldValue);
            }
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Gets information about the current node.
        /// </summary>
        /// <param name="currentPath">An enumerable list of nodes forming the path from the root of the tree to the current area of interest.</param>
        protected override void RetrieveCurrentNode(IEnumerable<object> currentPath)
        {
            OpcBrowseNodeDescriptor nodeDescriptor;
            OpcBrowseNodeElement nodeElement;
            // Both the descriptor and the element are filled from the same path, so the
            // input/output and output sides stay consistent.
            BrowseSupport.RetrieveNode(currentPath, out nodeDescriptor, out nodeElement);
            InputsOutputs.CurrentNodeDescriptor = nodeDescriptor;
            Outputs.CurrentNodeElement = nodeElement;
        }

        /// <summary>
        /// Gets information about the current selection.
        /// </summary>
        /// <param name="selectedNodePaths">An enumerable list of enumerable lists of nodes forming the paths from the root of the tree to the selected nodes.</param>
        protected override void RetrieveSelection(IEnumerable<IEnumerable<object>> selectedNodePaths)
        {
            // The descriptor and element collections are passed in and filled in place rather than
            // being replaced.
            BrowseSupport.RetrieveNodes(selectedNodePaths,
                InputsOutputs.SelectionDescriptors, Outputs.SelectionElements);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets or sets a reference to an object supporting browsing.
        /// </summary>
        [NotNull]
        private OpcBrowseSupport BrowseSupport
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseSupport>();
                return (OpcBrowseSupport)base.BrowseSupport;
            }
            set
            {
                // Precondition(s)
                ContractUtils.RequiresNotNull(value, "value");
                base.BrowseSupport = value;
            }
        }

        /// <summary>
        /// Gets the effective server type or types, based on the current browsing mode.
        /// </summary>
        private ServerFamilies ServerFamilies
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return OpcBrowseSupport.GetEffectiveServerFamilies(Mode, Inputs); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fully constructs the control.
        /// </summary>
        /// <exception cref="BriviNex.BaseLib.Licensing.LicensingException">Referenced license provider was not granted a license needed to create an instance of this object.</exception>
        [Throws(typeof(LicensingException))]
        private void Construct()
        {
            // Order matters: Mode and the arguments must be reset before the browse support is
            // created, because its constructor receives Mode, Inputs and InputsOutputs.
            InitializeComponent();
            ResetMode();
            ResetArguments();
            // Construct BrowseSupport (and catch potential exceptions for disposal)
            OpcBrowseSupport localBrowseSupport = null;
            try
            {
                // The browse support is held in a local until every step succeeds, so a licence
                // failure leaves BrowseSupport unassigned and the half-built object is disposed in
                // the catch block.
                localBrowseSupport = new OpcBrowseSupport(LicensingContext.Empty, EasyAEClientSelector.Default,
                    EasyDAClientSelector.Default, Mode, Inputs, InputsOutputs);
                // Design time always forces simulation, so the designer shows simulated data even
                // when Simulated is false.
                localBrowseSupport.Simulated = LicenseManagerUtilities.InDesigntimeMode() || Simulated;
                // The licence is checked after the browse support exists; if it fails, the catch
                // block disposes that support before rethrowing.
                Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                    "BrowsingControls",
                    "Browsing Controls license (for OPC Classic) is not granted. Obtain and install proper license to resolve this error.",
                    "BriviNex.{8B5E2F40}");
            }
            catch (Exception)
            {
                // The null-conditional covers a failure inside the OpcBrowseSupport constructor,
                // where nothing has been assigned yet.
                localBrowseSupport?.Dispose();
                // A bare throw rethrows the original exception with its stack trace, so callers
                // still see the LicensingException.
                throw;
            }
            // Store the browse support
            BrowseSupport = localBrowseSupport;
        }

        private void InputsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        private void InputsOutputsOnCurrentNodeDescriptorChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void InputsOutputsOnSelectionDescriptorsChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void ModeChanged()
        {
            // Refresh whole control, unless the control is still initializing
            if (!Initializing)
                RefreshAll();
        }

        private void ModeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnModeChange([NotNull] OpcBrowseMode oldValue)
        {
            // Precondition(s)
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants require the backing fields to be non-null after construction, so
            // Construct must assign Mode and the inputs before it returns.
            Contract.Invariant(_inputs != null);
            Contract.Invariant(_inputsOutputs != null);
            Contract.Invariant(_mode != null);
            Contract.Invariant(Outputs != null);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnSimulatedChange(bool oldValue)
        {
            // Refresh browseable if simulated has truly changed
            bool original = BrowseSupport.Simulated;
            // The same rule as in Construct: design time always forces simulation, whatever the
            // Simulated property says.
            bool derived = LicenseManagerUtilities.InDesigntimeMode() || Simulated;
            BrowseSupport.Simulated = derived;
            // The browse support is compared with its previous state rather than with oldValue,
            // because at design time toggling Simulated changes nothing and no refresh is needed.
            if (BrowseSupport.Simulated != original)
                RefreshBrowseable();
        }

        /// <summary>Resets all arguments of the browsing to default.</summary>
        private void ResetArguments()
        {
            Inputs = OpcBrowseInputs.Default;
            InputsOutputs = OpcBrowseInputsOutputs.Default;
            Outputs = OpcBrowseOutputs.Default;
        }

        private void ResetMode()
        {
            Mode = OpcBrowseMode.Default;
        }

        private bool ShouldSerializeMode()
        {
            // Mode is written by the designer only when it differs from the default; ResetMode
            // restores that default.
            return (Mode != OpcBrowseMode.Default);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran, so the null check keeps
            // Dispose safe after a constructor failure.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            SuspendLayout();
            // OpcBrowseControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "OpcBrowseControl";
            Size = new Size(450, 300);
            ResumeLayout(false);
        }

        #endregion

        #region Private variables

        private OpcBrowseOutputs _outputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OpcBrowseInputs _inputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OpcBrowseInputsOutputs _inputsOutputs;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OpcBrowseMode _mode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _simulated;

        [CanBeNull]
        private IContainer components;

        #endregion
    }
}
