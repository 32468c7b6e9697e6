/*
 * Hooks a control's window procedure so that optional callbacks run before and after default
 * message handling. The constructor subscribes to the control's handle creation and destruction,
 * and attaches at once if a handle already exists, so the hook follows the control when its handle
 * is re-created. Each message goes first to the pre-listener, which can consume it by returning
 * true. Otherwise default processing runs, and then the post-listener receives the message plus
 * whatever object the pre-listener passed out. Dispose detaches the handle and unsubscribes from
 * the control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [SuppressMessage("ReSharper", "BadNamespaceBraces")]
    internal class WindowsMessagesListener : NativeWindow, IDisposable
    {
        private bool _isDisposed = false;
        [CanBeNull] private WndProcPreListener _wndProcPreListener;
        [CanBeNull] private WndProcPostListener _wndProcPostListener;
        [CanBeNull] private Control _listeningControl;

        public WindowsMessagesListener([NotNull] Control listeningControl,
            [CanBeNull] WndProcPreListener wndProcPreListener, [CanBeNull] WndProcPostListener wndProcPostListener)
        {
            // With neither callback there is nothing to do, so the instance is marked disposed and
            // never subscribes or attaches, and Dispose then does nothing.
            if ((wndProcPreListener is null) && (wndProcPostListener is null))
            {
                this._isDisposed = true;
                return;
            }
            this._listeningControl = listeningControl;
            this._wndProcPreListener = wndProcPreListener;
            this._wndProcPostListener = wndProcPostListener;
            listeningControl.HandleCreated += this.OnHandleCreated;
            listeningControl.HandleDestroyed += this.OnHandleDestroyed;
            // HandleCreated does not fire for a handle that already exists, so attach to it now.
            if (listeningControl.IsHandleCreated)
            {
                this.AssignHandle(listeningControl.Handle);
            }
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods.", MessageId = "0",
            Justification="Cannot mark input reference parameters of overriden methods with [NotNull].")]
        protected override void WndProc(ref Message m)
        {
            object? toPostListener = null;
            // Only an explicit true from the pre-listener suppresses default handling. A missing
            // pre-listener yields null, which also counts as not true and leaves toPostListener
            // null.
            bool callDefaultWindowProcedure = this._wndProcPreListener?.Invoke(ref m, out toPostListener) != true;
            if (!callDefaultWindowProcedure)
            {
                return;
            }
            base.WndProc(ref m);
            // Runs after default processing, so it sees whatever the base procedure wrote into m.
            this._wndProcPostListener?.Invoke(ref m, toPostListener);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    this.ReleaseHandle();
                    this._wndProcPreListener = null;
                    this._wndProcPostListener = null;
                    if (!(this._listeningControl is null))
                    {
                        this._listeningControl.HandleCreated -= this.OnHandleCreated;
                        this._listeningControl.HandleDestroyed -= this.OnHandleDestroyed;
                        this._listeningControl = null;
                    }
                }

                this._isDisposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void OnHandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.AssignHandle(((Control) sender).Handle);
        }

        /// <summary>
        /// OnHandleCreated attaches again if the control later creates a new handle.
        /// </summary>
        private void OnHandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.ReleaseHandle();
        }

        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames")]
        internal delegate bool WndProcPreListener(ref Message m, [CanBeNull] out object? toPostListener);

        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames")]
        internal delegate void WndProcPostListener(ref Message m, [CanBeNull] object? toPostListener);
    }
}
