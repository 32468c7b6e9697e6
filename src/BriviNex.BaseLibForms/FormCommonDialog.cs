using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.ComTypes;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Internal.
/// </summary>
[ComVisible(false)]
[Designable]
[Description("Internal.")]
[DisplayName("Form Common Dialog")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class FormCommonDialog : ConcreteCommonDialog, _FormCommonDialog
{

/// <summary>
/// Constructor.
/// </summary>
public FormCommonDialog()
{
    // Starts at the declared default, so the designer does not serialize an unchanged value.
    RetainAppearance = DefaultRetainAppearance;
}

#region Public Properties

/// <summary>
/// Default value for the <see cref="RetainAppearance"/> property.
/// </summary>
public const bool DefaultRetainAppearance = true;

/// <summary>
/// Gets or sets a value indicating whether the dialog retains its appearance (such as location and size) between invocations.
/// </summary>
[DefaultValue(DefaultRetainAppearance)]
[Description("Determines whether the dialog should retain its appearance (such as location and size) between invocations.")]
[DisplayName("Retain Appearance")]
public bool RetainAppearance { get; set; }

/// <summary>
/// Reverts the appearance to its designer-determined state, also causing the appearance to be set next time the dialog is displayed.
/// </summary>
public void RevertAppearance()
{
    // Until the next ShowDialog returns, AppearanceNeedsRefresh is true, so the dialog shows its
    // designer-determined appearance again.
    _appearanceSet = false;
}


#endregion


#region Information about Last Operation

/// <summary>
/// Displays the dialog to the user.
/// </summary>
public new DialogResult ShowDialog()
{
    var result = base.ShowDialog();
    // Set after the dialog closes, whatever the result. The first show therefore always refreshes
    // the appearance, and later shows keep it while RetainAppearance is true.
    _appearanceSet = true;
    return result;
}

#endregion


#region Explicit _FormCommonDialog Interface Implementation

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _FormCommonDialog.DisplayString => this.ToString();

DialogResult _FormCommonDialog.ShowDialog(IWin32Window owner) => this.ShowDialog(owner);

#endregion



#region Protected Methods and Properties

/// <summary>
/// Returns true if the appearance of the dialog needs to be refreshed, based on user settings.
/// </summary>
protected bool AppearanceNeedsRefresh => !RetainAppearance || !_appearanceSet;


#endregion


#region Private Stuff

Type _FormCommonDialog.GetType() => GetType();

object _FormCommonDialog.Tag
{
    get => base.Tag;
    set => base.Tag = value;
}

/// <summary>
/// Stays false until the parameterless ShowDialog has returned at least once.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _appearanceSet;

#endregion

}

}
