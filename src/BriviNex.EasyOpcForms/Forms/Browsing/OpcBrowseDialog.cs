using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Forms.Implementation;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.Forms.Browsing
{
	/// <summary>
	/// Displays a dialog with various OPC nodes from which the user can select.
	/// </summary>
	/// <remarks>
	/// <para>With a COM interface, this wrapper acts as
	/// the default interface for <c>EasyOpcBrowseDialog</c> ProgID/CLSID.</para>
	/// </remarks>
	[CLSCompliant(true)]
	[Guid("DF6649D4-A24A-4AA0-AA62-7FAC59FE2E99")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._OpcBrowseDialog))]
	[ComVisible(true)]
	[Description("Displays a dialog with various OPC nodes from which the user can select.")]
	[GeneratedTestCategory("OpcClassic")]
	[ToolboxBitmap(typeof(OpcBrowseDialog))]
	[ToolboxItem("BriviNex.EasyOpc.Toolbox.FormsToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[LicenseProvider(typeof(EasyOpcLicenseProvider))]
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class OpcBrowseDialog : BrowseDialog, ComTypes._OpcBrowseDialog
	{
		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseDialog()
		{
			// Under COM activation the licensing context records the COM interface type, and
			// RunDialog checks for that type to require the extra COM license option.
			if (BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
				((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(ComTypes._OpcBrowseDialog));

			// Runs only in this constructor, after the licensing context is set, so the properties
			// and browse support exist before the dialog is used.
			Construct();
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OpcBrowseDialog([NotNull] IContainer container)
		  : base()
		{
			// A null container is rejected, as the NotNull annotation declares.
			ContractUtils.RequiresNotNull(container, nameof(container));
			// Construct runs before container.Add, so the container only sees a fully initialized component.
			Construct();
			container.Add(this);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The selector of the OPC-A&amp;E client object that is used for the dialog operations.
		/// </summary>
		[Category("Browsing")]
		[Description("The selector of the OPC-A&E client object that is used for the dialog operations.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotNull]
		public EasyAEClientSelector AEClientSelector
		{
			get { return _aeClientSelector; }
			set
			{
				ContractUtils.RequiresNotNull(value, nameof(value));
				_aeClientSelector = value;
				// Forwarded to the browse support, which obtains the client from it on each browse.
				BrowseSupport.AEClientSelector = value;
			}
		}

		/// <summary>
		/// The selector of the OPC-DA client object that is used for the dialog operations.
		/// </summary>
		[Category("Browsing")]
		[Description("The selector of the OPC-DA client object that is used for the dialog operations.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotNull]
		public EasyDAClientSelector DAClientSelector
		{
			get { return _daClientSelector; }
			set
			{
				ContractUtils.RequiresNotNull(value, nameof(value));
				_daClientSelector = value;
				BrowseSupport.DAClientSelector = value;
			}
		}

		/// <summary>
		/// Gets browsing mode settings.
		/// </summary>
		[Category("Browsing")]
		[Description("Determines the browsing mode.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public OpcBrowseMode Mode
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets browsing input settings.
		/// </summary>
		[Category("Browsing")]
		[Description("Contains inputs to the browsing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public OpcBrowseInputs Inputs
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets inputs/outputs of the browsing.
		/// </summary>
		[Category("Browsing")]
		[Description("Contains inputs/outputs to/from the browsing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public OpcBrowseInputsOutputs InputsOutputs
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets browsing output settings.
		/// </summary>
		[Category("Browsing")]
		[Description("Contains outputs from the browsing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		public OpcBrowseOutputs Outputs
		{
			get;
			private set;
		}

		/// <summary>
		/// Determines whether the underlying browseable data for this dialog
		/// will be simulated or will be real.
		/// </summary>
		[Category("Browsing")]
		[Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
		[DefaultValue(false)]
		public bool Simulated
		{
			get
			{
				// The flag is held by the browse support, not by the dialog; the designer default
				// is false.
				return BrowseSupport.Simulated;
			}
			set
			{
				BrowseSupport.Simulated = value;
			}
		}

		#endregion

		#region ComTypes._OpcBrowseDialog ... Interface for ComVisible (tlbexp.exe) COM Interop

		/// <summary>Returns a <c>String</c> representation of the object instance.</summary>
		string ComTypes._OpcBrowseDialog.DisplayString { get { return ToString(); } }
		#endregion

		#region Protected Methods

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
		{
			// The base results are taken first, then the current node and the selection are read
			// from the same form.
			base.RetrieveResults(browseNodesForm);

			// The current path yields both a descriptor and an element; the descriptor goes to
			// InputsOutputs and the element to Outputs.
			BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out OpcBrowseNodeDescriptor nodeDescriptor,
				out OpcBrowseNodeElement nodeElement);
			InputsOutputs.CurrentNodeDescriptor = nodeDescriptor;
			Outputs.CurrentNodeElement = nodeElement;
			// The selected paths fill the selection collections already held by InputsOutputs and
			// Outputs, rather than replacing those objects.
			BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, InputsOutputs.SelectionDescriptors,
				Outputs.SelectionElements);
		}

		/// <summary>Validates the license and displays the dialog.</summary>
		/// <param name="hwndOwner">The window handle (HWND) that owns the dialog.</param>
		/// <returns>The dialog result.</returns>
		protected override bool RunDialog(IntPtr hwndOwner)
		{
			// When activated through COM, validate the license for the COM interface
			if (((ILicensingContextHolder)this).Context.ContextTypes.Contains(typeof(ComTypes._OpcBrowseDialog)))
				if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner), () => Easy.Internal.EasyOpcCapabilities.Current.ValidateLicenseOption(
						this.GetStaticType(), this, "ComInterface", "License for COM interface is not granted. Obtain and install proper license to resolve this error.", "BriviNex.{4F0C9D21}")))
					return false;
			// This check applies to every caller, COM or not, and uses the same licensing context,
			// so a COM caller must pass both checks.
			if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner), () => Globals.LicensingForBrowsingDialogs.ValidateLicense(this,
					((ILicensingContextHolder)this).Context)))
				return false;

			// The base dialog is shown only once both license checks pass; a failed check returns
			// false without showing anything.
			return base.RunDialog(hwndOwner);
		}

		/// <summary>
		/// Displays the dialog that browses with the given OPC clients (instead of those obtained from the client
		/// selectors).
		/// </summary>
		internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyAEClient aeClient, [NotNull] IEasyDAClient daClient)
		{
			bool simulated = BrowseSupport.Simulated;
			BrowseSupport = new OpcBrowseSupport(() => aeClient, () => daClient, Mode, Inputs, InputsOutputs) { Simulated = simulated };
			return base.RunDialog(hwndOwner);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void SetupForm(BrowseNodesForm browseNodesForm, bool refreshAppearance)
		{
			base.SetupForm(browseNodesForm, refreshAppearance);

			// The size is reset only when the appearance is refreshed, so otherwise the form keeps
			// its current size; the 800 x 600 base is scaled by SizeFactor.
			if (refreshAppearance)
				browseNodesForm.Size = new Size(800, 600).Multiply(SizeFactor);
			// The minimum size is applied on every setup and is not scaled by SizeFactor.
			browseNodesForm.MinimumSize = new Size(480, 320);
		}

		#endregion

		#region Private Properties

		[NotNull]
		private new OpcBrowseSupport BrowseSupport
		{
			// Construct is the only place that assigns the browse support, and it always assigns an
			// OpcBrowseSupport, so this cast holds.
			get { return (OpcBrowseSupport)base.BrowseSupport; }
			set
			{
				// Assigning null is rejected by the contract.
				ContractUtils.RequiresNotNull(value, nameof(value));
				base.BrowseSupport = value;
			}
		}

		[NotNull]
		private EasyAEClientSelector _aeClientSelector = EasyAEClientSelector.Default;

		[NotNull]
		private EasyDAClientSelector _daClientSelector = EasyDAClientSelector.Default;

		private ServerFamilies ServerFamilies
		{
			// Recomputed on each read from the current Mode and Inputs, so it follows any change
			// to either.
			get { return OpcBrowseSupport.GetEffectiveServerFamilies(Mode, Inputs); }
		}
		#endregion

		#region Private Methods

#pragma warning disable CC0091 // Use static method
		private void Construct()
		{
			InitializeComponent();
			// Mode must be reset before BrowseSupport is built, because the browse support is
			// constructed from it.
			ResetMode();
			// Inputs and InputsOutputs must also exist before BrowseSupport is built, since both
			// are passed to it.
			ResetArguments();
			// The client selectors are read from their fields, because the property setters forward to the
			// browse support, which does not exist yet.
			BrowseSupport = new OpcBrowseSupport(this.GetLicensingContext(), _aeClientSelector, _daClientSelector, Mode, Inputs,
				InputsOutputs);
		}
#pragma warning restore CC0091 // Use static method

		/// <summary>
		/// These invariants require all four settings objects to be non-null; the Reset methods
		/// only ever assign the non-null-contracted Default values.
		/// </summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(Inputs != null);
			Contract.Invariant(InputsOutputs != null);
			Contract.Invariant(Mode != null);
			Contract.Invariant(Outputs != null);
		}

		/// <summary>Resets all arguments of the method call to default.</summary>
		private void ResetArguments()
		{
			Inputs = OpcBrowseInputs.Default;
			InputsOutputs = OpcBrowseInputsOutputs.Default;
			Outputs = OpcBrowseOutputs.Default;
		}

		/// <summary>Resets the <c>Inputs</c> property to the default value.</summary>
		private void ResetInputs()
		{
			// Reset assigns the shared Default so that ShouldSerializeInputs then reports false.
			Inputs = OpcBrowseInputs.Default;
		}

		/// <summary>Determines whether the <c>Inputs</c> property should be persisted.</summary>
		private bool ShouldSerializeInputs()
		{
			// The designer persists Inputs only when it differs from the shared Default instance;
			// the other ShouldSerialize methods follow the same rule.
			return Inputs != OpcBrowseInputs.Default;
		}

		/// <summary>Resets the <c>InputsOutputs</c> property to the default value.</summary>
		private void ResetInputsOutputs()
		{
			InputsOutputs = OpcBrowseInputsOutputs.Default;
		}

		/// <summary>Determines whether the <c>InputsOutputs</c> property should be persisted.</summary>
		private bool ShouldSerializeInputsOutputs()
		{
			return InputsOutputs != OpcBrowseInputsOutputs.Default;
		}

		/// <summary>Resets the <c>Mode</c> property to the default value.</summary>
		private void ResetMode()
		{
			Mode = OpcBrowseMode.Default;
		}

		/// <summary>Determines whether the <c>Mode</c> property should be persisted.</summary>
		private bool ShouldSerializeMode()
		{
			return Mode != OpcBrowseMode.Default;
		}

		/// <summary>Resets the <c>Outputs</c> property to the default value.</summary>
		private void ResetOutputs()
		{
			Outputs = OpcBrowseOutputs.Default;
		}

		/// <summary>Determines whether the <c>Outputs</c> property should be persisted.</summary>
		private bool ShouldSerializeOutputs()
		{
			return Outputs != OpcBrowseOutputs.Default;
		}
		#endregion

		#region private System.ComponentModel.IContainer components
		[CanBeNull]
		[SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region System.Type GetType name hiding (for COM interface)

		/// <summary>
		/// Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		/// The <see cref="System.Type"/> instance that represents the exact runtime type of the current instance.
		/// </returns>
		Type ComTypes._OpcBrowseDialog.GetType()
		{
			// COM clients see this through the interface; it returns the exact runtime type, as
			// Object.GetType does.
			return base.GetType();
		}

		#endregion System.Type GetType name hiding (for COM interface)

		#region Added by COM typelib

		Object ComTypes._OpcBrowseDialog.Tag
		{
			get
			{
				// COM access to Tag reads and writes the same Tag that .NET callers use.
				return this.Tag;
			}
			set
			{
				this.Tag = value;
			}
		}

		DialogResult ComTypes._OpcBrowseDialog.ShowDialog(IWin32Window owner)
		{
			// The COM entry point forwards to the ordinary ShowDialog, so the license checks in
			// RunDialog still apply.
			return ShowDialog(owner);
		}

		#endregion Added by COM typelib
	}
}
