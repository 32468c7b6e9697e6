namespace BriviNex.BaseLib.Forms.Common
{
using JetBrains.Annotations;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;

using BriviNex.BaseLib.Testing;

/// <summary>
/// A little baloon box with border, icon, title and text that can pop up any Control object.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class Balloon : IDisposable
{
    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
        Justification = "We won't rely on behavior of virtual methods.")]
    public Balloon()
    {
        Text = "";
        Title = "";
        _balloonWindow = new BalloonWindow();
        // A click on the balloon window raises WindowClosed, which disposes this balloon; Dispose
        // is idempotent, so a later explicit Dispose does nothing.
        _balloonWindow.WindowClosed += Dispose;
    }

    [System.ComponentModel.DefaultValue(0)]
    public int AutoPopDelay
    { get; set; }

    /// <summary>
    /// ParentControl.
    /// </summary>
    /// <remarks>
    /// Use the ParentControl property to set the Control object that the
    /// Balloon object will pop up.
    /// </remarks>
    [CanBeNull]
    public IWin32Window ParentControl
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        get { return _parentControl; }
        set { _parentControl = value; }
    }

    /// <summary>
    /// Title.
    /// </summary>
    /// <remarks>
    /// In title you set the header text displayed on the balloon box itself directed
    /// like the former MessageBox.
    /// Use text shorter then maximum width (250 pixels) or add a new line and text
    /// for a new line (use as expected). Default empty string.
    /// </remarks>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string Title { get; set; }

    /// <summary>
    /// Text.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string Text { get; set; }

    /// <summary>
    /// Icon.
    /// </summary>
    /// <remarks>
    /// Setting Icon controls what icon to diplay on the balloon box.
    /// </remarks>
    public BalloonIcon Icon
    {
        get { return _icon; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        set { _icon = value; }
    }

    /// <summary>
    /// Alignment.
    /// </summary>
    /// <remarks>
    /// Setting Alignment controls the point on the balloonbox where the balloon
    /// stem points to.
    /// </remarks>
    public BalloonAlignment Alignment
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        get { return _alignment; }
        set { _alignment = value; }
    }

    /// <summary>
    /// Position.
    /// </summary>
    /// <remarks>
    /// Setting Position gives you the ability to position the balloon box differently
    /// to the Control.
    /// </remarks>
    public BalloonPosition Position
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        get { return _position; }
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        set { _position = value; }
    }

    /// <summary>
    /// IsStemCentered.
    /// </summary>
    /// <remarks>
    /// Set IsStemCentered to true to force the balloon stem to be centered instead of
    /// being positioned in a way to fit ParentControl.
    /// </remarks>
    public bool IsStemCentered
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Framework property")]
        get { return _isStemCentered; }
        set { _isStemCentered = value; }
    }

    /// <summary>
    /// IsPositionAbsolute.
    /// </summary>
    /// <remarks>
    /// If IsPositionAbsolute is set to true the Alignment property will no longer controle the stems
    /// position along an edge of the balloonbox. The stem will alway be position at edge middle
    /// or in a corner depending on the position in the ParentControl object.
    /// Setting IsStemCentered to true will force the stem to be moved to the edge middle of the
    /// balloonbox if not corner alignment is possible.
    /// </remarks>
    public bool IsPositionAbsolute
    { get; set; }

    /// <summary>
    /// Disposed event.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Disposed;


    private void ParentForm_Move([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void ParentForm_Deactivate([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    private void StartTimer(int interval)
    {
        // The timer is created lazily and reused, so Tick is hooked only once per timer instance.
        if (_timer == null)
        {
            _timer = new System.Windows.Forms.Timer();
            _timer.Tick += TimerHandler;
        }
        // Interval is in milliseconds and must be positive, or the Timer setter throws.
        _timer.Interval = interval;
        _timer.Start();
    }

    protected void StopTimer()
    {
        // A local copy is used so the field is nulled only after the same instance is stopped and
        // disposed.
        System.Windows.Forms.Timer tmr = _timer;
        if (tmr != null)
        {
            tmr.Stop();
            tmr.Dispose();
            _timer = null;
        }
    }

    private void TimerHandler([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(e, "e");
    }

    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SecuritySafeCritical]
    private void Close()
    {
        IntPtr ptr;

        // The flag is cleared only when the top-level form is found, so the unhooking is tried
        // again on a later call.
        if (_parentFormDeactivatedeventHooked)
        {
            // Only a Control parent can lead to a form; any other IWin32Window yields null here.
            Form parentForm = (ParentControl as Control)?.TopLevelControl as Form;

            if (parentForm != null)
            {
                _parentFormDeactivatedeventHooked = false;
                parentForm.Deactivate -= ParentForm_Deactivate;
                parentForm.Move -= ParentForm_Move;
            }
        }
        this.StopTimer();
        // The TOOLINFO is copied to unmanaged memory because the message takes a pointer; the
        // block must stay alive until SendMessage returns and is then freed.
        ptr = Marshal.AllocHGlobal(Marshal.SizeOf<TOOLINFO>(_toolInfo));
        Marshal.StructureToPtr(_toolInfo, ptr, false);
        NativeMethods.SendMessage(_balloonWindow.Handle, TTM_TRACKACTIVATE, 0, ptr); // deactivate tracking tooltip
        // remove balloon box
        Marshal.FreeHGlobal(ptr);
        // The handle is destroyed only after the tracking tooltip is deactivated, since that
        // message needs the live handle.
        _balloonWindow.DestroyHandle();
    }

    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SecuritySafeCritical]
    private void SetBalloonPosition(NativeMethods.RECT rect)
    {
        int x = 0;
        int y = 0;

        switch (_alignment)
        {
        case BalloonAlignment.TopLeft:
            x = rect.left;
            y = rect.top;
            break;
        case BalloonAlignment.TopMiddle:
            // Here right and bottom are used as width and height, so a rect of left 10 and right
            // 100 gives x = 10 + 50 = 60.
            x = rect.left + (rect.right/2);
            y = rect.top;
            break;
        case BalloonAlignment.TopRight:
            x = rect.left + rect.right;
            y = rect.top;
            break;
        case BalloonAlignment.LeftMiddle:
            x = rect.left;
            y = rect.top + (rect.bottom/2);
            break;
        case BalloonAlignment.RightMiddle:
            x = rect.left + rect.right;
            y = rect.top + (rect.bottom/2);
            break;
        case BalloonAlignment.BottomLeft:
            x = rect.left;
            y = rect.top + rect.bottom;
            break;
        case BalloonAlignment.BottomMiddle:
            x = rect.left + (rect.right/2);
            y = rect.top + rect.bottom;
            break;
        case BalloonAlignment.BottomRight:
            x = rect.left + rect.right;
            y = rect.top + rect.bottom;
            break;
        }
        // Packs x into the low word and y into the high word, so coordinates must fit in 16 bits;
        // for example x 60 and y 20 give 0x0014003C.
        int temp1 = NativeMethods.MAKELONG(x, y);
        IntPtr wParam = new IntPtr(temp1);
        NativeMethods.SendMessage(_balloonWindow.Handle, TTM_TRACKPOSITION, 0, wParam);

    }

    /// <summary>
    /// Public Dispose() method.
    /// </summary>
    /// <remarks>
    /// Closing or Disposing the Balloon object will close the balloon and
    /// close this object without an error.
    /// </remarks>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeat calls do nothing, so a click-close followed by an explicit Dispose
        // runs Close and raises Disposed only once.
        if (!_disposed)
        {
            this.Close();
            // Disposed is raised before _disposed is set, so a handler that calls Dispose again
            // would run Close a second time.
            Disposed?.Invoke(this, EventArgs.Empty);
            _disposed = true;
        }
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_balloonWindow != null);
        Contract.Invariant(Title != null);
        Contract.Invariant(Text != null);
    }

    private const int MaxWidth = 250;
    private const int TTM_TRACKACTIVATE = 0x0411;
    private const int TTM_TRACKPOSITION = 0x0412;

    [NotNull]
    private readonly BalloonWindow _balloonWindow;
    [CanBeNull]
    private System.Windows.Forms.Timer _timer;
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IWin32Window _parentControl;
    private bool _parentFormDeactivatedeventHooked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BalloonAlignment _alignment = BalloonAlignment.BottomMiddle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BalloonIcon _icon;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BalloonPosition _position;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isStemCentered;
    private TOOLINFO _toolInfo;
    private bool _disposed;
}

}
