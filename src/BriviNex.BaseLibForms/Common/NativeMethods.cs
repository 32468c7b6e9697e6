using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// The Win32 window messages, notifications, structures and functions that the controls of this assembly use
    /// (user32, comctl32 and uxtheme), with a few helpers built on them.
    /// </summary>
    /// <remarks>
    /// The helpers work through the public control handles; where the platform has no Win32 window behind a control
    /// (Windows Forms under Mono), they do nothing.
    /// </remarks>
    internal static class NativeMethods
    {
        #region Window messages

        public const int WM_DESTROY = 0x0002;
        public const int WM_SETREDRAW = 0x000B;
        public const int WM_PAINT = 0x000F;
        public const int WM_ERASEBKGND = 0x0014;
        public const int WM_SETCURSOR = 0x0020;
        public const int WM_MOUSEACTIVATE = 0x0021;
        public const int WM_WINDOWPOSCHANGING = 0x0046;
        public const int WM_NOTIFY = 0x004E;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_HSCROLL = 0x0114;
        public const int WM_VSCROLL = 0x0115;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_REFLECT = 0x2000;
        public const int WM_NOTIFYREFLECT = WM_REFLECT + WM_NOTIFY;

        #endregion

        #region Control messages and notifications

        public const int EM_SETSEL = 0x00B1;
        public const int EM_SETMARGINS = 0x00D3;
        public const int WM_SETFONT = 0x0030;
        public const int EC_RIGHTMARGIN = 0x0002;
        public const int EM_SETCUEBANNER = 0x1501;
        public const int CBN_DROPDOWN = 7;

        public const int LVM_FIRST = 0x1000;
        public const int LVM_GETITEMCOUNT = LVM_FIRST + 4;
        public const int LVM_GETEDITCONTROL = LVM_FIRST + 24;
        public const int TVM_GETEDITCONTROL = 0x110F;
        public const int LVM_SETCOLUMNWIDTH = LVM_FIRST + 30;
        public const int LVM_GETHEADER = LVM_FIRST + 31;
        public const int LVM_ISITEMVISIBLE = LVM_FIRST + 182;
        public const int LVSCW_AUTOSIZE = -1;
        public const int LVSCW_AUTOSIZE_USEHEADER = -2;
        public const int HDM_FIRST = 0x1200;
        public const int HDM_GETITEM = HDM_FIRST + 11;
        public const int HDM_SETITEM = HDM_FIRST + 12;
        public const int LVN_FIRST = -100;
        public const int LVN_ITEMCHANGING = LVN_FIRST - 0;
        public const int LVN_ITEMCHANGED = LVN_FIRST - 1;
        public const int LVN_DELETEITEM = LVN_FIRST - 3;
        public const int LVIF_STATE = 0x0008;
        public const int LVIS_FOCUSED = 0x0001;

        public const int HDN_FIRST = -300;
        public const int HDN_ITEMCHANGINGA = HDN_FIRST - 0;
        public const int HDN_ITEMCHANGEDA = HDN_FIRST - 1;
        public const int HDN_DIVIDERDBLCLICKA = HDN_FIRST - 5;
        public const int HDN_BEGINTRACKA = HDN_FIRST - 6;
        public const int HDN_ENDTRACKA = HDN_FIRST - 7;
        public const int HDN_ITEMCHANGINGW = HDN_FIRST - 20;
        public const int HDN_ITEMCHANGEDW = HDN_FIRST - 21;
        public const int HDN_DIVIDERDBLCLICKW = HDN_FIRST - 25;
        public const int HDN_BEGINTRACKW = HDN_FIRST - 26;
        public const int HDN_ENDTRACKW = HDN_FIRST - 27;

        public const int NM_CUSTOMDRAW = -12;
        public const int CDDS_PREPAINT = 0x00000001;
        public const int CDDS_POSTPAINT = 0x00000002;
        public const int CDDS_ITEM = 0x00010000;
        public const int CDDS_ITEMPREPAINT = CDDS_ITEM | CDDS_PREPAINT;
        public const int CDDS_ITEMPOSTPAINT = CDDS_ITEM | CDDS_POSTPAINT;
        public const int CDRF_NOTIFYPOSTPAINT = 0x00000010;

        /// <summary>Custom draw stages.</summary>
        [Flags]
        public enum CDDS
        {
            CDDS_PREPAINT = NativeMethods.CDDS_PREPAINT,
            CDDS_POSTPAINT = NativeMethods.CDDS_POSTPAINT,
            CDDS_ITEMPREPAINT = NativeMethods.CDDS_ITEMPREPAINT,
            CDDS_ITEMPOSTPAINT = NativeMethods.CDDS_ITEMPOSTPAINT,
        }

        /// <summary>Custom draw return flags.</summary>
        [Flags]
        public enum CDRF
        {
            CDRF_DODEFAULT = 0,
            CDRF_NOTIFYPOSTPAINT = NativeMethods.CDRF_NOTIFYPOSTPAINT,
            CDRF_NOTIFYITEMDRAW = 0x00000020,
        }

        public const int TTM_ADDTOOL = 0x0432;
        public const int TTM_SETMAXTIPWIDTH = 0x0418;
        public const int TTF_CENTERTIP = 0x0002;
        public const int TTF_ABSOLUTE = 0x0080;

        public const int TB_THUMBPOSITION = 4;
        public const int TB_ENDTRACK = 8;
        public const int SB_LEFT = 6;
        public const int SB_BOTTOM = 7;
        public const int SB_HORZ = 0;
        public const int SB_VERT = 1;

        public const int HTTRANSPARENT = -1;
        public const int HTHSCROLL = 6;
        public const int HTVSCROLL = 7;

        public const int GWL_STYLE = -16;
        public const uint WS_VSCROLL = 0x00200000;
        public const uint WS_HSCROLL = 0x00100000;

        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOZORDER = 0x0004;
        public const int SWP_NOACTIVATE = 0x0010;

        public static readonly HandleRef HWND_TOPMOST = new HandleRef(null, new IntPtr(-1));
        public static readonly HandleRef HWND_NOTOPMOST = new HandleRef(null, new IntPtr(-2));

        /// <summary>Commands of <see cref="ShowWindow"/>.</summary>
        public enum ShowWindowCommand
        {
            SW_HIDE = 0,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
        }

        /// <summary>The parts of a <see cref="SCROLLINFO"/> that are read or set.</summary>
        [Flags]
        public enum ScrollInfoFlags
        {
            SIF_RANGE = 0x0001,
            SIF_PAGE = 0x0002,
            SIF_POS = 0x0004,
            SIF_TRACKPOS = 0x0010,
            SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS,
        }

        #endregion

        #region Structures

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMHDR
        {
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public int code;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMHEADER
        {
            public NMHDR hdr;
            public int iItem;
            public int iButton;
            public IntPtr pItem;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct HDITEM
        {
            /// <summary>The members of <see cref="HDITEM"/> that are valid.</summary>
            [Flags]
            public enum Masks
            {
                HDI_WIDTH = 0x0001,
                HDI_TEXT = 0x0002,
                HDI_FORMAT = 0x0004,
            }

            /// <summary>The format flags (<see cref="fmt"/>) of the sort arrows.</summary>
            public static class Formats
            {
                public const int SortDown = 0x0200;
                public const int SortUp = 0x0400;
            }

            public Masks mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct HDHITTESTINFO
        {
            public int pt_x;
            public int pt_y;
            public int flags;
            public int iItem;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMLISTVIEW
        {
            public NMHDR hdr;
            public int iItem;
            public int iSubItem;
            public int uNewState;
            public int uOldState;
            public int uChanged;
            public POINT ptAction;
            public IntPtr lParam;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct LVITEM
        {
            public int mask;
            public int iItem;
            public int iSubItem;
            public int state;
            public int stateMask;
            public IntPtr pszText;
            public int cchTextMax;
            public int iImage;
            public IntPtr lParam;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMCUSTOMDRAW
        {
            public NMHDR hdr;
            public int dwDrawStage;
            public IntPtr hdc;
            public RECT rc;
            public IntPtr dwItemSpec;
            public int uItemState;
            public IntPtr lItemlParam;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMLVCUSTOMDRAW
        {
            public NMCUSTOMDRAW nmcd;
            public int clrText;
            public int clrTextBk;
            public int iSubItem;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct NMTVCUSTOMDRAW
        {
            public NMCUSTOMDRAW nmcd;
            public int clrText;
            public int clrTextBk;
            public int iLevel;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class SCROLLINFO
        {
            public int cbSize = Marshal.SizeOf(typeof(SCROLLINFO));
            public ScrollInfoFlags fMask;
            public int nMin;
            public int nMax;
            public int nPage;
            public int nPos;
            public int nTrackPos;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COMBOBOXINFO
        {
            public int cbSize;
            public RECT rcItem;
            public RECT rcButton;
            public int stateButton;
            public IntPtr hwndCombo;
            public IntPtr hwndEdit;
            public IntPtr hwndList;
        }

        #endregion

        #region Functions

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative1(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) =>
            HasWin32Windows ? SendMessageNative1(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative2(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam) =>
            HasWin32Windows ? SendMessageNative2(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative3(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, string lParam) =>
            HasWin32Windows ? SendMessageNative3(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative4(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam) =>
            HasWin32Windows ? SendMessageNative4(hWnd, msg, wParam, ref lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative5(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam) =>
            HasWin32Windows ? SendMessageNative5(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative6(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam) =>
            HasWin32Windows ? SendMessageNative6(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative7(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam) =>
            HasWin32Windows ? SendMessageNative7(hWnd, msg, wParam, lParam) : IntPtr.Zero;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageHDHITTESTINFONative1(IntPtr hWnd, int msg, IntPtr wParam, ref HDHITTESTINFO lParam);

        public static IntPtr SendMessageHDHITTESTINFO(IntPtr hWnd, int msg, IntPtr wParam, ref HDHITTESTINFO lParam) =>
            HasWin32Windows ? SendMessageHDHITTESTINFONative1(hWnd, msg, wParam, ref lParam) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "PostMessage")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PostMessageNative1(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) =>
            HasWin32Windows ? PostMessageNative1(hWnd, msg, wParam, lParam) : false;

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRectNative1(IntPtr hWnd, ref RECT rect);

        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect) =>
            HasWin32Windows ? GetWindowRectNative1(hWnd, ref rect) : ManagedWindowRect(hWnd, ref rect, false);

        [DllImport("user32.dll", EntryPoint = "GetClientRect")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetClientRectNative1(IntPtr hWnd, ref RECT rect);

        public static bool GetClientRect(IntPtr hWnd, ref RECT rect) =>
            HasWin32Windows ? GetClientRectNative1(hWnd, ref rect) : ManagedWindowRect(hWnd, ref rect, true);

        [DllImport("user32.dll", EntryPoint = "ClientToScreen")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ClientToScreenNative1(IntPtr hWnd, ref RECT rect);

        public static bool ClientToScreen(IntPtr hWnd, ref RECT rect) =>
            HasWin32Windows ? ClientToScreenNative1(hWnd, ref rect) : ManagedClientToScreen(hWnd, ref rect);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowPosNative1(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags) =>
            HasWin32Windows ? SetWindowPosNative1(hWnd, hWndInsertAfter, x, y, cx, cy, flags) : ManagedSetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, flags);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShowWindowNative1(IntPtr hWnd, int nCmdShow);

        public static bool ShowWindow(IntPtr hWnd, int nCmdShow) =>
            HasWin32Windows ? ShowWindowNative1(hWnd, nCmdShow) : ManagedShowWindow(hWnd, nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetParent")]
        private static extern IntPtr SetParentNative1(IntPtr hWndChild, IntPtr hWndNewParent);

        public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent) =>
            HasWin32Windows ? SetParentNative1(hWndChild, hWndNewParent) : IntPtr.Zero;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern uint GetWindowLongNative1(IntPtr hWnd, int index);

        public static uint GetWindowLong(IntPtr hWnd, int index) =>
            HasWin32Windows ? GetWindowLongNative1(hWnd, index) : 0u;

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern uint SetWindowLongNative1(IntPtr hWnd, int index, uint newLong);

        public static uint SetWindowLong(IntPtr hWnd, int index, uint newLong) =>
            HasWin32Windows ? SetWindowLongNative1(hWnd, index, newLong) : 0u;

        [DllImport("user32.dll", EntryPoint = "GetScrollInfo")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetScrollInfoNative1(IntPtr hWnd, int bar, [In, Out] SCROLLINFO scrollInfo);

        public static bool GetScrollInfo(IntPtr hWnd, int bar, [In, Out] SCROLLINFO scrollInfo) =>
            HasWin32Windows ? GetScrollInfoNative1(hWnd, bar, scrollInfo) : false;

        [DllImport("user32.dll", EntryPoint = "GetComboBoxInfo")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetComboBoxInfoNative1(IntPtr hWnd, ref COMBOBOXINFO info);

        public static bool GetComboBoxInfo(IntPtr hWnd, ref COMBOBOXINFO info) =>
            HasWin32Windows ? GetComboBoxInfoNative1(hWnd, ref info) : false;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "RealGetWindowClass")]
        private static extern uint RealGetWindowClassNative1(IntPtr hWnd, [Out] char[] className, uint classNameMax);

        public static uint RealGetWindowClass(IntPtr hWnd, [Out] char[] className, uint classNameMax) =>
            HasWin32Windows ? RealGetWindowClassNative1(hWnd, className, classNameMax) : 0u;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ReleaseCaptureNative1();

        public static bool ReleaseCapture() =>
            HasWin32Windows ? ReleaseCaptureNative1() : true;

        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPointNative1(POINT point);

        public static IntPtr WindowFromPoint(POINT point) =>
            HasWin32Windows ? WindowFromPointNative1(point) : IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTextW")]
        private static extern int SetWindowTextWNative(IntPtr hWnd, string text);

        /// <summary>
        /// Sets the text (caption) of a window. Without Win32 windows, the text of the control with the handle is set.
        /// </summary>
        /// <returns>Non-zero on success; zero on failure.</returns>
        public static int SetWindowTextW(IntPtr hWnd, string text)
        {
            if (HasWin32Windows)
                return SetWindowTextWNative(hWnd, text);
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return 0;
            control.Text = text;
            return 1;
        }

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTheme")]
        private static extern int SetWindowThemeNative(IntPtr hWnd, string subAppName, string subIdList);

        public static int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList) =>
            HasWin32Windows ? SetWindowThemeNative(hWnd, subAppName, subIdList) : 0;

        #region Managed equivalents (Windows Forms without Win32 windows)

        private static bool ManagedWindowRect(IntPtr hWnd, ref RECT rect, bool client)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            Rectangle bounds = client
                ? control.ClientRectangle
                : control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect.left = bounds.Left;
            rect.top = bounds.Top;
            rect.right = bounds.Right;
            rect.bottom = bounds.Bottom;
            return true;
        }

        private static bool ManagedClientToScreen(IntPtr hWnd, ref RECT rect)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            Point origin = control.PointToScreen(Point.Empty);
            rect.left += origin.X;
            rect.right += origin.X;
            rect.top += origin.Y;
            rect.bottom += origin.Y;
            return true;
        }

        private static bool ManagedSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            if ((flags & SWP_NOMOVE) == 0)
                control.Location = new Point(x, y);
            if ((flags & SWP_NOSIZE) == 0)
                control.Size = new Size(cx, cy);
            if ((flags & SWP_NOZORDER) == 0 && control is Form form)
            {
                if (hWndInsertAfter == HWND_TOPMOST.Handle)
                    form.TopMost = true;
                else if (hWndInsertAfter == HWND_NOTOPMOST.Handle)
                    form.TopMost = false;
            }
            const int SWP_SHOWWINDOW = 0x0040, SWP_HIDEWINDOW = 0x0080;
            if ((flags & SWP_SHOWWINDOW) != 0)
                control.Visible = true;
            if ((flags & SWP_HIDEWINDOW) != 0)
                control.Visible = false;
            return true;
        }

        private static bool ManagedShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            bool wasVisible = control.Visible;
            // SW_HIDE is 0; the other commands show the window.
            control.Visible = nCmdShow != 0;
            return wasVisible;
        }

        #endregion

        #endregion

        #region Word helpers

        public static int LOWORD(IntPtr value) => unchecked((int)(long)value) & 0xFFFF;

        public static int HIWORD(IntPtr value) => (unchecked((int)(long)value) >> 16) & 0xFFFF;

        public static int SignedLOWORD(IntPtr value) => unchecked((short)LOWORD(value));

        public static int SignedHIWORD(IntPtr value) => unchecked((short)HIWORD(value));

        public static int MAKELONG(int low, int high) => (high << 16) | (low & 0xFFFF);

        #endregion

        #region Helpers

        /// <summary>
        /// Puts a text into the label edit box of a list view that is editing an item label, selects a part of it and
        /// sets its font. A negative selection start selects the whole text.
        /// </summary>
        public static void SetEditedText([NotNull] ListView listView, [CanBeNull] string text, int selectionStart, int selectionLength,
            [CanBeNull] Font font)
        {
            if (!listView.IsHandleCreated || !HasWin32Windows)
                return;
            IntPtr editHandle = SendMessage(listView.Handle, LVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
            if (editHandle == IntPtr.Zero)
                return;
            SetWindowTextW(editHandle, text ?? "");
            if (font != null)
                SendMessage(editHandle, WM_SETFONT, font.ToHfont(), (IntPtr)1);
            // A negative start selects all (EM_SETSEL with 0, -1).
            int start = selectionStart < 0 ? 0 : selectionStart;
            int end = selectionStart < 0 ? -1 : selectionStart + Math.Max(selectionLength, 0);
            SendMessage(editHandle, EM_SETSEL, (IntPtr)start, (IntPtr)end);
        }

        /// <summary>
        /// Puts a text into the label edit box of a tree view that is editing a node label, selects a part of it and
        /// sets its font. A negative selection start selects the whole text.
        /// </summary>
        public static void SetEditedText([CanBeNull] TreeView treeView, [CanBeNull] string text, int selectionStart,
            int selectionLength, [CanBeNull] Font font)
        {
            if (treeView == null || !treeView.IsHandleCreated || !HasWin32Windows)
                return;
            IntPtr editHandle = SendMessage(treeView.Handle, TVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
            if (editHandle == IntPtr.Zero)
                return;
            SetWindowTextW(editHandle, text ?? "");
            if (font != null)
                SendMessage(editHandle, WM_SETFONT, font.ToHfont(), (IntPtr)1);
            int start = selectionStart < 0 ? 0 : selectionStart;
            int end = selectionStart < 0 ? -1 : selectionStart + Math.Max(selectionLength, 0);
            SendMessage(editHandle, EM_SETSEL, (IntPtr)start, (IntPtr)end);
        }

        /// <summary>
        /// Sets the maximum width of the tips of a tool tip, which makes longer tips wrap.
        /// </summary>
        public static void SetMaximumWidth([NotNull] ToolTip toolTip, int maximumWidth)
        {
            if (!HasWin32Windows)
                return;
            // ToolTip keeps its window handle in a non-public Handle property.
            var handleProperty = typeof(ToolTip).GetProperty("Handle", BindingFlags.Instance | BindingFlags.NonPublic);
            if (handleProperty?.GetValue(toolTip, null) is IntPtr handle && handle != IntPtr.Zero)
                SendMessage(handle, TTM_SETMAXTIPWIDTH, IntPtr.Zero, (IntPtr)maximumWidth);
        }

        /// <summary>
        /// Whether control handles are Win32 windows (not so with Windows Forms under Mono).
        /// </summary>
        public static bool HasWin32Windows => Type.GetType("Mono.Runtime") == null;

        #endregion
    }

    /// <summary>
    /// Window message numbers used with <see cref="NativeMethods.SendMessage(HandleRef, int, IntPtr, IntPtr)"/>.
    /// </summary>
    internal static class Win32Message
    {
        public const int WM_GETFONT = 0x0031;
    }
}
