/*
 * Holds the designer-style half of OpcComputerAndServerDialog. InitializeComponent creates a
 * component container that owns a Data Access client and an Alarms and Events client, so disposing
 * the dialog also disposes both clients. The explicit members of _OpcComputerAndServerDialog only
 * forward to the form's own members, which is how a COM caller reaches them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Forms.Browsing
{

// ReSharper disable RedundantNameQualifier

/// <content>
/// Contains generated code, which is part of pragmatic behavior.
/// </content>
partial class OpcComputerAndServerDialog
{
	     #region pragmatic Private Methods

	private void p()
	{
		// Checks the "BrowsingDialogs" license option for this dialog instance.
		EasyOpcCapabilities.Current.ValidateLicenseOption(this, "BrowsingDialogs");
	}

	     #endregion

	     #region pragmatic Constructing

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
			this.components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Both clients are added to components, so the container disposal in Dispose also releases
	/// them.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.easyDAClient1 = new BriviNex.EasyOpc.DataAccess.EasyDAClient(this.components);
		this.easyAEClient1 = new BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient(this.components);
	}

	[CanBeNull]
	private System.ComponentModel.IContainer components;

	[NotNull]
	private BriviNex.EasyOpc.DataAccess.EasyDAClient easyDAClient1;

	[NotNull]
	private BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient easyAEClient1;

	     #endregion

	     #region pragmatic Implementation of _OpcComputerAndServerDialog

	Type _OpcComputerAndServerDialog.GetType()
	{
		// Calls base.GetType, so the COM interface reports the runtime type of the dialog.
		return base.GetType();
	}

	object _OpcComputerAndServerDialog.Tag
	{
		get { return Tag; }
		set { Tag = value; }
	}

	System.Windows.Forms.DialogResult _OpcComputerAndServerDialog.ShowDialog(System.Windows.Forms.IWin32Window owner)
	{
		// Forwards straight to the form's ShowDialog, so COM callers get the same modal behavior
		// and result.
		return this.ShowDialog(owner);
	}

	string _OpcComputerAndServerDialog.SizeFactorName
	{
		get { return SizeFactorName; }
		set { SizeFactorName = value; }
	}


	     #endregion

}  // class OpcComputerAndServerDialog

// ReSharper restore RedundantNameQualifier

}
