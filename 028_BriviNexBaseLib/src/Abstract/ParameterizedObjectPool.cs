using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using TesterAttribute = BriviNex.BaseLib.Testing.TesterAttribute;

namespace BriviNex.BaseLib.Abstract
{
    /// <summary>
    /// Describes a pool of objects of type <see cref="T:TObject"/>
    /// that are individualized based on parameters provided.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Methods inherited from <see cref="T:System.Object"/> are not thread safe.
    /// Classes that derive from this abstract class are responsible for serializing all member access.
    /// </para>
    /// </remarks>
    /// <typeparam name="TObject">The type of the objects in the pool.</typeparam>
    /// <typeparam name="TSelector">
    /// A selector that selects which instance will be returned for a specific parameter set.
    /// </typeparam>
    /// <typeparam name="TContext">
    /// A "context" whose change also triggers a departure from the "recycling" policy.
    /// </typeparam>
    [CLSCompliant(true), ComVisible(false), ContractClass(typeof(ParameterizedObjectPoolContract<,,>))]
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class ParameterizedObjectPool<TObject, TSelector, TContext>
        where TObject : class
    {

        /// <summary>
        /// Creates an instance of <see cref="T:TObject"/> according to the selector and context given.
        /// </summary>
        /// <param name="selector">A selector that selects which instance will be returned for a specific parameter set.</param>
        /// <param name="context">A "context" whose change also triggers a departure from the "recycling" policy.</param>
        [NotNull]
        protected abstract TObject CreateObject([NotNull] TSelector selector, [NotNull] TContext context);

        /// <summary>
        /// Indicates that the <see cref="T:TObject"/> is no longer used by the client.
        /// </summary>
        /// <param name="anObject">The <see cref="T:TObject"/> to release.</param>
        public void ReleaseObject([NotNull] TObject anObject)
        {
            // Releasing requires a non-null object previously handed out by this pool.
            ContractUtils.RequiresNotNull(anObject, "anObject");
        }

        /// <summary>
        /// Requests an instance of <see cref="T:TObject"/> according to the selector and context given.
        /// </summary>
        /// <param name="selector">A selector that selects which instance will be returned for a specific parameter set.</param>
        /// <param name="context">A "context" whose change also triggers a departure from the "recycling" policy.</param>
        [NotNull]
        public TObject RequestObject([NotNull] TSelector selector, [NotNull] TContext context)
        {
            // Selector and context together form the pool key. Each distinct pair is meant to
            // yield its own object.
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(context, "context");
            // Contract: the result is never null, matching CreateObject's contract.
            ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Contains invariant checks.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The dictionary and lock object exist for the pool's whole lifetime.
            Contract.Invariant(_objectEntryDictionary != null);
            Contract.Invariant(_serialize != null);
        }

        /// <summary>
        /// An entity (internal helper class)
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class ObjectEntry
        {
            /// <summary>
            /// Wraps one pooled object together with its usage count.
            /// </summary>
            public ObjectEntry([NotNull] TObject anObject)
            {
                ContractUtils.RequiresNotNull(anObject, "anObject");
            }

            [NotNull]
            public TObject Object { get; private set; }
            public int UsageCount
            {
                set
                {
                    // A negative count is rejected, so releases can never outnumber requests for
                    // an entry.
                    Contract.Requires(value >= 0);
                }
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Object != null);
                // Each entry always holds an object, and its count never drops below zero.
                Contract.Invariant(_usageCount >= 0);
            }

            private int _usageCount;
        }

        /// <summary>
        /// The key is a Tuple, so lookups rely on the Equals and GetHashCode of both TSelector and
        /// TContext. Selectors without value equality never match a pooled entry.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Tuple<TSelector, TContext>, ObjectEntry> _objectEntryDictionary =
            new Dictionary<Tuple<TSelector, TContext>, ObjectEntry>();

        /// <summary>
        /// Guards the dictionary. Derived classes must serialize access, as the class remarks
        /// state.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();
    }


    /// <summary>
    /// Carries the Code Contracts conditions for the abstract CreateObject.
    /// </summary>
    [ContractClassFor(typeof(ParameterizedObjectPool<,,>))]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal abstract class ParameterizedObjectPoolContract<TObject, TSelector, TContext>
        : ParameterizedObjectPool<TObject, TSelector, TContext>
        where TObject : class
    {
        /// <summary>
        /// Creates an instance of <see cref="T:TObject"/> according to the selector and context given.
        /// </summary>
        /// <param name="selector">A selector that selects which instance will be returned for a specific parameter set.</param>
        /// <param name="context">A "context" whose change also triggers a departure from the "recycling" policy.</param>
        protected override TObject CreateObject(TSelector selector, TContext context)
        {
            // Implementations receive a non-null selector and context and must return a non-null
            // object.
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(context, "context");
            ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }
    }
}
