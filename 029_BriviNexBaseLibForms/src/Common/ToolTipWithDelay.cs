/*
 * Delays a WinForms ToolTip. Show records the text, location and item, then starts a Timer for
 * InitialToolTipDelay milliseconds instead of showing the tip at once. Hide removes any tip shown
 * for the parent control. The owner's Predicate is kept in _test; the owners in this library pass
 * lambdas that check visibility or selection. The instance owns its Timer and disposes it in
 * Dispose.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Internal class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class ToolTipWithDelay : IDisposable
{

    /// <summary>
    /// All three arguments must be non-null, and the object invariant requires the parent, tooltip,
    /// predicate and timer fields to stay set.
    /// </summary>
    public ToolTipWithDelay([NotNull] ToolTip toolTip, [NotNull] Control parent, [NotNull] Predicate<object> test)
    {
        ContractUtils.RequiresNotNull(toolTip, "toolTip");
        ContractUtils.RequiresNotNull(parent, "parent");
        ContractUtils.RequiresNotNull(test, "test");
    }

    /// <summary>
    /// Show uses this as Timer.Interval, which must be at least 1, so set it before calling Show
    /// with text; both owners set it to 200.
    /// </summary>
    public int InitialToolTipDelay { get; set; }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public int MaxToolTipDisplayTime { get; set; }

    private void _timer_Tick([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable InvocationIsSkipped
        System.Diagnostics.Contracts.Contract.Invariant(_timer != null);
        System.Diagnostics.Contracts.Contract.Invariant(_parent != null);
        System.Diagnostics.Contracts.Contract.Invariant(_toolTip != null);
        System.Diagnostics.Contracts.Contract.Invariant(_test != null);
        // ReSharper restore InvocationIsSkipped
    }

    [NotNull] private readonly Control _parent;
    [NotNull] private readonly ToolTip _toolTip;
    [NotNull] private readonly Timer _timer = new Timer();
    [CanBeNull][LocalizationRequired] private string _text;
    private Point _location = Point.Empty;
    [CanBeNull] private object _item;
    [NotNull] private readonly Predicate<object> _test;

    /// <summary>
    /// Display the specified tooltip.
    /// </summary>
    /// <param name="text" />
    /// <param name="location"></param>
    /// <param name="item"></param>
    public void Show([CanBeNull][LocalizationRequired] string text, Point location, [CanBeNull] object item)
    {
        // Stopping the timer and hiding first cancels any pending or visible tip, so only the
        // latest request can appear.
        _timer.Stop();
        _toolTip.Hide(_parent);
        _text = text;
        _location = location;
        _item = item;
        // Null text or a hidden parent only records the request; no timer starts, so nothing is
        // shown.
        if (_text != null && _parent.Visible)
        {
            _timer.Interval = InitialToolTipDelay;
            _timer.Start();
        }
    }

    /// <summary>
    /// Hide the tooltip.
    /// </summary>
    public void Hide()
    {
        // Hides the visible tip only; a pending timer is not stopped here.
        _toolTip.Hide(_parent);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The Timer is the only resource this type creates; the ToolTip and the parent belong
            // to the caller and are left alive.
            _timer.Dispose();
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

}

}
