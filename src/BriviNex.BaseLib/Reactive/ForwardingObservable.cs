/*
 * Wraps an existing observable and hands every subscription straight to it, so subscribers see
 * exactly the base source's notifications. The source is fixed at construction, and Subscribe is
 * virtual so a subclass can act on a subscription before delegating.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Observable that forwards.
    /// </summary>
    [ComVisible(false)]
    public class ForwardingObservable<T> : IObservable<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardingObservable&lt;T&gt;" /> class.
        /// </summary>
        public ForwardingObservable([NotNull] IObservable<T> baseObservable)
        {
            ContractUtils.RequiresNotNull(baseObservable, "baseObservable");

            // Stored once; the field is readonly, so the forwarding target cannot change after
            // construction.
            _baseObservable = baseObservable;
        }

        /// <summary>
        /// Gets the base observable.
        /// </summary>
        [NotNull]
        public IObservable<T> BaseObservable
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IObservable<T>>();

                return _baseObservable;
            }
        }

        /// <summary>
        /// Subscribe.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public virtual IDisposable Subscribe(IObserver<T> observer)
        {
            ContractUtils.EnsuresNotNullResult<IDisposable>();

            // The observer goes to the base source as given, and its returned handle is the
            // caller's way to unsubscribe.
            return BaseObservable.Subscribe(observer);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IObservable<T> _baseObservable;

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The wrapped source must stay non-null for the object's whole lifetime, which the
            // constructor's check and the readonly field uphold.
            Contract.Invariant(_baseObservable != null);
        }
    }
}
