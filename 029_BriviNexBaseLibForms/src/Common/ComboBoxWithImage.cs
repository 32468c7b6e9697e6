/*
 * Adds image and delayed-tooltip support to an existing ComboBox that has an ImageList. SetToolTip
 * wraps a WinForms ToolTip in a ToolTipWithDelay whose predicate, Test, accepts a tip only while
 * the list is dropped down and the item is the current selection. SetDropDownHeight sizes the
 * drop-down from the item heights. The instance owns the ToolTipWithDelay it creates and releases
 * it in Dispose, or when SetToolTip replaces it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Internal class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class ComboBoxWithImage : IDisposable
{

    public ComboBoxWithImage([NotNull] ComboBox comboBox, [NotNull] ImageList imageList)
    {
        // Both arguments must be non-null, and the object invariant requires the combo box and
        // image list fields to stay set.
        ContractUtils.RequiresNotNull(comboBox, "comboBox");
        ContractUtils.RequiresNotNull(imageList, "imageList");
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public int VerticalItemPadding { get; set; }

    public void SetToolTip([CanBeNull] ToolTip toolTip)
    {
        // The previous wrapper is disposed first so that its timer does not keep running after a
        // new tooltip, or none, is set.
        if (_toolTipWithDelay != null)
        {
            _toolTipWithDelay.Dispose();
            _toolTipWithDelay = null;
        }

        if (toolTip == null)
        {
            _toolTipWithDelay = null;
            return;
        }

        _toolTipWithDelay = new ToolTipWithDelay(toolTip, _comboBox, o => Test(o));
        // 200 becomes the wrapper's Timer interval, so a tip appears about 200 ms after Show is
        // called.
        _toolTipWithDelay.InitialToolTipDelay = 200;
    }

    public void SetDropDownHeight(int maxItems)
    {
        var maxHeight = 0;
        // Sums the heights of at most maxItems items, fewer if the list is shorter. For 3 items 15
        // px high and maxItems 5 the sum is 45, plus 4 gives 49.
        for (var i = 0; i < maxItems && i < _comboBox.Items.Count; i++)
        {
            maxHeight += _comboBox.GetItemHeight(i);
        }
        maxHeight += 4;

        // DropDownHeight accepts only values of at least 1; even with maxItems 0 the sum is 4, so
        // the value passes.
        if (maxHeight >= 1)
        {
            _comboBox.DropDownHeight = maxHeight;
        }
    }

    private void comboBox_DropDownClosed([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void comboBox_MeasureItem([NotNull] object sender, [NotNull] MeasureItemEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
        System.Diagnostics.Contracts.Contract.Requires(e.Index >= 0);
        System.Diagnostics.Contracts.Contract.Requires(e.Index < _comboBox.Items.Count);
        System.Diagnostics.Contracts.Contract.Requires(e.Graphics != null);
    }

    private void comboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private bool Test([CanBeNull] object o)
    {
        // A tip counts as valid only while the combo is visible, its list is open and o is the
        // same object as SelectedItem; reference equality keeps apart items that compare equal.
        if (!_comboBox.Visible)
        {
            return false;
        }
        if (!_comboBox.DroppedDown)
        {
            return false;
        }
        return ReferenceEquals(_comboBox.SelectedItem, o);
    }

    [NotNull] private readonly ComboBox _comboBox;
    [NotNull] private readonly ImageList _imageList;
    [CanBeNull] private ToolTipWithDelay _toolTipWithDelay;

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (_toolTipWithDelay != null)
            {
                _toolTipWithDelay.Dispose();
                _toolTipWithDelay = null;
            }
        }
    }

    public void Dispose()
    {
        // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
        Dispose(true);
        // Take yourself off the Finalization queue 
        // to prevent finalization code for this object
        // from executing a second time.
        GC.SuppressFinalize(this);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
        // ReSharper disable InvocationIsSkipped
        System.Diagnostics.Contracts.Contract.Invariant(_comboBox != null);
        System.Diagnostics.Contracts.Contract.Invariant(_imageList != null);
        // ReSharper restore InvocationIsSkipped
    }

}

}
