/*
 * Represents the change stream of one point as an IObservable of object. The constructor captures
 * the owning SubscribePointReactive, the point, its parameters and arguments, and a success
 * selector and a failure selector. All of them are required non-null, kept read-only and restated
 * by the invariant method. Subscriptions are PointChangedSubscription objects held in a set
 * compared by reference, and a subscription calls SubscriptionDisposed on this observable when it
 * is disposed explicitly. PointChanged receives the arguments of a change together with a flag
 * telling whether it succeeded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
    // Does not make any sense for other than .NET languages
    /// <exclude/>
    [ComVisible(false)]
    public sealed class PointChangedObservable : IObservable<object>
    {
        public PointChangedObservable([NotNull] SubscribePointReactive reactive, [NotNull] object point,
            [NotNull] object parameters, [NotNull] object arguments, [NotNull] Func<object, object> successSelector,
            [NotNull] Func<object, object> failureSelector)
        {
            // Every argument is checked before any field is assigned, so a null argument throws
            // before anything is stored.
            ContractUtils.RequiresNotNull(reactive, "reactive");
            ContractUtils.RequiresNotNull(point, "point");
            ContractUtils.RequiresNotNull(parameters, "parameters");
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.RequiresNotNull(successSelector, "successSelector");
            ContractUtils.RequiresNotNull(failureSelector, "failureSelector");

            _reactive = reactive;
            _point = point;
            _parameters = parameters;
            _arguments = arguments;
            _successSelector = successSelector;
            _failureSelector = failureSelector;
        }

        [NotNull]
        public object Arguments
        {
            get
            {
                // The postcondition promises callers a non-null value, in line with the
                // constructor check and the invariant. The other public getters make the same
                // promise for their own fields.
                Contract.Ensures(Contract.Result<object>() != null);

                return default(object);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _arguments;

        [NotNull]
        public Func<object, object> FailureSelector
        {
            get
            {
                Contract.Ensures(Contract.Result<Func<object, object>>() != null);

                return default(Func<object, object>);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<object, object> _failureSelector;

        [NotNull]
        public SubscribePointReactive Reactive
        {
            get
            {
                Contract.Ensures(Contract.Result<SubscribePointReactive>() != null);

                return default(SubscribePointReactive);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SubscribePointReactive _reactive;

        /// <summary>
        /// Unlike the other fields, this one may be null, so it does not appear in the invariant
        /// method.
        /// </summary>
        [CanBeNull]
        private object _subscribeId;

        /// <summary>
        /// With reference equality, a subscription matches only itself in this set, whatever Equals
        /// its type defines.
        /// </summary>
        [NotNull]
        private readonly HashSet<PointChangedSubscription> _subscriptions =
            new HashSet<PointChangedSubscription>(ReferenceEqualityComparer<PointChangedSubscription>.Instance);

        [NotNull]
        public object Parameters
        {
            get
            {
                Contract.Ensures(Contract.Result<object>() != null);

                return default(object);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _parameters;

        [NotNull]
        public object Point
        {
            get
            {
                Contract.Ensures(Contract.Result<object>() != null);

                return default(object);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _point;

        [NotNull]
        public Func<object, object> SuccessSelector
        {
            get
            {
                Contract.Ensures(Contract.Result<Func<object, object>>() != null);

                return default(Func<object, object>);
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<object, object> _successSelector;

        #region IObservable<T> Members

        /// <summary>
        /// Allows an object to be called back with values pushed by the observable sequence.
        /// </summary>
        /// <returns>
        /// Observable currently in use, for the benefit of LINQ-based function composition
        /// or null if not applicable.
        /// </returns>
        /// <param name="observer">
        /// Object to be called back with notifications from the observable sequence.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public IDisposable Subscribe(IObserver<object> observer)
        {
            // The postcondition promises a non-null disposable, so callers can dispose the result
            // without a null check.
            Contract.Ensures(Contract.Result<IDisposable>() != null);

            return default(IDisposable);
        }

        #endregion

        /// <summary>
        /// Takes the arguments of a change and whether the change succeeded. The arguments must not
        /// be null.
        /// </summary>
        internal void PointChanged([NotNull] object arguments, bool success)
        {
            ContractUtils.RequiresNotNull(arguments, "arguments");
        }

        /// <summary>
        /// PointChangedSubscription.Dispose(true) calls this with itself, before it completes its
        /// observer.
        /// </summary>
        internal void SubscriptionDisposed([NotNull] PointChangedSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, "subscription");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Lists each readonly field. Each was checked non-null in the constructor or, for the
            // subscription set, created together with the object.
            Contract.Invariant(_arguments != null);
            Contract.Invariant(_failureSelector != null);
            Contract.Invariant(_parameters != null);
            Contract.Invariant(_point != null);
            Contract.Invariant(_reactive != null);
            Contract.Invariant(_subscriptions != null);
            Contract.Invariant(_successSelector != null);
        }
    }
}
