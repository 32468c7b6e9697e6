/*
 * Shows the members of a flags enumeration, named by assembly-qualified type name, as check boxes
 * in an embedded list view. RefreshListView rebuilds the items whenever the type name or either
 * mask is set to a new value. Each item's Tag holds the member name, its enum value and whether it
 * may be toggled. The visible mask selects which members get items. The enabled mask greys out the
 * rest and reverts clicks on them. Value is read back from the checked items and written by
 * re-checking them. Refresh, Value's setter and the ItemCheck handler share the _inRefreshListView
 * flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Common
{
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[UsedImplicitly, ComVisible(false), ToolboxItem(false)]
public class FlagsListView : UserControl
{

public FlagsListView()
{
    InitializeComponent();
    // Captured after InitializeComponent, so ResetSize and ShouldSerializeSize compare against the
    // designer's 148 by 148 size.
    _initialSize = Size;
}

[Category("Appearance"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DefaultValue(BorderStyle.FixedSingle), DispId(-504)]
[Description("Gets or sets the border style of the control."), DisplayName("Border Style")]
public new BorderStyle BorderStyle
{
    get { return base.BorderStyle; }
    set { base.BorderStyle = value; }
}

[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CanBeNull]
public object EnabledMask
{
    get
    {
        var type = EnumType;
        if (type == null)
            return null;

        // The stored long becomes a value of the current enum type; the default Int64.MaxValue has
        // every non-negative bit set, so all members count as enabled.
        return Enum.ToObject(type, _internalEnabledMask);
    }
    set
    {
        // Converting to long first lets both enum values and plain integers be assigned.
        var longValue = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        if (longValue < 0)
            throw new ArgumentException("Enabled mask must not be negative.", nameof(value));

        InternalEnabledMask = longValue;
    }
}

#region Public Properties

/// <summary>
/// The type of the enumeration.
/// </summary>

#endregion
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CanBeNull]
public Type EnumType
{
    get
    {
        if (!String.IsNullOrEmpty(_enumTypeName))
        {
            return TypeUtilities.SafeGetType(_enumTypeName);
        }

        return null;
    }
    // A null type stores an empty name, which the getter maps back to null.
    set { EnumTypeName = value?.AssemblyQualifiedName ?? ""; }
}

#region Public Properties

/// <summary>
/// The name of the enumeration type.
/// </summary>

#endregion
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public string EnumTypeName
{
    get { return _enumTypeName; }
    set
    {
        Always.RequiresNotNull(value, nameof(value));

        var oldValue = _enumTypeName;
        _enumTypeName = value;

        // Runs on every assignment, even an unchanged name, so the list is always rebuilt.
        OnEnumTypeNameChanged(oldValue);
    }
}

[DefaultValue(Int64.MaxValue)]
public long InternalEnabledMask
{
    get { return _internalEnabledMask; }
    set
    {
        Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

        var oldValue = _internalEnabledMask;
        _internalEnabledMask = value;

        // Only a real change rebuilds the list.
        if (_internalEnabledMask != oldValue)
            OnInternalEnabledMaskChanged(oldValue);
    }
}

[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public long InternalValue
{
    get
    {
        var value = Value;
        if (value != null)
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);

        // -1 stands for a null Value, which cannot be an enum value of a non-negative mask.
        return -1;
    }
}

#region Public Properties

/// <summary>
/// A decimal value specifying which flags are visible.
/// </summary>

#endregion
[DefaultValue(Int64.MaxValue)]
public long InternalVisibleMask
{
    get { return _internalVisibleMask; }
    set
    {
        Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

        var oldValue = _internalVisibleMask;
        _internalVisibleMask = value;

        if (_internalVisibleMask != oldValue)
            OnInternalVisibleMaskChanged(oldValue);
    }
}

#region Public Properties

/// <summary>
/// The currently selected value.
/// </summary>

#endregion
[CanBeNull]
public object Value
{
    get
    {
        var enumType = EnumType;
        if (enumType != null)
        {
            // Joins the names of checked items. For example, with items A=1, B=2 and C=4 where A
            // and C are checked, the string is "A,C" and parsing yields 5.
            var enumString = String.Join(",", listView1.Items.Cast<ListViewItem>()
                .Where(item => item.Checked)
                .Select(item => (((string, object, bool))item.Tag).Item1)
                );
            // Enum.Parse rejects an empty string, so no checked items parse as "0".
            _value = Enum.Parse(enumType, String.IsNullOrEmpty(enumString) ? "0" : enumString);
        }

        return _value;
    }
    set
    {
        _value = value;
        // A null value leaves enumValue null, and every item is then unchecked by the ?? false
        // below.
        var enumValue = (Enum)_value;

        // The following should not be necessary to check, but we still have to watch out for that.
        var enumType = EnumType;
        if (enumType == null)
            return;

        // Makes listView1_ItemCheck let these programmatic changes through, so disabled items can
        // still be set from code.
        _inRefreshListView = true;
        try
        {
            foreach (ListViewItem item in listView1.Items)
            {
                var singleEnumValue = (((string, object, bool))item.Tag).Item2;
                // HasFlag needs the item's value to be of the same enum type as the assigned
                // value.
                var isSet = enumValue?.HasFlag((Enum)singleEnumValue) ?? false;

                item.Checked = isSet;
            }
        }
        finally
        {
            _inRefreshListView = false;
        }
    }
}

#region Public Properties

/// <summary>
/// The bitmap of flags to display.
/// </summary>

#endregion
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[CanBeNull]
public object VisibleMask
{
    get
    {
        var type = EnumType;
        if (type == null)
            return null;

        return Enum.ToObject(type, _internalVisibleMask);
    }
    set
    {
        var longValue = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        if (longValue < 0)
            throw new ArgumentException("Visible mask must not be negative.", nameof(value));

        // Goes through InternalVisibleMask so a changed mask refreshes the list.
        InternalVisibleMask = longValue;
    }
}

protected void ResetSize()
{
    // Called by the designer to restore the size captured at construction.
    Size = _initialSize;
}

protected bool ShouldSerializeSize()
{
    return Size != _initialSize;
}

#region Private Methods

private void FlagsListView_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
{
    // The list view is one pixel smaller than the control, leaving its border visible.
    listView1.Width = Width - 1;
    // The extra scroll-bar height pushes the list's horizontal scroll bar area below the control's
    // visible edge.
    listView1.Height = Height - 1 + SystemInformation.HorizontalScrollBarHeight;

    var scrollBars = listView1.GetVisibleScrollBars();

    // When a horizontal scroll bar is actually shown, the list is shrunk back so that bar stays
    // reachable.
    if (scrollBars.HasScrollBars(ScrollBars.Horizontal))
    {
        listView1.Height = Height - 1;
    }
}

private void listView1_ItemCheck([NotNull] object sender, [NotNull] ItemCheckEventArgs e)
{
    // Programmatic check changes during a refresh or a Value write are not subject to locking.
    if (_inRefreshListView)
        return;

    var item = listView1.Items[e.Index];
    // Item3 is the enabled flag computed from the enabled mask in RefreshListView.
    var itemNotLocked = (((string, object, bool))item.Tag).Item3;

    if (!itemNotLocked)
    {
        // Restoring the current state cancels the user's click on a disabled item.
        e.NewValue = e.CurrentValue;
    }
}

#endregion

#region Invariants

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion


#region Private Methods

private void OnEnumTypeNameChanged([NotNull] string oldValue)
{
    // The type name and both masks all lead to the same full rebuild.
    RefreshListView();
}

private void OnInternalEnabledMaskChanged(long oldValue)
{
    RefreshListView();
}

private void OnInternalVisibleMaskChanged(long oldValue)
{
    RefreshListView();
}

/// <summary>
/// Folds the check states of the items into the value; bits of the value that no item shows stay
/// as they were. With no items, the value is returned as it is.
/// </summary>
[CanBeNull]
internal static object MergeCheckedItems([NotNull] ListView listView, [CanBeNull] object value)
{
    // With no items there is no check state to fold in, for example at the first refresh after a
    // type is set.
    if (listView.Items.Count == 0)
        return value;
    long listed = 0, checkedFlags = 0;
    foreach (ListViewItem item in listView.Items)
    {
        // listed collects the flags shown as items; checkedFlags collects those that are checked.
        var itemFlag = Convert.ToInt64((((string, object, bool))item.Tag).Item2, CultureInfo.InvariantCulture);
        listed |= itemFlag;
        if (item.Checked)
            checkedFlags |= itemFlag;
    }
    // The result keeps the enum type of the items being replaced, which may differ from a newly
    // set EnumType.
    var oldType = (((string, object, bool))listView.Items[0].Tag).Item2.GetType();
    var stored = value == null ? 0 : Convert.ToInt64(value, CultureInfo.InvariantCulture);
    // For example, stored 1011, listed 0110 and checked 0100 give (1011 & 1001) | 0100 = 1101 in
    // binary, so the hidden bits 1000 and 0001 are kept.
    return Enum.ToObject(oldType, (stored & ~listed) | checkedFlags);
}

private void RefreshListView()
{
    try
    {
        _inRefreshListView = true;
        // Must run before Clear, because the items are the only record of the user's checks.
        _value = MergeCheckedItems(listView1, _value);
        listView1.Items.Clear();

        var enumType = EnumType;
        // With no type the list stays empty, and _value keeps the merged value.
        if (enumType == null)
            return;

        if (_value != null && _value.GetType() != enumType)
            _value = Enum.ToObject(enumType, Convert.ToInt64(_value, CultureInfo.InvariantCulture));
        var enumValue = (Enum)_value;

        foreach (string name in Enum.GetNames(enumType))
        {
            var memberInfo = enumType.GetSingleMember(name);
            var displayName = memberInfo == null ? name : memberInfo.GetDisplayName();

            var singleEnumValue = Enum.Parse(enumType, name);
            var longSingleEnumValue = Convert.ToInt64(singleEnumValue, CultureInfo.InvariantCulture);

            // Zero-valued members are never listed, since they have no bit to check.
            if (longSingleEnumValue == 0)
                continue;

            // A member is visible only if all of its bits are in the mask, so a combined member
            // such as 3 needs both bit 1 and bit 2.
            var visible = (longSingleEnumValue & _internalVisibleMask) == longSingleEnumValue;
            if (!visible)
                continue;

            var isSet = enumValue?.HasFlag((Enum)singleEnumValue) ?? false;
            // Uses the same all-bits rule as visibility, applied to the enabled mask.
            var enabled = (longSingleEnumValue & _internalEnabledMask) == longSingleEnumValue;

            var item = new ListViewItem(displayName)
            {
                Checked = isSet,
                Tag = (name, singleEnumValue, enabled),
                ToolTipText = memberInfo?.GetDescription(),
            };
            if (!enabled)
            {
                // Greyed text marks items whose clicks listView1_ItemCheck reverts.
                item.ForeColor = SystemColors.GrayText;
            }
            listView1.Items.Add(item);
        }
    }
    finally
    {
        // Cleared in finally, so an exception while parsing or converting does not leave checks
        // ignored by the ItemCheck handler.
        _inRefreshListView = false;
    }
}

#endregion


#region Disposal

private System.ComponentModel.IContainer components;

protected override void Dispose(bool disposing)
{
    if (disposing && (components != null))
    {
        components.Dispose();
    }
    base.Dispose(disposing);
}

#endregion

#region Component Designer generated code

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
    this.listView1 = new ListView2();
    this.SuspendLayout();
    // 
    // listView1
    // 
    this.listView1.BorderStyle = BorderStyle.None;
    this.listView1.CheckBoxes = true;
    this.listView1.HideSelection = false;
    this.listView1.Location = new Point(1, 1);
    this.listView1.Name = "listView1";
    this.listView1.ShowItemToolTips = true;
    this.listView1.Size = new Size(147, 147);
    this.listView1.TabIndex = 0;
    this.listView1.UseCompatibleStateImageBehavior = false;
    this.listView1.View = View.List;
    this.listView1.ItemCheck += listView1_ItemCheck;
    // 
    // FlagsListView
    // 
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.BorderStyle = BorderStyle.FixedSingle;
    this.Controls.Add(this.listView1);
    this.Name = "FlagsListView";
    this.Size = new Size(148, 148);
    this.SizeChanged += FlagsListView_SizeChanged;
    this.ResumeLayout(false);
}

#endregion

#region Data Part

[NotNull]
private ListView2 listView1;

private bool _inRefreshListView;
[CanBeNull]
private object _value;

/// <summary>
/// Int64.MaxValue enables every flag bit that a non-negative mask can hold.
/// </summary>
private long _internalEnabledMask = Int64.MaxValue;
private long _internalVisibleMask = Int64.MaxValue;

[NotNull]
private string _enumTypeName = "";

/// <summary>
/// Set once in the constructor and used only for size serialization.
/// </summary>
private readonly Size _initialSize;

#endregion
} //class
} //namespace
