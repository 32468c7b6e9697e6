/*
 * Lets the user pick a computer from the shell's browse-for-folder dialog and exposes the chosen
 * name through SelectedName. RunDialog starts ShowDialogThread on a single-threaded-apartment
 * thread, waits for it to finish, and treats a non-zero selected PIDL as OK, copying the shell
 * dialog's DisplayName into SelectedName. Shell errors are reported in a message box on that
 * worker thread rather than passed back to the caller. COM clients reach the class through
 * _ComputerBrowserDialog, whose explicit members forward to the public ones.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Specialized
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Shell;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

#endregion


/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="T:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog"]/*'/>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("E33FFD82-3956-4642-8C3B-EC04B9E297B6")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ComputerBrowserDialog))]
[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible",
	Justification = "The IDataObject interface is marked as ComVisible 'false', which is likely a bug, because it is the key interconnection interface in this type.")]

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Designable]
[Designer("BriviNex.BaseLib.Design.ComputerBrowserDialogDesigner, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

[Description("Displays a dialog box from which the user can select a computer.")]
[ToolboxBitmap(typeof(ComputerBrowserDialog))]
[ToolboxItem("BriviNex.BaseLib.Toolbox.FormsToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Intentional: The CTORs without the container argument call the other CTOR to make sure the designer can't walk past this step; ensuring a deviation from this rule would make unnecessary overhead")]
public sealed partial class ComputerBrowserDialog : ConcreteCommonDialog, _ComputerBrowserDialog
{

#region Public constants

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="F:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.DefaultDescription"]/*'/>
public const string DefaultDescription = "";

#endregion


#region Private constants

private const string CaptionValue = "Browse For Computer";

#endregion


#region Private fields

// "Armed" members
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull] private string _selectedName = "";

// Filled by InitializeComponent and disposed in Dispose(bool). It remains null for an instance
// built with the container constructor, because that path does not call InitializeComponent.
[CanBeNull] private IContainer components;
// Created by every constructor path through the field initializer. It is excluded from binary
// serialization, and the invariant requires it to be non-null. RunDialog reads its PidlSelected
// and DisplayName after the worker thread has joined.
[NonSerialized][NotNull] private readonly ShellBrowseForFolderDialog _shellBrowseForFolderDialog = new ShellBrowseForFolderDialog();

#endregion


#region CTORs

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.#ctor"]/*'/>
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
	Justification = "TBD.")]
public ComputerBrowserDialog()
{
	// Creates the components container before the shared construction step runs.
	this.InitializeComponent();

	// Call our common user part
	this.Construct();
}

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.#ctor(System.ComponentModel.IContainer)"]/*'/>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "validated via Contracts")]
[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
	Justification = "TBD.")]
public ComputerBrowserDialog([NotNull] IContainer container)
{
	// Only rejects a null container. The container is not stored or used on this path.
	ContractUtils.RequiresNotNull(container, "container");
}

#endregion


#region Private methods

// Static handler for the shell dialog's Initialized event; it only checks that sender and args are
// not null.
[SecurityCritical]
private static void shellBrowseForFolderDialog_OnInitialized([NotNull] object sender,
	[NotNull] ShellBrowseForFolderDialog.InitializedEventArgs args)
{
	ContractUtils.RequiresNotNull(sender, "sender");
	ContractUtils.RequiresNotNull(args, "args");
}

#endregion


#region Public properties

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.SelectedName"]/*'/>
[Description("The name of the computer selected in the dialog box.")]
[Category("Outputs")]
[DefaultValue("")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InvalidValue(null, typeof(ArgumentNullException))]
public string SelectedName
{
	get { return this._selectedName; }
	// Only RunDialog assigns this, after an OK result. Null is rejected so the _selectedName
	// invariant keeps holding.
	private set
	{
		ContractUtils.RequiresNotNull(value, "value");
		this._selectedName = value;
	}
}


/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.Description"]/*'/>
[Description("The descriptive text displayed above the tree view control in the dialog box.")]
[DefaultValue("")]
[PropertyBehavior(true)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public string Description
{
	get
	{
		ContractUtils.EnsuresNotNullResult<string>();
		return null;
	}
		
	set
	{
		// Rejects null. The COM setter maps null to "" before it reaches this check.
		ContractUtils.RequiresNotNull(value, "value");
	}
}

#endregion


#region Public methods

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.Reset"]/*'/>
public override void Reset()
{
}

#endregion


#region Private ComTypes._ComputerBrowserDialog implementation

string _ComputerBrowserDialog.DisplayString
{
	// COM clients get the object's ToString text.
	get { return this.ToString(); }
}

string _ComputerBrowserDialog.Description
{
	// Within the class, this.Description binds to the public property, so this explicit member
	// forwards to it without recursing.
	get { return this.Description; }
	// Maps null to "" so a COM client passing null does not trip the public setter's
	// RequiresNotNull check.
	set { this.Description = (value ?? ""); }
}

#endregion


/// <exclude/>
[ContractInvariantMethod]
#pragma warning disable CC1036 // A contract method shall have at least one contract item.
[UsedImplicitly]
private void ObjectInvariant()
#pragma warning restore CC1036 // A contract method shall have at least one contract item.
{
	// Code Contracts checks these after public members when runtime checking is on. SelectedName's
	// private setter and the field initializer keep this first rule true.
	Contract.Invariant(this._selectedName != null);
	Contract.Invariant(this._shellBrowseForFolderDialog != null);
}


#region Protected overridden methods

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComputerBrowserDialog.RunDialog(System.IntPtr)"]/*'/>
protected override bool RunDialog(IntPtr hwndOwner)
{
	// Show the dialog
	var thread = new System.Threading.Thread(this.ShowDialogThread);
	// The shell browse UI needs a single-threaded COM apartment, and the calling thread may not be
	// one, so the dialog runs on its own STA thread.
	thread.SetApartmentState(System.Threading.ApartmentState.STA);
	thread.Start();
	// Join blocks until the dialog closes, so the PIDL and display name read below are final.
	thread.Join();

	// I cannot find any better way to get a cue whether the dialog press OK button or Cancel
	bool result = (this._shellBrowseForFolderDialog.PidlSelected != IntPtr.Zero);

	// Get result
	if (result)
	{
		// Example: choosing a machine gives a non-zero PIDL, and its DisplayName becomes
		// SelectedName. On cancel the earlier name is kept.
		this.SelectedName = this._shellBrowseForFolderDialog.DisplayName;
	}

	// A true result counts as OK and false as Cancel for the dialog's result.
	return result;
}

#endregion


#region Private methods

private void ShowDialogThread()
{
	// An exception escaping a worker thread would end the process instead of reaching RunDialog's
	// caller, so shell failures are caught here.
	try
	{
		this._shellBrowseForFolderDialog.ShowDialog();
	}
	catch (ShellException exception)
	{
		// No owner window is passed because this runs on the worker thread. The text comes from
		// GetBaseMessage and the caption from a resource string; (MessageBoxOptions)0 sets no
		// extra options.
		RtlAwareMessageBox.Show(null, exception.GetBaseMessage(), Resource1.ComputerBrowserDialog_ShellError,
			MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
	}
}
	
#endregion


#region System.Component

protected override void Dispose(bool disposing)
{
	// components is released only for an explicit Dispose and not on the finalizer path. The null
	// check covers instances created by the container constructor.
	if (disposing && (this.components != null))
	{
		this.components.Dispose();
	}
	// The base class is always called last so its own cleanup still runs.
	base.Dispose(disposing);
}

// Only creates the components container; no child components are added.
private void InitializeComponent()
{
	this.components = new Container();
}
#endregion


#region _ComputerBrowserDialog Members

#pragma warning disable 1591

Type _ComputerBrowserDialog.GetType()
{
	// Binds to Object.GetType, so COM callers receive the runtime type.
	return this.GetType();
}

#pragma warning restore 1591

object _ComputerBrowserDialog.Tag
{
	// this.Tag resolves to the inherited public Tag, not to this explicit member.
	get { return this.Tag; }
	set { this.Tag = value; }
}

DialogResult _ComputerBrowserDialog.ShowDialog(IWin32Window owner)
{
	// Binds to the inherited public ShowDialog, so COM callers follow the same route into
	// RunDialog. The interface supplies null as the default owner.
	return this.ShowDialog(owner);
}

#endregion


}

}
