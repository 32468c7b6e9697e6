/*
 * Shows a tracking balloon tooltip next to a parent window. It creates a native tooltip-class
 * window, registers one tool with it through marshalled TOOLINFO messages, places it at a point on
 * the parent's client rectangle chosen by Alignment, and turns tracking on. Show reads all
 * properties at once, so they must be set first, and it tears down any earlier balloon, so it can
 * be called again on the same instance. Teardown goes through Dispose, which is reached from the
 * auto-pop timer, from the parent form moving or losing activation, and from the native window
 * closing. After the first completed Dispose, later calls do nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Displays balloon notifications.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class Balloon : IDisposable
{
   #region Private Fields

   /// <summary>
   /// Window whose client rectangle the balloon points at. When it is a Control inside a Form, Show
   /// also hooks that form's Deactivate and Move events.
   /// </summary>
   [CanBeNull]
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private IWin32Window? _parentControl;
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private BalloonAlignment _alignment = BalloonAlignment.BottomMiddle;
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private BalloonPosition _position;
   [DebuggerBrowsable(DebuggerBrowsableState.Never)]
   private bool _isStemCentered;
   [NotNull]
   private readonly BalloonWindow _balloonWindow;
   /// <summary>
   /// Last TOOLINFO sent to the native window. Close reuses it to switch tracking off, so it must
   /// describe the same tool that Show registered.
   /// </summary>
   private TOOLINFO _toolInfo;
   /// <summary>
   /// Set at the end of Dispose(bool). From then on, Dispose skips Close and does not raise
   /// Disposed again.
   /// </summary>
   private bool _disposed;
   /// <summary>
   /// Width sent with TTM_SETMAXTIPWIDTH so that long Text wraps instead of forming one wide line.
   /// </summary>
   private const int MaxWidth = 250;

   #endregion

   #region Construction

   public Balloon()
   {
      _text = "";
      _title = "";
      _balloonWindow = new BalloonWindow();
      // When the native window closes, this object is disposed, which unhooks the parent events
      // and stops the timer.
      _balloonWindow.WindowClosed += Dispose;
   }

   #endregion

   #region Private Fields

   [NotNull]
   private string _text;
   [CanBeNull]
   private Timer? _timer;
   [NotNull]
   private string _title;
   /// <summary>
   /// Records whether Show attached handlers to the parent form, so that Close removes them only
   /// when they were added.
   /// </summary>
   private bool _parentFormDeactivatedEventHooked;

   #endregion

   #region Public Properties

   /// <summary>
   /// Delay before the balloon closes itself, used as the timer interval. Zero or less keeps it
   /// open until another trigger disposes it.
   /// </summary>
   [DefaultValue(0)]
   public int AutoPopDelay { get; set; }

   [CanBeNull]
   public IWin32Window? ParentControl
   {
      get => _parentControl;
      set => _parentControl = value;
   }

   [InvalidValue(null, typeof(ArgumentNullException))]
   [NotNull]
   public string Title
   {
      get => _title;
      // Null is rejected, as the InvalidValue attribute declares, so Show can copy Title to
      // unmanaged memory without a check.
      set => _title = Check.PassThroughNonNull(value, nameof(value));
   }

   [InvalidValue(null, typeof(ArgumentNullException))]
   [NotNull]
   public string Text
   {
      get => _text;
      set => _text = Check.PassThroughNonNull(value, nameof(value));
   }

   public BalloonIcon Icon { get; set; }

   public BalloonAlignment Alignment
   {
      get => _alignment;
      set => _alignment = value;
   }

   public BalloonPosition Position
   {
      get => _position;
      set => _position = value;
   }

   public bool IsStemCentered
   {
      get => _isStemCentered;
      set => _isStemCentered = value;
   }

   /// <summary>
   /// When true, Show adds TTF_ABSOLUTE to the tool flags.
   /// </summary>
   public bool IsPositionAbsolute { get; set; }

   #endregion

   #region Public Events

   [field: NonSerialized]
   public event EventHandler? Disposed;

   #endregion

   #region Public Methods

   public void Show()
   {
      // Closing first unhooks handlers left by a previous Show, stops its timer and destroys its
      // native window before a new one is made.
      Close();

      // Only a Control parent yields a top-level Form. A bare IWin32Window gets no Move or
      // Deactivate hooks, so only the timer or the window closing dismisses the balloon.
      var topLevelForm = (_parentControl as Control)?.TopLevelControl as Form;
      if (topLevelForm != null)
      {
         topLevelForm.Deactivate += ParentForm_Deactivate;
         topLevelForm.Move += ParentForm_Move;
         _parentFormDeactivatedEventHooked = true;
      }

      var createParams = new CreateParams
      {
         ClassName = "tooltips_class32",
         // WS_POPUP | TTS_ALWAYSTIP | TTS_NOPREFIX | TTS_BALLOON
         Style = unchecked((int)0x80000043),
      };
      // The handle is recreated on every Show because Close destroyed the previous one.
      _balloonWindow.CreateHandle(createParams);

      _toolInfo = new TOOLINFO();
      // cbSize tells the native control the size of the structure it is given.
      _toolInfo.cbSize = Marshal.SizeOf(_toolInfo);
      // TTF_IDISHWND | TTF_SUBCLASS | TTF_TRACK | TTF_TRANSPARENT | TTF_PARSELINKS
      _toolInfo.uFlags = 0x1131;
      if (IsPositionAbsolute)
      {
         _toolInfo.uFlags |= NativeMethods.TTF_ABSOLUTE;
      }
      if (_isStemCentered)
      {
         _toolInfo.uFlags |= NativeMethods.TTF_CENTERTIP;
      }

      // Without a parent, a zero handle is used for the tool and for the rectangle calls.
      var parentHandle = _parentControl?.Handle ?? IntPtr.Zero;

      _toolInfo.uId = _balloonWindow.Handle;
      _toolInfo.lpszText = Text;
      _toolInfo.hwnd = parentHandle;

      // The parent's client rectangle is turned into screen coordinates; SetBalloonPosition
      // derives the stem point from it.
      NativeMethods.GetClientRect(parentHandle, ref _toolInfo.rect);
      NativeMethods.ClientToScreen(parentHandle, ref _toolInfo.rect);

      // Makes the balloon topmost without activating, moving or resizing it, so focus stays in the
      // parent.
      NativeMethods.SetWindowPos(
        _balloonWindow.Handle, NativeMethods.HWND_TOPMOST.Handle,
        0, 0, 0, 0,
        NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOSIZE);

      // The message carries a pointer, so the structure is copied to unmanaged memory. Reading it
      // back after TTM_ADDTOOL keeps _toolInfo in step with the registered tool.
      var ptrTI = Marshal.AllocHGlobal(Marshal.SizeOf(_toolInfo));
      Marshal.StructureToPtr(_toolInfo, ptrTI, false);
      NativeMethods.SendMessage(_balloonWindow.Handle, NativeMethods.TTM_ADDTOOL, 0, ptrTI);
      // Extra to ensure the tool is / the tools are all added...
      _toolInfo = (TOOLINFO)Marshal.PtrToStructure(ptrTI, typeof(TOOLINFO));

      // TTM_SETMAXTIPWIDTH
      NativeMethods.SendMessage(_balloonWindow.Handle,
        0x418, 0, new IntPtr(MaxWidth));

      // Title is copied into unmanaged memory, and Icon's numeric value goes in wParam to pick the
      // title icon.
      var ptrTitle = Marshal.StringToHGlobalAuto(Title);
      // TTM_SETTITLEW
      NativeMethods.SendMessage(_balloonWindow.Handle, 0x421, (int)Icon, ptrTitle);

      SetBalloonPosition(_toolInfo.rect);

      // Both buffers are freed only after every message that used them has been sent.
      Marshal.FreeHGlobal(ptrTI);
      Marshal.FreeHGlobal(ptrTitle);

      // Extra to insure you have a new ToolInfo
      var toolTipHandle = Marshal.AllocHGlobal(Marshal.SizeOf(_toolInfo));
      // A fresh copy of the current _toolInfo goes with TTM_TRACKACTIVATE, where wParam -1
      // switches tracking on.
      Marshal.StructureToPtr(_toolInfo, toolTipHandle, false);

      // TTM_TRACKACTIVATE
      NativeMethods.SendMessage(_balloonWindow.Handle, 0x411, -1, toolTipHandle);

      Marshal.FreeHGlobal(toolTipHandle);

      // The timer starts only for a positive delay, since a Windows Forms timer does not accept a
      // zero interval.
      if (AutoPopDelay > 0)
      {
         StartTimer(AutoPopDelay);
      }
   }

   #endregion

   #region Parent Form Events

   // ReSharper disable UnusedParameter.Local
   private void ParentForm_Move([NotNull] object sender, [NotNull] EventArgs e)
   {
      // Moving the parent form would leave the balloon pointing at the old place, so it is
      // dismissed.
      Dispose();
   }

   private void ParentForm_Deactivate([NotNull] object sender, [NotNull] EventArgs e)
   {
      // Switching away from the parent form dismisses the balloon.
      Dispose();
   }

   #endregion

   #region Private Methods

   /// <summary>
   /// The timer is created once and reused; its Tick disposes the balloon.
   /// </summary>
   private void StartTimer(int interval)
   {
      if (_timer == null)
      {
         _timer = new Timer();
         _timer.Tick += TimerHandler;
      }

      if (_timer != null)
      {
         _timer.Interval = interval;
         _timer.Start();
      }
   }

   /// <summary>
   /// Disposes the timer and clears the field, so a later StartTimer builds a new one.
   /// </summary>
   protected void StopTimer()
   {
      if (_timer != null)
      {
         _timer.Stop();
         _timer.Dispose();
         _timer = null;
      }
   }

   // ReSharper disable UnusedParameter.Local
   private void TimerHandler([NotNull] object sender, [NotNull] EventArgs e)
   {
      Dispose();
   }

   /// <summary>
   /// Reverses Show: unhooks the parent handlers, stops the timer, sends TTM_TRACKACTIVATE with
   /// wParam 0 to stop tracking, and destroys the native handle.
   /// </summary>
   private void Close()
   {
      if (_parentFormDeactivatedEventHooked)
      {
         var topLevelForm = (_parentControl as Control)?.TopLevelControl as Form;
         if (topLevelForm != null)
         {
            _parentFormDeactivatedEventHooked = false;
            topLevelForm.Deactivate -= ParentForm_Deactivate;
            topLevelForm.Move -= ParentForm_Move;
         }
      }

      StopTimer();

      var ptrTI = Marshal.AllocHGlobal(Marshal.SizeOf(_toolInfo));
      Marshal.StructureToPtr(_toolInfo, ptrTI, false);
      // TTM_TRACKACTIVATE
      NativeMethods.SendMessage(_balloonWindow.Handle, 0x411, 0, ptrTI);
      Marshal.FreeHGlobal(ptrTI);

      _balloonWindow.DestroyHandle();
   }

   /// <summary>
   /// Example: left 100, top 50, right 300, bottom 80 with BottomMiddle gives x = 100 + 150 = 250
   /// and y = 50 + 80 = 130; right and bottom are added to left and top.
   /// </summary>
   private void SetBalloonPosition(NativeMethods.RECT rect)
   {
      var x = 0;
      var y = 0;
      // An alignment without a case leaves the point at 0,0.
      switch (_alignment)
      {
         case BalloonAlignment.TopLeft:
            x = rect.left;
            y = rect.top;
            break;
         case BalloonAlignment.TopMiddle:
            x = rect.left + (rect.right / 2);
            y = rect.top;
            break;
         case BalloonAlignment.TopRight:
            x = rect.left + rect.right;
            y = rect.top;
            break;
         case BalloonAlignment.LeftMiddle:
            x = rect.left;
            y = rect.top + (rect.bottom / 2);
            break;
         case BalloonAlignment.RightMiddle:
            x = rect.left + rect.right;
            y = rect.top + (rect.bottom / 2);
            break;
         case BalloonAlignment.BottomLeft:
            x = rect.left;
            y = rect.top + rect.bottom;
            break;
         case BalloonAlignment.BottomMiddle:
            x = rect.left + (rect.right / 2);
            y = rect.top + rect.bottom;
            break;
         case BalloonAlignment.BottomRight:
            x = rect.left + rect.right;
            y = rect.top + rect.bottom;
            break;
         default:
            break;
      }

      // x and y are packed into one value, which is sent as lParam of TTM_TRACKPOSITION.
      var coord = NativeMethods.MAKELONG(x, y);
      var ptrCoord = new IntPtr(coord);
      // TTM_TRACKPOSITION
      NativeMethods.SendMessage(_balloonWindow.Handle, 0x412, 0, ptrCoord);
   }

   #endregion

   #region Disposal

   /// <summary>
   /// Releases all resources currently used by this <see cref="Balloon"/> instance.
   /// </summary>
   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }

   /// <summary>
   /// Releases all resources currently used by this object.
   /// </summary>
   protected virtual void Dispose(bool disposing)
   {
      if (!_disposed)
      {
         // Close runs before Disposed is raised, so handlers see the balloon already gone.
         Close();
         Disposed?.Invoke(this, EventArgs.Empty);

         _disposed = true;
      }
   }

   #endregion

   #region Invariants

   [UsedImplicitly]
   private void ObjectInvariant()
   {
   }

   #endregion
}
