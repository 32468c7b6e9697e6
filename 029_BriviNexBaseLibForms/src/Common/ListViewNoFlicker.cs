/*
 * Defines ListViewNoFlicker, a ListView with double-buffered painting that can keep its last
 * column filling the remaining width in Details view. The LastColumnAutoResized property switches
 * this on and off, hooking size and key events and attaching a HeaderControl wrapper when the
 * handle exists. WndProc dispatches window messages, reflected list view notifications and header
 * notifications to the handlers in the other parts of the class. It calls the base window
 * procedure unless a handler declines it. Turning redraw off through WM_SETREDRAW defers
 * last-column resizes until redrawing resumes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A ListView control with double-buffering are other anti-flicker improvements.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public partial class ListViewNoFlicker: ListView
    {
        /// <summary>
        /// A ListView control with double-buffering are other anti-flicker improvements.
        /// </summary>
        public ListViewNoFlicker()
        {
            // Ask the BaseControl for the double buffering.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // This is needed so that e.g. WM_ERASEBKGND messages are "seen" by us:
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            // Runs while the field is still false, so it takes the switch-off path: no handlers
            // are hooked and no header wrapper exists.
            LastColumnAutoResizedChanged();

            // The subscribed handler only validates its arguments.
            this.HandleCreated += ListViewNoFlicker_HandleCreated;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _lastColumnAutoResized;

        /// <summary>
        /// Specifies whether last column automatically fills in the rest of the list view in the detail view.
        /// </summary>
        [Description("Specifies whether last column automatically fills in the rest of the list view in the detail view.")]
        [DefaultValue(false)]
        public bool LastColumnAutoResized
        {
            get { return _lastColumnAutoResized; }
            // Only a real change reruns the hook logic, so assigning the same value again does
            // nothing.
            set
            {
                if (_lastColumnAutoResized != value)
                {
                    _lastColumnAutoResized = value;
                    LastColumnAutoResizedChanged();
                }
            }
        }

        /// <summary>
        /// Guards against subscribing SizeChanged and KeyDown twice when the property is toggled.
        /// </summary>
        private bool _methodHooked;
        /// <summary>
        /// Stays null while the feature is off, and also when the feature was switched on before
        /// the handle existed, because it is created only in LastColumnAutoResizedChanged.
        /// </summary>
        [CanBeNull]
        private HeaderControl _header;
        /// <summary>
        /// Width of the dragged column at the last HDN_ITEMCHANGING, used as the base for measuring
        /// the next change.
        /// </summary>
        private int _oldColumnWidth;
        /// <summary>
        /// True from HDN_BEGINTRACK to HDN_ENDTRACK; it decides whether a width change is handled
        /// as a drag or as an outside change.
        /// </summary>
        private bool _trackingHeaderDivider;
        /// <summary>
        /// null while redrawing is on, so resizes happen at once; false once WM_SETREDRAW turns
        /// redrawing off; true when a resize was requested while redrawing was off, to be run when
        /// it comes back on.
        /// </summary>
        private bool? _lastColumnAutoResizeRequested;

        /// <summary>
        /// WM_ERASEBKGND is kept from the base notification method; every other notified message
        /// reaches it.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg != (int) NativeMethods.Messages.WM_ERASEBKGND)
            {
                base.OnNotifyMessage(m);
            }
        }

        /// <summary>
        /// Handlers set callBase. An ArgumentException or NullReferenceException from any step is
        /// swallowed, after which base still runs if callBase is still true. With the feature off,
        /// every message goes straight to base.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        protected override void WndProc(ref Message m)
        {
            bool callBase = true;
            try
            {
                if (_lastColumnAutoResized)
                {
                    switch (m.Msg)
                    {
                        // The wrapper is released when the list view's window is destroyed, so it
                        // does not outlive that window.
                        case (int) NativeMethods.Messages.WM_DESTROY:
                            ReleaseHeaderHandle();
                            break;
                        case (int) NativeMethods.Messages.WM_SETREDRAW:
                            // A wParam of 0 turns redrawing off. Any non-zero value turns it
                            // back on and runs a pending resize.
                            if (m.WParam.ToInt32() == 0)
                            {
                                // Redrawing is being disabled; the auto-resize is deferred until it is enabled again.
                                _lastColumnAutoResizeRequested = false;
                            }
                            else
                            {
                                // Example: turning redraw off sets false, an LVM_SETITEMTEXTW for
                                // the last column then sets true, and turning redraw back on runs
                                // AutoResizeLastColumn once and resets the field to null.
                                if (_lastColumnAutoResizeRequested != null)
                                {
                                    if (_lastColumnAutoResizeRequested.Value)
                                    {
                                        this.AutoResizeLastColumn();
                                    }
                                    _lastColumnAutoResizeRequested = null;
                                }
                            }
                            break;
                    }


                    // WM_SETREDRAW and WM_DESTROY are not matched below, so they still reach base
                    // through callBase.
                    if (View == View.Details)
                    {
                        switch ((int) m.Msg)
                        {
                            case (int) NativeMethods.Messages.WM_WINDOWPOSCHANGING:
                                callBase = WndProcWindowPosChanging(ref m);
                                break;
                            // Notifications reflected back to the list view:
                            case (int) NativeMethods.Messages.OCM_NOTIFY:
                            {
                                object notifyLParam = m.GetLParam(typeof(NativeMethods.NMHDR));
                                if (notifyLParam is NativeMethods.NMHDR)
                                {
                                    NativeMethods.NMHDR notifyHeader = ((NativeMethods.NMHDR) notifyLParam);
                                    switch (notifyHeader.code)
                                    {
                                        case NativeMethods.LVN.LVN_DELETEITEM:
                                            callBase = WndProcLvnDeleteItem(ref m);
                                            break;
                                        case NativeMethods.LVN.LVN_ITEMCHANGING:
                                            callBase = WndProcLvnItemChanging(ref m);
                                            break;
                                        case NativeMethods.LVN.LVN_ITEMCHANGED:
                                            callBase = WndProcLvnItemChanged(ref m);
                                            break;
                                    }
                                }
                                break;
                            }
                            // Notifications from the header control:
                            case (int) NativeMethods.Messages.WM_NOTIFY:
                            {
                                object notifyLParam = m.GetLParam(typeof(NativeMethods.NMHDR));
                                if (notifyLParam is NativeMethods.NMHDR)
                                {
                                    switch (((NativeMethods.NMHDR) notifyLParam).code)
                                    {
                                        case NativeMethods.HDN.HDN_ITEMCHANGED_W:
                                        case NativeMethods.HDN.HDN_ITEMCHANGED_A:
                                            callBase = WndProcHdnItemChanged(ref m);
                                            break;
                                        case NativeMethods.HDN.HDN_BEGINTRACK_W:
                                        case NativeMethods.HDN.HDN_BEGINTRACK_A:
                                            callBase = WndProcHdnBeginTrack(ref m);
                                            break;
                                        case NativeMethods.HDN.HDN_ITEMCHANGING_W:
                                        case NativeMethods.HDN.HDN_ITEMCHANGING_A:
                                            callBase = WndProcHdnItemChanging(ref m);
                                            break;
                                        case NativeMethods.HDN.HDN_DIVIDERDBLCLICK_W:
                                        case NativeMethods.HDN.HDN_DIVIDERDBLCLICK_A:
                                            callBase = WndProcHdnDividerDblClick(ref m);
                                            break;
                                        case NativeMethods.HDN.HDN_ENDTRACK_W:
                                        case NativeMethods.HDN.HDN_ENDTRACK_A:
                                            callBase = WndProcHdnEndTrack(ref m);
                                            break;
                                    }
                                }
                                break;
                            }
                            // Text for the last column's subitem goes to base first, so the new
                            // text is in place before the resize runs or is recorded as pending.
                            // callBase is cleared because base has already run.
                            case (int) NativeMethods.LVM.LVM_SETITEMTEXTW:
                                if (!WndProcLvmSetItemTextW(ref m))
                                {
                                    break;
                                }
                                base.WndProc(ref m);
                                if (_lastColumnAutoResizeRequested != null)
                                {
                                    _lastColumnAutoResizeRequested = true;
                                }
                                else
                                {
                                    this.AutoResizeLastColumn();
                                }
                                callBase = false;
                                break;
                        }
                    }
                }

            }
            catch (ArgumentException)
            {
            }
            catch (NullReferenceException)
            {
            }

            if (callBase)
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Hooks or unhooks SizeChanged and KeyDown to match the property, guarded by
        /// _methodHooked. It creates the header wrapper only if the handle already exists, and
        /// switching off also releases the wrapper.
        /// </summary>
        private void LastColumnAutoResizedChanged()
        {
            if (_lastColumnAutoResized)
            {
                // switching the property on
                if (!_methodHooked)
                {
                    this.SizeChanged += ListViewNoFlicker_SizeChanged;
                    this.KeyDown += ListViewNoFlicker_KeyDown;
                    _methodHooked = true;
                }
                if (_header == null && this.IsHandleCreated)
                {
                    _header = new HeaderControl(this);
                }
            }
            else
            {
                // switching the property off
                if (_methodHooked)
                {
                    this.SizeChanged -= ListViewNoFlicker_SizeChanged;
                    this.KeyDown -= ListViewNoFlicker_KeyDown;
                    _methodHooked = false;
                }
                ReleaseHeaderHandle();
            }
        }

        /// <summary>
        /// ReleaseHandle detaches the NativeWindow from the header window; clearing the field lets
        /// a later switch-on create a new wrapper.
        /// </summary>
        [SecuritySafeCritical]
        private void ReleaseHeaderHandle()
        {
            // Release method-hijack component
            if (_header != null)
            {
                _header.ReleaseHandle();
                _header = null;
            }
        }

        /// <summary>
        /// This handler, like the KeyDown and SizeChanged handlers below, only checks its arguments
        /// and does no other work.
        /// </summary>
        private void ListViewNoFlicker_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ListViewNoFlicker_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ListViewNoFlicker_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }
    }
}
