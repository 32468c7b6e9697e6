using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
	/// <summary>
	/// Displays a dialog with various OPC-UA nodes (elements) from which the user can select.
	/// </summary>
	[Serializable]
	[Description("Displays a dialog with various OPC-UA nodes (elements) from which the user can select.")]
	[DisplayName("OPC-UA Browse Dialog")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_UABrowseDialog))]
	[ComVisible(true)]
	[CLSCompliant(true)]
	[ToolboxBitmap(typeof(UABrowseDialog))]
	[Designable]
	[Guid("D5E91058-41DF-40D9-8DCC-795F166D0311")]
	[GeneratedTestCategory("OpcUA")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class UABrowseDialog: BrowseDialog, _UABrowseDialog, ISupportInitialize
	{
		/// <summary>
		/// Constructs a new instance of the component.
		/// </summary>
		/// <seealso cref="BrowseDialog.Reset"/>
		public UABrowseDialog()
		{
			// Only COM activation adds _UABrowseDialog to the licensing context. RunDialog checks
			// for that type to require the "ComInterface" license option, so dialogs created from
			// .NET code skip that check.
			if (BriviNex.BaseLib.Runtime.InteropServices.Internal.Globals.ActivatedByCom(1))
				((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(
					typeof(_UABrowseDialog));
			// The licensing context must be set before Construct, because Construct passes it to
			// the new UABrowseSupport.
			Construct();
		}

		/// <summary>
		/// Constructs a new instance of the component and adds it to a specified container.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <seealso cref="BrowseDialog.Reset"/>
		public UABrowseDialog(
			[NotNull] IContainer container)
		{
			Always.RequiresNotNull(container, nameof(container));

			// Construct runs before container.Add, so the container only ever sees a fully
			// initialized component. A null container throws before anything is built.
			Construct();
			container.Add(this);
		}

		/// <summary>
		/// The initial value for the <see cref="ClientSelector"/> property.
		/// Set to <see cref="EasyUAClientSelector.Default"/>.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static readonly EasyUAClientSelector
			// ReSharper disable once MergeIntoStaticConstructor
			InitialClientSelector = EasyUAClientSelector.Default;

		[SecuritySafeCritical]
		static UABrowseDialog()
		{
			// Static field initializers run before this body, so InitialClientSelector already
			// exists when the configuration section named after this type binds its ClientSelector
			// entry onto it. Every instance built afterwards starts from the configured selector.
			StaticHost.GetConfiguration().GetSectionNonNull(typeof(UABrowseDialog).FullName ?? "").SafeBind(nameof(ClientSelector), InitialClientSelector);
		}

		/// <summary>
		/// The selector of the client object that is used for the dialog operations.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The selector of the client object that is used for the dialog operations.")]
		[DisplayName("Client Selector")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public EasyUAClientSelector ClientSelector
		{
			get
			{
				return _clientSelector;
			}
			set
			{
				// A null selector is rejected before anything changes.
				Always.RequiresNotNull(value, nameof(value));

				EasyUAClientSelector oldValue = _clientSelector;
				_clientSelector = value;
				// The selector is forwarded to BrowseSupport only when a different instance is
				// assigned. Assigning the same instance again does nothing.
				if (!ReferenceEquals(_clientSelector, oldValue))
					BrowseSupport.ClientSelector = _clientSelector;
			}
		}

		/// <summary>
		/// The browsing mode.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Determines the browsing mode.")]
		[DisplayName("Mode")]
		[Category("Browsing")]
		public UABrowseMode Mode
		{ [Pure] get { return _mode; } private set { _mode = value; } }

		/// <summary>
		/// Contains inputs to the browsing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Contains inputs to the browsing.")]
		[DisplayName("Inputs")]
		[Category("Browsing")]
		public UABrowseInputs Inputs
		{ [Pure] get { return _inputs; } private set { _inputs = value; } }

		/// <summary>
		/// Contains inputs/outputs to/from the browsing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Contains inputs/outputs to/from the browsing.")]
		[DisplayName("Inputs/Outputs")]
		[Category("Browsing")]
		public UABrowseInputsOutputs InputsOutputs
		{ [Pure] get { return _inputsOutputs; } private set { _inputsOutputs = value; } }

		/// <summary>
		/// Contains outputs from the browsing.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Contains outputs from the browsing.")]
		[DisplayName("Outputs")]
		[Category("Browsing")]
		public UABrowseOutputs Outputs
		{ [Pure] get { return _outputs; } private set { _outputs = value; } }

		/// <summary>
		/// Determines whether the underlying browseable data for this dialog will be simulated.
		/// </summary>
		[Description("Determines whether the underlying browseable data for this dialog will be simulated.")]
		[DisplayName("Simulated")]
		[Category("Browsing")]
		[DefaultValue(false)]
		public bool Simulated
		{ [Pure] get { return BrowseSupport.Simulated; } set { BrowseSupport.Simulated = value; } }

		/// <summary>
		/// Resets the dialog to its default state.
		/// </summary>
		public override void Reset()
		{
			// Only Inputs, InputsOutputs and Outputs are reset. Mode, ClientSelector and Simulated
			// keep their values.
			ResetArguments();
		}

		#region ISupportInitialize Members

		public void BeginInit()
		{
			// The designer calls BeginInit before applying persisted values, so those values are
			// applied on top of default arguments.
			Reset();
		}

		public void EndInit()
		{
		}

		#endregion ISupportInitialize Members

		#region _UABrowseDialog Members

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UABrowseDialog.DisplayString
		{
			// COM clients get the ToString text through this member.
			get { return ToString(); }
		}

		/// <summary>
		/// The interface's ShowDialog forwards to the base implementation, which goes through
		/// RunDialog and its license checks.
		/// </summary>
		DialogResult _UABrowseDialog.ShowDialog(IWin32Window owner)
		{
			return base.ShowDialog(owner);
		}

		#endregion _UABrowseDialog Members

		/// <summary>
		/// Retrieves the newly made selection from the dialog.
		/// </summary>
		/// <param name="browseNodesForm">The Windows form that implements the browsing dialog.</param>
		protected override void RetrieveResults(BrowseNodesForm browseNodesForm)
		{
			// The base class collects its results first. The node data below is then read from the
			// same form.
			base.RetrieveResults(browseNodesForm);

			UABrowseNodeDescriptor? nodeDescriptor;
			UABrowseNodeElement? nodeElement;
			BrowseSupport.RetrieveNode(browseNodesForm.CurrentPath, out nodeDescriptor, out nodeElement);
			// The current node is split in two: its descriptor goes into InputsOutputs, so it can
			// seed the next browse, and its element goes into Outputs.
			InputsOutputs.CurrentNodeDescriptor = nodeDescriptor;
			Outputs.CurrentNodeElement = nodeElement;

			// The selected node paths are written into the existing SelectionDescriptors and
			// SelectionElements collections rather than into new ones.
			BrowseSupport.RetrieveNodes(browseNodesForm.SelectedNodePaths, InputsOutputs.SelectionDescriptors, Outputs.SelectionElements);
		}

		/// <summary>
		/// Runs the dialog.
		/// </summary>
		/// <param name="hwndOwner">The handle of the owning window.</param>
		/// <returns><c>True</c> if the user presses the OK button, <c>false</c> otherwise.</returns>
		protected override bool RunDialog(IntPtr hwndOwner)
		{

			// This runs first and only for COM-activated instances. A failure returns false before
			// the general browsing license is checked.
			if (((ILicensingContextHolder) this).Context.ContextTypes.Contains(typeof(_UABrowseDialog)))
			{
				if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner),
					() => EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ComInterface",
						"License for COM interface is not granted. Obtain and install proper license to resolve this error.",
						"BriviNex.{DA800FE1}")))
				{
					return false;
				}
			}

			// Both license checks have to pass before base.RunDialog shows the form. A failure
			// returns false, as if the user had cancelled.
			if (!CommonUtilities.PerformLicensedAction(Win32Window.FromIntPtr(hwndOwner),
					() => BriviNex.EasyOpc.Forms.Implementation.Globals.LicensingForBrowsingDialogs.ValidateLicense(this, ((ILicensingContextHolder) this).Context)))
			{
				return false;
			}

			return base.RunDialog(hwndOwner);
		}

		/// <summary>
		/// Displays the dialog that browses with the given OPC UA client (instead of the one obtained from the client
		/// selector).
		/// </summary>
		internal bool RunDialog(IntPtr hwndOwner, [NotNull] IEasyUAClient client)
		{
			bool simulated = BrowseSupport.Simulated;
			BrowseSupport = new UABrowseSupport(() => client, Mode, Inputs, InputsOutputs) { Simulated = simulated };
			return base.RunDialog(hwndOwner);
		}

		/// <summary>
		/// Prepares the Windows form that implements the actual browsing dialog.
		/// </summary>
		/// <param name="browseNodesForm">The Windows form that implements the browsing dialog.</param>
		/// <param name="refreshAppearance">True if the appearance of the dialog should be refreshed.</param>
		protected override void SetupForm(BrowseNodesForm browseNodesForm, bool refreshAppearance)
		{
			base.SetupForm(browseNodesForm, refreshAppearance);

			if (refreshAppearance)
			{
				// The scaled default size is applied only when the appearance is refreshed, so a
				// size the form already has is kept otherwise. A SizeFactor of 1.25 gives 1000 x
				// 600 scaled to 1000 x 750.
				browseNodesForm.Size = new System.Drawing.Size(800, 600).Multiply(SizeFactor);
			}
			// The minimum size is set on every setup and is not scaled by SizeFactor.
			browseNodesForm.MinimumSize = new System.Drawing.Size(480, 320);
		}

		/// <summary>
		/// The backing <see cref="UABrowseSupport"/> object.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowseSupport BrowseSupport
		{
			// Construct is the only place that assigns BrowseSupport, and it always assigns a
			// UABrowseSupport, so this cast holds.
			get { return (UABrowseSupport) base.BrowseSupport; }
			set { base.BrowseSupport = value; }
		}

		/// <summary>
		/// Implements the constructor.
		/// </summary>
		private void Construct()
		{
			InitializeComponent();

			// Set the property values.
			_clientSelector = InitialClientSelector;
			ResetMode();
			ResetArguments();

			// This is created last because it takes the current ClientSelector, Mode, Inputs and
			// InputsOutputs. ClientSelector is written to its field above rather than through the
			// property, because the setter forwards to BrowseSupport, which does not exist yet.
			BrowseSupport = new UABrowseSupport(this.GetLicensingContext(), ClientSelector, Mode, Inputs, InputsOutputs);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Resets all arguments to the default state.
		/// </summary>
		private void ResetArguments()
		{
			// The Reset and ShouldSerialize methods below pair with the public properties by name,
			// and the designer uses them to decide what to persist. A property is written only
			// when it differs from its Default.
			Inputs = UABrowseInputs.Default;
			InputsOutputs = UABrowseInputsOutputs.Default;
			// Outputs are results of a run. The property is hidden from designer serialization and
			// its field is NonSerialized, so they are never persisted.
			Outputs = UABrowseOutputs.Default;
		}

		/// <summary>
		/// Resets the <see cref="ClientSelector"/> property to its initial value.
		/// </summary>
		private void ResetClientSelector()
		{
			// This resets to EasyUAClientSelector.Default, whereas Construct starts from
			// InitialClientSelector, which may carry configured values.
			ClientSelector = EasyUAClientSelector.Default;
		}

		/// <summary>
		/// Determines whether the <see cref="ClientSelector"/> property should be persisted.
		/// </summary>
		/// <returns><c>True</c> if the property should be persisted (when it is not equal to its initial value), <c>false</c> otherwise.</returns>
		private bool ShouldSerializeClientSelector()
		{
			return ClientSelector != EasyUAClientSelector.Default;
		}

		/// <summary>
		/// Resets the <see cref="Inputs"/> property to its initial value.
		/// </summary>
		private void ResetInputs()
		{
			Inputs = UABrowseInputs.Default;
		}

		/// <summary>
		/// Determines whether the <see cref="Inputs"/> property should be persisted.
		/// </summary>
		/// <returns><c>True</c> if the property should be persisted (when it is not equal to its initial value), <c>false</c> otherwise.</returns>
		private bool ShouldSerializeInputs()
		{
			return Inputs != UABrowseInputs.Default;
		}

		/// <summary>
		/// Resets the <see cref="InputsOutputs"/> property to its initial value.
		/// </summary>
		private void ResetInputsOutputs()
		{
			InputsOutputs = UABrowseInputsOutputs.Default;
		}

		/// <summary>
		/// Determines whether the <see cref="InputsOutputs"/> property should be persisted.
		/// </summary>
		/// <returns><c>True</c> if the property should be persisted (when it is not equal to its initial value), <c>false</c> otherwise.</returns>
		private bool ShouldSerializeInputsOutputs()
		{
			return InputsOutputs != UABrowseInputsOutputs.Default;
		}

		/// <summary>
		/// Resets the <see cref="Mode"/> property to its initial value.
		/// </summary>
		private void ResetMode()
		{
			Mode = UABrowseMode.Default;
		}

		/// <summary>
		/// Determines whether the <see cref="Mode"/> property should be persisted.
		/// </summary>
		/// <returns><c>True</c> if the property should be persisted (when it is not equal to its initial value), <c>false</c> otherwise.</returns>
		private bool ShouldSerializeMode()
		{
			return Mode != UABrowseMode.Default;
		}

		/// <summary>
		/// Resets the <see cref="Outputs"/> property to its initial value.
		/// </summary>
		private void ResetOutputs()
		{
			Outputs = UABrowseOutputs.Default;
		}

		/// <summary>
		/// Determines whether the <see cref="Outputs"/> property should be persisted.
		/// </summary>
		/// <returns><c>True</c> if the property should be persisted (when it is not equal to its initial value), <c>false</c> otherwise.</returns>
		private bool ShouldSerializeOutputs()
		{
			return Outputs != UABrowseOutputs.Default;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the component and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources. </param>
		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent and holds the components owned by this
			// dialog. They are disposed before the base class releases its own resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Implements part of the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
		}

		#region _UABrowseDialog Members

		/// <summary>
		/// This gives COM callers the runtime type through the default interface.
		/// </summary>
		System.Type _UABrowseDialog.GetType()
		{
			return base.GetType();
		}

		object? _UABrowseDialog.Tag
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

		#endregion _UABrowseDialog Members

		/// <summary>
		/// The backing storage of the <see cref="ClientSelector"/> property.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EasyUAClientSelector _clientSelector;

		/// <summary>
		/// The backing storage of the <see cref="Inputs"/> property.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowseInputs _inputs;

		/// <summary>
		/// The backing storage of the <see cref="InputsOutputs"/> property.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowseInputsOutputs _inputsOutputs;

		/// <summary>
		/// The backing storage of the <see cref="Mode"/> property.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowseMode _mode;

		/// <summary>
		/// The backing storage of the <see cref="Outputs"/> property.
		/// </summary>
		[NonSerialized]
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UABrowseOutputs _outputs;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private System.ComponentModel.IContainer components;
	}
}
