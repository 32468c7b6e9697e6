/*
 * A form-based common dialog that adds a size factor, stored as a SizeF, for its initial size, and
 * lets callers read or set that factor by a standard name through SizeFactorName. The name and the
 * value are mapped through SizeFactors.NamedValues lookups in both directions. ResetSizeFactor and
 * ShouldSerializeSizeFactor follow the component-model Reset/ShouldSerialize naming pattern, so
 * the designer writes the factor only when it differs from DefaultSizeFactor. The explicit
 * interface members forward to the public ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.ComTypes;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Internal.
/// </summary>
[ComVisible(false)]
[Designable]
[Description("Internal.")]
[DisplayName("Sizable Common Dialog")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class SizableCommonDialog : FormCommonDialog, _SizableCommonDialog
{

/// <summary>
/// Constructor.
/// </summary>
public SizableCommonDialog()
{
    SizeFactor = DefaultSizeFactor;
}

#region Public Properties

/// <summary>
/// Default value for the <see cref="SizeFactor"/> property.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public static SizeF DefaultSizeFactor => BriviNex.BaseLib.Drawing.SizeFactors.Normal;

/// <summary>
/// Size factor for the dialog initialization.
/// </summary>
[Category("Appearance")]
[Description("Determines the (initial) size of the dialog.")]
[DisplayName("Size Factor")]
[Editor(typeof(SizeFactorEditor), typeof(System.Drawing.Design.UITypeEditor))]
[TypeConverter(typeof(SizeFactorConverter))]
public SizeF SizeFactor { get; set; }

/// <summary>
/// Name of the size factor.
/// </summary>
[Browsable(false)]
[DefaultValue("Normal")]
[Description("The name of the size factor. Empty if none of the standard factors.")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public string SizeFactorName
{
    get
    {
        // A factor that matches no named value yields "" rather than null, which keeps the NotNull
        // contract.
        return SizeFactors.NamedValues.FindName(SizeFactor, out var name) ? name : "";
    }
    set
    {
        Always.RequiresNotNull(value, nameof(value));

        // Empty input does nothing, so assigning back the "" the getter returns for a custom
        // factor neither throws nor resets that factor.
        if (value.IsEmpty())
            return;
        // Any nonempty name not found in the table throws ArgumentException and leaves SizeFactor
        // unchanged.
        if (!SizeFactors.NamedValues.FindValue(value, out var value2))
            throw new ArgumentException("Size factor name is unknown.", nameof(value)).SetErrorId("BriviNex.{8EA8B4EA}");
        this.SizeFactor = (SizeF)value2;
    }
}

#endregion


#region Private Stuff

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _SizableCommonDialog.DisplayString => this.ToString();

DialogResult _SizableCommonDialog.ShowDialog(IWin32Window owner) => this.ShowDialog(owner);

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
string _SizableCommonDialog.SizeFactorName
{
    get => this.SizeFactorName;
    // Null from interface callers becomes "", which the setter ignores, instead of the
    // ArgumentNullException the public property throws.
    set => this.SizeFactorName = value ?? "";
}

private void ResetSizeFactor()
{
    this.SizeFactor = DefaultSizeFactor;
}

private bool ShouldSerializeSizeFactor()
{
    // SizeF equality compares width and height, so any custom factor equal to the default is not
    // serialized.
    return this.SizeFactor != DefaultSizeFactor;
}

#endregion


#region Explicit _SizableCommonDialog Interface Implementation

Type _SizableCommonDialog.GetType() => GetType();

object _SizableCommonDialog.Tag
{
    get => base.Tag;
    set => base.Tag = value;
}

#endregion

}

}
