using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.EventArgs;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.ObjectModel;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Displays a dialog with various OPC nodes from which the user can select.
    /// </summary>
    /// <remarks>
    /// <para><b>Breaking:</b> The default location has changed. See <see cref="BrowseProperties.Location"/>.</para>
    /// </remarks>
    /// <include file='Include/OpcBrowseDialog.xml' path='OpcBrowseDialog/Documentation/Class/*' />
    /// <example><include file='Include/OpcBrowseDialog.xml' path='OpcBrowseDialog/Examples/Example[@name="BrowseForDataItems"]/Code' /></example>
    [Designable]
    [Description("Displays a dialog with various OPC nodes from which the user can select.")]
    [ToolboxBitmap(typeof(OpcBrowseDialog))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_OpcBrowseDialog))]
    [ComVisible(true)]
    [Guid("DF6649D4-A24A-4AA0-AA62-7FAC59FE2E99")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    // 'OpcBrowseDialog' is 'ComVisible(true)', but derives from 'BrowseDialog' which is not 'ComVisible(true)'. (CA1405)
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class OpcBrowseDialog : BrowseDialog, _OpcBrowseDialog
    {
        /// <summary>
        /// Initializes a new instance of this component.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcBrowseDialog()
        {
            // Construct runs first so the designer container, Mode and the argument objects exist
            // before BrowseSupport is built from them.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of this component with a specified container.
        /// </summary>
        /// <param name="container">
        /// <see cref="T:System.ComponentModel.IContainer"/> representing the
        /// container which will contain this component.
        /// </param>
        /// <remarks>
        /// <para>The constructor registers the new component with the specified
        /// container.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcBrowseDialog([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
            container.Add(this);
            Construct();
        }

        /// <summary>
        /// Browsing mode.
        /// </summary>
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseMode Mode { get; private set; }

        /// <summary>
        /// Inputs for this browsing operation.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains inputs to the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseInputs Inputs { get; private set; }

        /// <summary>
        /// Inputs/Outputs for this browsing operation.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains inputs/outputs to/from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseInputsOutputs InputsOutputs { get; private set; }

        /// <summary>
        /// Outputs for this browsing operation.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains outputs from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseOutputs Outputs { get; private set; }

        /// <summary>
        /// If <c>true</c>, the underlying browseable data for this dialog is being
        /// simulated using the OPC Server Simulation (OPC Core Components).
        /// </summary>
        /// <remarks>
        /// <para>If <c>false</c> (default), the real underlying browseable data
        /// is being used. Note that the server that is being browsed is still the
        /// server configured in <see cref="BrowseProperties.Location"/>
        /// and <see cref="OpcProperties.ServerClass"/> properties.</para>
        /// </remarks>
        [Category("Browsing")]
        [DefaultValue(false)]
        [Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
        public bool Simulated
        {
            // Simulated keeps no state of its own; it reads and writes the BrowseSupport instance.
            get { return this.BrowseSupport.Simulated; }
            set { this.BrowseSupport.Simulated = value; }
        }

        #region Implementation of _OpcBrowseDialog

        /// <summary>
        /// COM clients see the dialog's ToString text through this member.
        /// </summary>
        string _OpcBrowseDialog.DisplayString
        {
            get { return this.ToString(); }
        }

        #endregion

        [NotNull]
        protected OpcBrowseSupport BrowseSupport
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseSupport>();
                return default(OpcBrowseSupport);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
        {
            // Let the predecessor do it's work first
            base.RetrieveResults(browseNodesForm);

            // Get the current node
            OpcBrowseNodeDescriptor currentNodeDescriptor;
            OpcBrowseNodeElement currentNodeElement;
            // The current path becomes one descriptor and one element; the descriptor goes into
            // InputsOutputs and the element into Outputs.
            this.BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out currentNodeDescriptor, out currentNodeElement);
            // Store the outputs
            this.InputsOutputs.CurrentNodeDescriptor = currentNodeDescriptor;
            // Selections are read after the current node, into the existing SelectionDescriptors
            // and SelectionElements collections, so both must already be set.
            this.Outputs.CurrentNodeElement = currentNodeElement;

            // Get the selected nodes
            this.BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, this.InputsOutputs.SelectionDescriptors, this.Outputs.SelectionElements);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void SetupForm(BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            // Let the predecessor do its job first
            base.SetupForm(browseNodesForm, refreshAppearance);

            // Set the form's appearance, if requested
            if (refreshAppearance)
            {
                // The 800x600 base size is scaled by SizeFactor and only applied when a refresh is
                // asked for, so a size the user chose is otherwise kept.
                browseNodesForm.Size = (new Size(800, 600)).Multiply(base.SizeFactor);
            }
            // Cannot go much lower due to Windows OS rendering bug, which displays "SERVER" and "SELECTION" on the button band in a vertical way (at least on 96 DPI)
            browseNodesForm.MinimumSize = new Size(480, 320);
        }

        protected void ResetInputs()
        {
            this.Inputs = OpcBrowseInputs.Default;
        }

        protected bool ShouldSerializeInputs()
        {
            // The designer writes Inputs only when it differs from OpcBrowseInputs.Default;
            // ResetInputs restores that same value.
            return !(this.Inputs == OpcBrowseInputs.Default);
        }

        protected void ResetInputsOutputs()
        {
            this.InputsOutputs = OpcBrowseInputsOutputs.Default;
        }

        protected bool ShouldSerializeInputsOutputs()
        {
            // InputsOutputs follows the same rule, compared with OpcBrowseInputsOutputs.Default.
            return !(this.InputsOutputs == OpcBrowseInputsOutputs.Default);
        }

        protected void ResetMode()
        {
            Mode = OpcBrowseMode.Default;
        }

        protected bool ShouldSerializeMode()
        {
            // Mode follows the same rule, compared with OpcBrowseMode.Default.
            return !(Mode == OpcBrowseMode.Default);
        }

        protected void ResetOutputs()
        {
            this.Outputs = OpcBrowseOutputs.Default;
        }

        protected bool ShouldSerializeOutputs()
        {
            // Outputs follows the same rule, compared with OpcBrowseOutputs.Default.
            return !(this.Outputs == OpcBrowseOutputs.Default);
        }

        private ServerFamilies ServerFamilies
        {
            // This is worked out from Mode and Inputs on every read, so it follows later changes
            // to either.
            get { return OpcBrowseSupport.GetEffectiveServerFamilies(this.Mode, this.Inputs); }
        }

        private void Construct()
        {
            InitializeComponent();
            // Mode and the arguments are set before BrowseSupport is built, because its
            // constructor takes Mode, Inputs and InputsOutputs.
            ResetMode();
            ResetArguments();
            BrowseSupport = new OpcBrowseSupport(Mode, Inputs, InputsOutputs);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ResetMode and ResetArguments in Construct set all four properties, so each is
            // non-null after construction.
            Contract.Invariant(this.Inputs != null);
            Contract.Invariant(this.InputsOutputs != null);
            Contract.Invariant(this.Mode != null);
            Contract.Invariant(this.Outputs != null);
        }

        private void ResetArguments()
        {
            this.Inputs = OpcBrowseInputs.Default;
            this.InputsOutputs = OpcBrowseInputsOutputs.Default;
            this.Outputs = OpcBrowseOutputs.Default;
        }

        #region Windows Form Designer generated code

        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Implementation of _OpcBrowseDialog

        /// <summary>
        /// This forwards to object.GetType so COM clients can read the runtime type.
        /// </summary>
        Type _OpcBrowseDialog.GetType()
        {
            return GetType();
        }

        object _OpcBrowseDialog.Tag
        {
            get { return Tag; }
            set { Tag = value;}
        }

        DialogResult _OpcBrowseDialog.ShowDialog(IWin32Window owner)
        {
            // This forwards to the dialog's own ShowDialog, so COM and .NET callers share one
            // path.
            return ShowDialog(owner);
        }

        #endregion
    }
}
