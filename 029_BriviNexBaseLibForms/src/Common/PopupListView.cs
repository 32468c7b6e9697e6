/*
 * Turns a flicker-reduced ListView into a pop-up list. The constructor places the view inside a
 * ToolStripControlHost on its own ToolStripDropDown, exposed as Popup. SelectItemBelowMouse
 * remembers the last hovered item and position, can select the item under the pointer, and asks a
 * ToolTipWithDelay to show that item's ToolTipText just below it. SetSize sizes the drop-down and
 * the view together, and Dispose releases the tooltip wrapper, the drop-down and the host.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Internal class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[InheritTesters(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class PopupListView : ListViewNoFlicker
{

    /// <summary>
    /// The drop-down padding set here (2 on the left, top and right, 0 at the bottom) is what
    /// SetSize subtracts, so a change to one must be mirrored in the other.
    /// </summary>
    private PopupListView()
    {
        Popup = new ToolStripDropDown();
        Popup.Margin = Padding.Empty;
        Popup.Padding = new Padding(2,2,2,0);

        _host = new ToolStripControlHost(this);
        _host.Margin = Padding.Empty;
        _host.Padding = Padding.Empty;
        _host.Dock = DockStyle.Fill;
        Popup.Items.Add(_host);

        // With no border, the drop-down's padding frames the list; this matches the DefaultValue
        // declared on the BorderStyle property.
        BorderStyle = BorderStyle.None;

        MouseMove += PopupListView_MouseMove;
        ItemMouseHover += PopupListView_ItemMouseHover;
        this.VisibleChanged += PopupListView_VisibleChanged;
        SelectedIndexChanged += PopupListView_SelectedIndexChanged;
        KeyPress += PopupListView_KeyPress;
        MouseWheel += PopupListView_MouseWheel;

        Popup.Closing += Popup_Closing;

    }

    [DefaultValue(false)]
    [Description("Gets or sets value indicating whether item below mouse is selected.")]
    public bool AutoSelectItemBelowMouse { get; set; }

    /// <summary>
    /// Redeclared only to give the designer a default of None, matching the constructor; get and
    /// set pass straight through to the base.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(BorderStyle.None)]
    [DispId(-504)]
    [Description("Gets or sets the border style of the control.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public new BorderStyle BorderStyle
    {
        get
        {
            return base.BorderStyle;
        }
        set
        {
            base.BorderStyle = value;
        }
    }

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [NotNull] // Contract: this.Popup != null;
    [Description("Parent drop down control.")]
    public ToolStripDropDown Popup { get; private set; }

    public void SetToolTip([CanBeNull] ToolTip toolTip)
    {
        if (toolTip == null)
        {
            _toolTipWithDelay = null;
            return;
        }

        // The predicate here only checks that the view is visible, unlike the combo box version,
        // which also checks the selection.
        _toolTipWithDelay = new ToolTipWithDelay(toolTip, this, o => Test(o));
        _toolTipWithDelay.InitialToolTipDelay = 200;
    }

    public void SetSize(Size size)
    {
        Popup.Size = size;
        // Subtracts the drop-down padding: the width loses 2 + 2 and the height 2 + 0, so a 200 x
        // 100 request gives a 196 x 98 view inside a 200 x 100 drop-down.
        Size = new Size(size.Width - 4, size.Height - 2);
    }

    private void Popup_Closing([NotNull] object sender, [NotNull] ToolStripDropDownClosingEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void CloseToolTip(bool onlyHide)
    {
        // A full close also forgets the last item and position, so the next hover over the same
        // item shows its tip again; onlyHide keeps them and only hides the current tip.
        if (!onlyHide)
        {
            _lastMousePosition = Point.Empty;
            _lastItemWithToolTip = null;
        }
        if (_toolTipWithDelay != null)
        {
            _toolTipWithDelay.Hide();
        }
    }

    private void PopupListView_KeyPress([NotNull] object sender, [NotNull] KeyPressEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void PopupListView_MouseWheel([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void PopupListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void PopupListView_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void PopupListView_ItemMouseHover([NotNull] object sender, [NotNull] ListViewItemMouseHoverEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void PopupListView_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void SelectItemBelowMouse([CanBeNull] ListView listView, int x, int y)
    {
        if (listView == null)
        {
            return;
        }

        // Negative coordinates mean the pointer is outside the view: the stored position is
        // cleared, and the tooltip state is left as it is.
        if ((x < 0) || (y < 0))
        {
            _lastMousePosition = Point.Empty;
            return;
        }

        _lastMousePosition = new Point(x, y);

        var info = listView.HitTest(x, y);

        if (info.Item != null)
        {

            // Work is done only when the pointer reaches a different item, so repeated moves
            // within one item do not restart the tooltip delay.
            if (!ReferenceEquals(_lastItemWithToolTip, info.Item))
            {
                _lastItemWithToolTip = info.Item;

                if (AutoSelectItemBelowMouse)
                {
                    // The whole selection is cleared before selecting, so with
                    // AutoSelectItemBelowMouse on, the item under the pointer ends up as the only
                    // selected and focused one.
                    if (!_lastItemWithToolTip.Selected)
                    {
                        // Select item below mouse
                        listView.SelectedItems.Clear();
                        _lastItemWithToolTip.Selected = true;
                        _lastItemWithToolTip.Focused = true;
                    }
                }


                var rect = _lastItemWithToolTip.Bounds;

                if (_toolTipWithDelay != null)
                {
                    // The tip is placed at the pointer's x and at the item's bottom edge, so it
                    // appears just below the hovered row.
                    _toolTipWithDelay.Show(_lastItemWithToolTip.ToolTipText, new Point(x, rect.Y + rect.Height), _lastItemWithToolTip);
                    return;
                }
            }
        }
        else
        {
            // Over empty space the last item is forgotten and any tip is hidden, so moving back
            // onto the same item shows its tip again.
            _lastItemWithToolTip = null;

            if (_toolTipWithDelay != null)
            {
                _toolTipWithDelay.Hide();
            }
        }
    }

    private bool Test([CanBeNull] object o)
    {
        return Visible;
    }

    protected override void Dispose(bool disposing)
    {
        // The IsDisposed checks make a repeated Dispose harmless; the drop-down and the host are
        // disposed only if they are not already gone.
        if (disposing && !IsDisposed)
        {
            if (_toolTipWithDelay != null)
            {
                _toolTipWithDelay.Dispose();
                _toolTipWithDelay = null;
            }
            if (!Popup.IsDisposed)
            {
                this.Popup.Dispose();
            }
            if ((_host != null) && !_host.IsDisposed)
            {
                _host.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
        // ReSharper disable InvocationIsSkipped
        System.Diagnostics.Contracts.Contract.Invariant(Popup != null);
        // ReSharper restore InvocationIsSkipped
    }

    private bool _lastActionWasMouseMove;

    /// <summary>
    /// Item whose tip was last requested; SelectItemBelowMouse compares it by reference.
    /// </summary>
    [CanBeNull]
    private ListViewItem _lastItemWithToolTip;

    [CanBeNull]
    private ToolTipWithDelay _toolTipWithDelay;

    [CanBeNull]
    private readonly ToolStripControlHost _host;

    /// <summary>
    /// Last pointer position inside the view, or Point.Empty when the pointer is outside or after a
    /// full close.
    /// </summary>
    private Point _lastMousePosition = Point.Empty;

}

}
