/*
 * Builds a button that drops down a list. It owns a hidden ComboBox that is added to the button's
 * parent and kept over the button's bounds, so the combo's drop-down list opens at the button.
 * Clicking the button toggles that list, and only when there is more than one item. Picking an
 * item copies its text onto the button and raises SelectedItemChanged. A Clicking handler can
 * cancel the toggle. Items is built around the combo's item list, and filling an empty selection
 * picks the first item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// The <i>ListButton</i> control is a button that supports a list.
/// </summary>
[Designable]
[DisplayName("List Button")]
internal class ListButton: Button
{
#region Private data members

private const bool UseSmallArrow = false;

/// <summary>
/// Never shown itself; only its drop-down list is seen, and it lives in the button's parent rather
/// than in the button.
/// </summary>
[NotNull] private readonly ComboBox _comboBox;

#endregion

/// <summary>
/// Initializes a new instance of the <see cref="ListButton"/> class.
/// </summary>
public ListButton()
{
    _comboBox=new ComboBox();
    // Items wraps the combo box's own item list, so whatever is added here is what the drop-down
    // shows.
    Items=new ObjectCollection(_comboBox.Items);

    Items.CollectionChanged+=Items_CollectionChanged;
    Click+=ListButton_Click;
    _comboBox.SelectedIndexChanged+=ComboBox_SelectedIndexChanged;
    ParentChanged+=ListButton_ParentChanged;

    // DropDownList limits the selection to listed items, and TabStop false keeps keyboard focus on
    // the button instead of the hidden combo.
    _comboBox.DropDownStyle=ComboBoxStyle.DropDownList;
    _comboBox.TabStop=false;
    _comboBox.Visible=false;
    Paint+=ListButton_Paint;

    // The combo must follow every move or resize of the button, or the list would open in the
    // wrong place.
    LocationChanged+=(_, _) => SynchronizeComboBox();
    SizeChanged+=(_, _) => SynchronizeComboBox();
    Cursor=Cursors.Arrow;
}
#region Control designer support members...
#pragma warning disable 169
private void ResetItems()
{
    Items.Clear();
}
/// <summary>
/// Found by the designer through the ShouldSerialize naming pattern: items are written to designer
/// code only when there are any.
/// </summary>
private bool ShouldSerializeItems()
{
    return Items.Count>0;
}
#pragma warning restore 169
#endregion

/// <summary>
/// Gets an object representing the collection of the items contained in this <i>ListButton</i>.
/// </summary>
[Category("Data")]
[Description("Gets an object representing the collection of the items contained in this ListButton.")]
[DisplayName("Items")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
[NotNull][ItemNotNull]
[Localizable(true)]
#region Control designer support members...
[MergableProperty(false)]
#endregion
public ObjectCollection Items { get; }

/// <summary>
/// Gets or sets the currently selected item in the <i>ListButton</i>.
/// </summary>
/// <remarks>
/// <para>If you set <b>null</b>, any current selection is cleared.</para>
/// </remarks>
[Description("Indicates selected item.")]
[DisplayName("Selected Item")]
[DefaultValue(null)]
[CanBeNull]
public object SelectedItem
{
    get
    {
        return _comboBox.SelectedItem;
    }
    set
    {
        _comboBox.SelectedItem=value;
    }
}

/// <summary>
/// Occurs when the control is clicking.
/// </summary>
[Description("Occurs when the control is clicking.")]
[DisplayName("Clicking")]
[field: NonSerialized]
public event CancelEventHandler Clicking;

/// <summary>
/// Occurs when the SelectedItem property has changed.
/// </summary>
[Description("Occurs when the SelectedItem property has changed.")]
[DisplayName("Selected Item Changed")]
[field: NonSerialized]
// ReSharper disable once EventNeverSubscribedTo.Global
public event EventHandler SelectedItemChanged;

private void ComboBox_SelectedIndexChanged([NotNull] object sender,
    [NotNull] EventArgs e)
{
    // The button's caption always mirrors the selection, and clearing the selection clears it.
    Text=SelectedItem?.ToString();
    SelectedItemChanged?.Invoke(this, EventArgs.Empty);
}

private void Items_CollectionChanged([NotNull] object sender,
    [NotNull] EventArgs e)
{
    // Filling an unselected list selects the first item, which in turn sets Text and raises
    // SelectedItemChanged.
    if (SelectedItem==null && Items.Count>0)
        SelectedItem=Items[0];
}

private void ListButton_Click([NotNull] object sender,
    [NotNull] EventArgs e)
{
    if (Clicking!=null)
    {
        var cancelEventArgs=new CancelEventArgs();
        Clicking(this, cancelEventArgs);
        if (cancelEventArgs.Cancel)
        {
            // A cancelled click also closes a list that is already open.
            _comboBox.DroppedDown=false;
            return;
        }
    }
    // Toggles the list, but with zero or one item there is nothing to choose, so it stays closed.
    _comboBox.DroppedDown=!_comboBox.DroppedDown && Items.Count>1;
}

private void ListButton_Paint([NotNull] object sender,
    [NotNull] PaintEventArgs e)
{
    // The arrow appears under the same rule that lets the list open.
    if (Items.Count>1)
    {
        const int arrowWidth=10;
        var arrowHeight=ClientRectangle.Height;
        DrawArrow(e.Graphics,
            new Rectangle(ClientRectangle.Right-arrowWidth, ClientRectangle.Bottom-arrowHeight, arrowWidth,
                arrowHeight));
    }
}

/// <summary>
/// Draws the arrow pointing to the options.
/// </summary>
/// <param name="g">The graphics.</param>
/// <param name="cellRect">The cell rectangle.</param>
public static void DrawArrow([NotNull] Graphics g, Rectangle cellRect)
{
    var blackColor=Color.Black;
    var grayColor=Color.Gray;
    // ReSharper disable RedundantAssignment
    int arrowLeftMargin=cellRect.Left+(cellRect.Right-cellRect.Left-4)/2;
    // Centres a glyph about 4 by 3 pixels in the cell; for a cell at left 90 and 10 wide, the
    // glyph starts at x = 90 + (10 - 4) / 2 = 93.
    int arrowTopMargin=cellRect.Top+(cellRect.Bottom-cellRect.Top-3)/2;
    // ReSharper restore RedundantAssignment

    using (var blackBorder=new Pen(blackColor))
    using (var greyBorder=new Pen(grayColor))
    {
        // Black lines narrowing downward make a downward-pointing triangle, and the two grey lines
        // trace its slanted sides.
        g.DrawLine(blackBorder, arrowLeftMargin, arrowTopMargin, arrowLeftMargin+4, arrowTopMargin);
        g.DrawLine(blackBorder, arrowLeftMargin+1, arrowTopMargin+1, arrowLeftMargin+3, arrowTopMargin+1);
        g.DrawLine(blackBorder, arrowLeftMargin+2, arrowTopMargin+2, arrowLeftMargin+2, arrowTopMargin+1);

        g.DrawLine(greyBorder, arrowLeftMargin, arrowTopMargin+1, arrowLeftMargin+2, arrowTopMargin+3);
        g.DrawLine(greyBorder, arrowLeftMargin+2, arrowTopMargin+3, arrowLeftMargin+4, arrowTopMargin+1);
    }
}

private void ListButton_ParentChanged([NotNull] object sender, [NotNull] EventArgs e)
{
    // Adding the combo to the same parent makes both controls siblings, so the button's Location
    // can be copied straight into the combo.
    Parent?.Controls.Add(_comboBox);
    SynchronizeComboBox();
}

private void SynchronizeComboBox()
{
    _comboBox.Size=Size;
    // A combo's height follows its font rather than the height it is given. The difference shifts
    // it so both bottoms line up: for a button 23 high at Y 50 and a combo 21 high, the difference
    // is -2, so the combo goes to Y 52 and both end at 73.
    int dropDownHeight=_comboBox.Height-Height;
    _comboBox.Location=new Point(Location.X, Location.Y-dropDownHeight);
}

}

}
