/*
 * Supplies a property-grid drop-down for picking a COM variant type. UnsafeEditValue fills a
 * two-column ListBox with scalar VarType entries and their Array-flagged counterparts, preselects
 * the current value, and shows the list through the host's editor service. The selection handler
 * closes the drop-down via the service kept in _editorService, which ends editing on a single
 * click. The selected entry becomes the new value, and an empty selection leaves the old value in
 * place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
class VarTypeEditor : FormsUITypeEditor
{

#region Private Fields

/// <summary>
/// Kept so ListBox_ItemSelected can close the drop-down. It is overwritten on each edit, even with
/// null when the provider has no editor service.
/// </summary>
[CanBeNullAttribute]
private IWindowsFormsEditorService _editorService;

#endregion


#region Construction

/// <summary>
/// Creates a new instance of the class.
/// </summary>
public VarTypeEditor()
{
}

#endregion


#region Implementation

[CanBeNullAttribute]
protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
{
    // Get the editor service
    IWindowsFormsEditorService editorService = (provider == null) ? null : (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
    _editorService = editorService;
    // If there is no editor service, the value stays unchanged

    if (editorService == null) return value;

    // The using block disposes the list box once the drop-down has closed and the result has been
    // read.
    using (ListBox listBox = new ListBox())
    {
    listBox.BorderStyle = BorderStyle.None;
    // With a 96-pixel column width in a 192-pixel-wide box, two columns are visible at once.
    listBox.ColumnWidth = 96;
    listBox.HorizontalScrollbar = false;
    listBox.MultiColumn = true;
    listBox.Size = new Size(192, 288);
    listBox.SelectedIndexChanged += ListBox_ItemSelected;
    listBox.Items.Add(new VarType(VarTypes.Empty));
    listBox.Items.Add(new VarType(VarTypes.Null));
    listBox.Items.Add(new VarType(VarTypes.I2));
    listBox.Items.Add(new VarType(VarTypes.I4));
    listBox.Items.Add(new VarType(VarTypes.R4));
    listBox.Items.Add(new VarType(VarTypes.R8));
    listBox.Items.Add(new VarType(VarTypes.Cy));
    listBox.Items.Add(new VarType(VarTypes.Date));
    listBox.Items.Add(new VarType(VarTypes.BStr));
    listBox.Items.Add(new VarType(VarTypes.Dispatch));
    listBox.Items.Add(new VarType(VarTypes.Error));
    listBox.Items.Add(new VarType(VarTypes.Bool));
    listBox.Items.Add(new VarType(VarTypes.Variant));
    listBox.Items.Add(new VarType(VarTypes.Unknown));
    listBox.Items.Add(new VarType(VarTypes.Decimal));
    listBox.Items.Add(new VarType(VarTypes.Record));
    listBox.Items.Add(new VarType(VarTypes.I1));
    listBox.Items.Add(new VarType(VarTypes.UI1));
    listBox.Items.Add(new VarType(VarTypes.UI2));
    listBox.Items.Add(new VarType(VarTypes.UI4));
    listBox.Items.Add(new VarType(VarTypes.Int));
    listBox.Items.Add(new VarType(VarTypes.UInt));
    // These two entries are plain strings, not VarType. Picking one falls through to the Empty
    // result at the end of the method.
    listBox.Items.Add("");
    listBox.Items.Add("");
    // Each array entry combines the Array flag with a scalar type, e.g. Array | I4, and is built
    // from the same scalar types as the first group.
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.I2));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.I4));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.R4));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.R8));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Cy));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Date));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.BStr));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Dispatch));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Error));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Bool));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Variant));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Unknown));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Decimal));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Record));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.I1));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.UI1));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.UI2));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.UI4));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.Int));
    listBox.Items.Add(new VarType(VarTypes.Array | VarTypes.UInt));
    VarType varType0 = value as VarType;
    // The match is made by display text. If no entry's text equals the value's, FindStringExact
    // returns -1 and nothing is preselected.
    if (varType0 is not null)
        {
        // Set up the value for editing
        listBox.SelectedIndex = listBox.FindStringExact(varType0.ToString());
        }
    // Display the dropdown
    editorService.DropDownControl(listBox);

    // DropDownControl blocks until the drop-down closes, so the selection is read only after the
    // user picked an entry or dismissed the list.
    object selectedItem = listBox.SelectedItem;
    // Nothing selected, e.g. the list was dismissed while the current value had no matching entry,
    // keeps the original value.
    if (selectedItem is null) return value;

    VarType varType = selectedItem as VarType;
    return varType ?? new VarType(VarTypes.Empty);

    }
}

/// <summary>
/// DropDown makes the property grid show an arrow button that opens the list built in
/// UnsafeEditValue.
/// </summary>
protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
{
    return UITypeEditorEditStyle.DropDown;
}

private void ListBox_ItemSelected([NotNullAttribute] object sender, [NotNullAttribute] EventArgs e)
{
    if (_editorService is not null)
    {
        _editorService.CloseDropDown();
    }
}

#endregion

}
}
