using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// OPC-UA browsing dialog. This dialog displays a list of OPC-UA nodes (elements) from which the user can select.
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(UABrowseDialog))]
    [Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
    [ComVisible(true), Guid("D5E91058-41DF-40D9-8DCC-795F166D0311")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseDialog))]
    [CLSCompliant(true)]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class UABrowseDialog : BrowseDialog, _UABrowseDialog, ISupportInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseDialog"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseDialog()
        {
            // Only when the instance was created through COM is it tagged with the COM interface
            // type in its licensing context. RunDialog later uses that tag to demand the COM
            // licence option.
            if (Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_UABrowseDialog));
            }
            // Construct is defined in another part of this class and must initialize every field
            // the object invariant checks.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseDialog"/> class and registers the instance in the specified container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseDialog([NotNull] IContainer container)
        {
            // This overload validates its argument, calls Construct to set the fields the invariant
            // requires, and adds the instance to the container.
            ContractUtils.RequiresNotNull(container, "container");
            Construct();
            container.Add(this);
        }

        #region Mode

        /// <summary>
        /// Determines the browsing mode.
        /// </summary>
        [Category("Browsing")]
        [Description("Determines the browsing mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public UABrowseMode Mode
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                return _mode;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _mode = value;
            }
        }

        /// <summary>
        /// The designer calls this by convention. Because the setter is private, Mode can be
        /// replaced only through this method or from inside the class.
        /// </summary>
        private void ResetMode()
        {
            Mode = UABrowseMode.Default;
        }

        /// <summary>
        /// Mode is written to designer code only when it differs from the default instance.
        /// </summary>
        private bool ShouldSerializeMode()
        {
            return Mode != UABrowseMode.Default;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseMode _mode;
        #endregion Mode

        #region Inputs

        /// <summary>
        /// Contains inputs to the browsing.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains inputs to the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public UABrowseInputs Inputs
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                return _inputs;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _inputs = value;
            }
        }

        /// <summary>
        /// This restores the default inputs. It is called by the designer and paired with
        /// ShouldSerializeInputs below.
        /// </summary>
        private void ResetInputs()
        {
            Inputs = UABrowseInputs.Default;
        }

        private bool ShouldSerializeInputs()
        {
            return Inputs != UABrowseInputs.Default;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseInputs _inputs;
        #endregion Inputs

        #region InputsOutputs

        /// <summary>
        /// Contains inputs/outputs to/from the browsing.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains inputs/outputs to/from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public UABrowseInputsOutputs InputsOutputs
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                return _inputsOutputs;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _inputsOutputs = value;
            }
        }

        /// <summary>
        /// This restores the default inputs/outputs, following the same designer convention as
        /// Inputs.
        /// </summary>
        private void ResetInputsOutputs()
        {
            InputsOutputs = UABrowseInputsOutputs.Default;
        }

        private bool ShouldSerializeInputsOutputs()
        {
            return InputsOutputs != UABrowseInputsOutputs.Default;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseInputsOutputs _inputsOutputs;
        #endregion InputsOutputs

        #region Outputs

        /// <summary>
        /// Contains outputs from the browsing.
        /// </summary>
        [Category("Browsing")]
        [Description("Contains outputs from the browsing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public UABrowseOutputs Outputs
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                return _outputs;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");

                _outputs = value;
            }
        }

        /// <summary>
        /// Outputs are not designer-serialized, because they are Hidden and NonSerialized, but
        /// Reset still restores their default.
        /// </summary>
        private void ResetOutputs()
        {
            Outputs = UABrowseOutputs.Default;
        }

        private bool ShouldSerializeOutputs()
        {
            return Outputs != UABrowseOutputs.Default;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NonSerialized]
        [NotNull]
        private UABrowseOutputs _outputs;
        #endregion Outputs

        #region Reset

        /// <summary>
        /// Resets instance state.
        /// </summary>
        public override void Reset()
        {
            // Reset restores every argument through ResetArguments; it clears no other dialog
            // state.
            ResetArguments();
        }
        #endregion Reset

        #region ISupportInitialize Members

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            // BeginInit resets all arguments so that designer-generated code starts from the
            // defaults before it applies its own values. EndInit has nothing to finish.
            Reset();
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
        }

        #endregion ISupportInitialize Members

        #region IDialog COM Interface Implementation

        /// <summary>
        /// COM clients get the object's ToString text as the display string.
        /// </summary>
        string _UABrowseDialog.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        #endregion IDialog COM Interface Implementation

        #region Overridables

        /// <summary>
        /// This method is called after the Dialog OK button has been pressed and the associated Dialog has been closed.
        /// It should fill the results into result arguments.
        /// </summary>
        /// <param name="browseNodesForm">The form containing prepared browse control.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
        {
            // The base implementation runs first. After that, the current node and the selection
            // are read from the closed form.
            base.RetrieveResults(browseNodesForm);

            UABrowseNodeDescriptor currentNodeDescriptor;
            UABrowseNodeElement currentNodeElement;
            // The current node is resolved from the form's CurrentPath. Its descriptor goes to
            // InputsOutputs and its element to Outputs.
            BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out currentNodeDescriptor, out currentNodeElement);

            InputsOutputs.CurrentNodeDescriptor = currentNodeDescriptor;
            Outputs.CurrentNodeElement = currentNodeElement;

            // The selection collections are filled in place from the form's selected paths.
            BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths,
                InputsOutputs.SelectionDescriptors, Outputs.SelectionElements);
        }

        /// <summary>
        /// Displays a form with various UA nodes from which the user can select.
        /// </summary>
        /// <param name="hwndOwner">Handle representing the window that is the owner of the dialog box.</param>
        /// <returns>
        /// <b>true</b> if the dialog box was run successfully; otherwise, <b>false</b>.
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The COM licence option is checked only for instances tagged as COM-activated in the
            // constructor. If that check fails, the dialog is not shown and the method returns
            // false.
            if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(_UABrowseDialog)) &&
                !Utilities.PerformLicensedAction(
                () => EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                    "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.")))
            {
                return false;
            }

            // The general browsing-dialog licence is always checked, using this instance's
            // licensing context. If it fails, the method returns false without showing anything.
            if (!Utilities.PerformLicensedAction(
                () => BriviNex.EasyOpc.Forms.Internal.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder)this).Context)))
                    return false;

            return base.RunDialog(hwndOwner);
        }

        /// <summary>
        /// Sets up the browse control so that it is ready to be shown in the dialog.
        /// </summary>
        /// <param name="browseNodesForm">The form containing the browse control.</param>
        /// <param name="refreshAppearance">
        /// If <b>true</b>, items like <c>Caption</c>/<c>Title</c>, control size etc. will be set from this component.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void SetupForm(BrowseNodesForm browseNodesForm, bool refreshAppearance)
        {
            base.SetupForm(browseNodesForm, refreshAppearance);
            // The size is set only when appearance is being refreshed, scaled by SizeFactor; for
            // example, a factor of 1.5 gives 1200×600×1.5 = 1200×900. The minimum size is always
            // set, so a user-resized form keeps its size.
            if (refreshAppearance)
                browseNodesForm.Size = new Size(800, 600).Multiply(SizeFactor);
            browseNodesForm.MinimumSize = new Size(480, 320);
        }

        #endregion

        #region _Simulated

        /// <summary>
        /// Determines whether the underlying browseable data for this dialog will be simulated.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the browseable data will be simulated, <b>false</b> otherwise (default).
        /// </returns>
        [Category("Browsing")]
        [DefaultValue(false)]
        [Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
        public bool Simulated
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                // Unlike the control, the dialog does not add design-time forcing. The value
                // passes straight through to BrowseSupport.
                return BrowseSupport.Simulated;
            }
            set
            {
                BrowseSupport.Simulated = value;
            }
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

        [NotNull]
        private UABrowseSupport BrowseSupport_;

        #endregion

        #region Object Invariant

        /// <summary>
        /// These are the Code Contracts invariants for the four state fields. Construct must
        /// establish them.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_inputs != null);
            Contract.Invariant(_inputsOutputs != null);
            Contract.Invariant(_mode != null);
            Contract.Invariant(_outputs != null);
        }

        #endregion

        #region DisposableObject Members

        /// <summary>
        /// Releases the unmanaged resources used by the component and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only
        /// unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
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
        }

        #endregion

        #region COM Interface Entries

        /// <summary>
        /// The explicit COM interface entries delegate to base members, so COM clients reach the
        /// same GetType, Tag and ShowDialog behavior that managed callers get.
        /// </summary>
        Type _UABrowseDialog.GetType()
        {
            return base.GetType();
        }

        object _UABrowseDialog.Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        DialogResult _UABrowseDialog.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }
        #endregion
    }
}
