/*
 * Code Contracts class for the _ComputerBrowserDialog COM interface. ContractClassFor links this
 * abstract class to the interface, so the conditions written in its member bodies apply to every
 * implementation, such as ComputerBrowserDialog. The SelectedName and Description getters declare
 * a non-null result, and the remaining members stay abstract.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes
{
#region Using directives

using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;

using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

#endregion

/// <exclude/>
internal class NamespaceDoc
{
}

/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="T:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog"]/*'/>
[ContractClassFor(typeof(_ComputerBrowserDialog))]
internal abstract class _ComputerBrowserDialogContract : _ComputerBrowserDialog
{
	#region Public properties

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.SelectedName"]/*'/>
	public string SelectedName
	{
		get
		{
			// Because of ContractClassFor, this postcondition holds for each implementation's
			// SelectedName getter, so COM-side callers can rely on a name that is not null.
			ContractUtils.EnsuresNotNullResult<string>();
			return null;
		}
	}

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.Description"]/*'/>
	public string Description
	{
		get
		{
			// Applies the same non-null result rule to the Description getter of every
			// implementation.
			ContractUtils.EnsuresNotNullResult<string>();
			return null;
		}

		// The setter states no condition, so null may be passed through the interface;
		// ComputerBrowserDialog turns that null into an empty string.
		set
		{
		}
	}

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.DisplayString"]/*'/>
	public abstract string DisplayString { get; }

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="P:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.Tag"]/*'/>
	public abstract object Tag { get; set; }

	#endregion


	#region Public methods

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.Reset"]/*'/>
	public abstract void Reset();

	/// <include file='Documentation/CodeTask-xd1/BriviNex.BaseLib.Forms.Contracts.xml' path='doc/member[@name="M:BriviNex.BaseLib.Forms.Browsing.Specialized.ComTypes._ComputerBrowserDialog.ShowDialog"]/*'/>
	public abstract DialogResult ShowDialog(IWin32Window owner = null);

	#endregion


	#region Private methods

	/// <summary>
	/// Inside an explicit implementation, this.GetType() binds to Object.GetType and not back to
	/// this member, so the call does not recurse and returns the runtime type.
	/// </summary>
	Type _ComputerBrowserDialog.GetType()
	{
		return this.GetType();
	}

	#endregion
}

}
