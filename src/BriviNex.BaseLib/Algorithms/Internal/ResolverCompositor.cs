/*
 * Combines several repetitive resolvers behind one IRepetitiveResolver. BeginResolving starts the
 * same request on every resolver in the composite and returns a list pairing each resolver with
 * its own handle; EndResolving walks that list to end each registration on the resolver that
 * issued it. AfterAdd and BeforeRemove attach and detach a handler on each resolver's Access
 * event, so an Access raised by any inner resolver is re-raised with the compositor as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Resolver compositor.
    /// </summary>
    /// <typeparam name="TValue">The type of values.</typeparam>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ResolverCompositor<TValue> : InterfaceCompositorBase<IRepetitiveResolver<TValue>>, IRepetitiveResolver<TValue>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="resolvers">The collection of resolvers.</param>
        public ResolverCompositor([NotNull] IEnumerable<IRepetitiveResolver<TValue>> resolvers)
        {
            Always.RequiresNotNull(resolvers, nameof(resolvers));

            // Every supplied resolver goes through Add during construction, so it also gets the
            // Access subscription made in AfterAdd.
            resolvers.ForAll(Add);
        }
        #region IRepetitiveResolver<TValue> Members
        /// <inheritdoc/>
        public object BeginResolving(TValue value, Action<ValueResult<TValue>> resolvedAction)
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.RequiresNotNull(resolvedAction, nameof(resolvedAction));

            // ToList makes every BeginResolving call happen now. A lazy query would start nothing
            // until EndResolving enumerated it, and would call BeginResolving again on each
            // enumeration. The same resolvedAction is given to every resolver, so it can receive
            // results from each of them for one value.
            return Interfaces.Select(
                resolver => new KeyValuePair<IRepetitiveResolver<TValue>, object>(
                    resolver, resolver.BeginResolving(value, resolvedAction)))
                .ToList();
        }

        /// <inheritdoc/>
        public void EndResolving(object handle)
        {
            // The handle must be the list returned by BeginResolving; any other object fails the
            // cast below.
            Always.RequiresNotNull(handle, nameof(handle));

            // ReSharper disable once PossibleMultipleEnumeration
            ((IEnumerable<KeyValuePair<IRepetitiveResolver<TValue>, object>>)handle).ForAll(pair => pair.Key.EndResolving(pair.Value));
        }
        #endregion
        #region Public Events
        /// <inheritdoc/>
        [field: NonSerialized]
        public event ExceptionEventHandler Access;
        #endregion
        #region InterfaceCompositorBase Members
        /// <inheritdoc/>
        protected override void AfterAdd(IRepetitiveResolver<TValue> service)
        {
            Always.RequiresNotNull(service, nameof(service));

            // The base step runs before subscribing here, while BeforeRemove unsubscribes before
            // its base step, so the subscription lies inside the base add and remove handling.
            base.AfterAdd(service);

            // Register to events
            service.Access += ServiceOnAccess;
        }

        /// <inheritdoc/>
        protected override void BeforeRemove(IRepetitiveResolver<TValue> service)
        {
            Always.RequiresNotNull(service, nameof(service));

            // Unregister from events
            service.Access -= ServiceOnAccess;

            base.BeforeRemove(service);
        }
        #endregion

        /// <summary>
        /// Passes the inner resolver's event arguments on unchanged, but reports the compositor as
        /// sender, so subscribers cannot tell which inner resolver raised it.
        /// </summary>
        private void ServiceOnAccess([NotNull] object sender, [NotNull] ExceptionEventArgs e)
        {
            Access?.Invoke(this, e);
        }
    }
}
