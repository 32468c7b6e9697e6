/*
 * Designer verb whose public entry points are sealed: Invoke, Invoke(arg) and OnCommandChanged.
 * Each runs its work through ActionExtension.SafeInvoke in an overridable Unsafe* method, with
 * OnUnexpectedError given as the exception handler. Subclasses change behaviour by overriding the
 * Unsafe* methods and observe failures by overriding OnUnexpectedError. By default each Unsafe*
 * method calls the matching DesignerVerb base implementation, which runs the handler passed to the
 * constructor.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class CommonDesignerVerb : DesignerVerb
    {
        public CommonDesignerVerb([CanBeNull] string text, [CanBeNull] EventHandler handler)
            : base(text, handler)
        {
        }

        public CommonDesignerVerb([CanBeNull] string text, [CanBeNull] EventHandler handler, [CanBeNull] CommandID startCommandID)
            : base(text, handler, startCommandID)
        {
        }

        /// <summary>
        /// <see cref="DesignerVerb.Invoke()"/>
        /// </summary>
        public sealed override void Invoke()
        {
            ActionExtension.SafeInvoke(UnsafeInvoke, exception => OnUnexpectedError(exception));
        }

        /// <summary>
        /// <see cref="DesignerVerb.Invoke(Object)"/>
        /// </summary>
        public sealed override void Invoke([CanBeNull] object arg)
        {
            ActionExtension.SafeInvoke(() => UnsafeInvoke(arg), exception => OnUnexpectedError(exception));
        }

        /// <summary>
        /// <see cref="DesignerVerb.OnCommandChanged(EventArgs)"/>
        /// </summary>
        protected sealed override void OnCommandChanged([NotNull] EventArgs e)
        {
            Always.RequiresNotNull(e, nameof(e));
            ActionExtension.SafeInvoke(() => UnsafeOnCommandChanged(e), exception => OnUnexpectedError(exception));
        }

        /// <summary>
        /// The base version only checks its argument. methodName is filled by CallerMemberName
        /// unless the caller passes it explicitly.
        /// </summary>
        protected virtual void OnUnexpectedError([NotNull] Exception exception, [CanBeNull, CallerMemberName] string methodName = null)
        {
            Always.RequiresNotNull(exception, nameof(exception));
        }

        /// <summary>
        /// <see cref="DesignerVerb.Invoke()"/>
        /// </summary>
        protected virtual void UnsafeInvoke()
        {
            // Calls DesignerVerb.Invoke directly. Calling the public Invoke here would loop back
            // through SafeInvoke into this method without end.
            base.Invoke();
        }

        /// <summary>
        /// <see cref="DesignerVerb.Invoke(Object)"/>
        /// </summary>
        protected virtual void UnsafeInvoke([CanBeNull] object arg)
        {
            // Same reason as the parameterless overload: the sealed public Invoke(arg) would call
            // back into this method.
            base.Invoke(arg);
        }

        /// <summary>
        /// <see cref="DesignerVerb.OnCommandChanged(EventArgs)"/>
        /// </summary>
        protected virtual void UnsafeOnCommandChanged([NotNull] EventArgs e)
        {
            // Reaches MenuCommand.OnCommandChanged, which raises the CommandChanged event.
            base.OnCommandChanged(e.PassThroughNonNull(nameof(e)));
        }
    }
}
