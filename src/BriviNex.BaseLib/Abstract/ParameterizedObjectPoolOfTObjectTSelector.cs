/*
 * Hands out one shared object per selector, building it through CreateObject on the first request
 * and counting how many callers currently hold it. ReleaseObject lowers that count and drops the
 * entry at zero, so a later request for the same selector builds a fresh object. Both public
 * methods take the same lock, keeping the dictionary and the counts consistent. Each RequestObject
 * call should be matched by one ReleaseObject call with the returned instance.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

#endregion

namespace BriviNex.BaseLib.Abstract
{
    /// <summary>
    /// Provides base implementation for a pool of objects.
    /// </summary>
    /// <typeparam name="TObject">Type of objects in the pool.</typeparam>
    /// <typeparam name="TSelector">Type of the object selector.</typeparam>
    [CLSCompliant(true), ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract partial class ParameterizedObjectPool<TObject, TSelector>
        where TObject : class
    {
        /// <summary>
        /// Maps each selector to its live object and usage count; entries with a count of zero are
        /// removed, so any entry present has at least one holder.
        /// </summary>
        [NotNull]
        private readonly Dictionary<TSelector, ObjectEntry> _objectEntryDictionary;
        /// <summary>
        /// Lock object for both public methods, guarding the dictionary and every UsageCount
        /// change.
        /// </summary>
        [NotNull]
        private readonly object _serialize;

        #region Internal methods

        /// <summary>
        /// Creates a new object for the specified <paramref name="selector"/>.
        /// Must be implemented by a descendant class.
        /// </summary>
        /// <param name="selector">Selector of the object to be created.</param>
        /// <returns>Newly created object.</returns>
        [NotNull]
        protected abstract TObject CreateObject([NotNull] TSelector selector);

        #endregion

        #region [Private] ObjectEntry Class

        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private partial class ObjectEntry
        {
            public ObjectEntry([NotNull] TObject anObject)
            {
                Object = anObject;
            }

            [NotNull]
            public TObject Object { get; private set; }

            /// <summary>
            /// Number of RequestObject calls for this entry not yet matched by a ReleaseObject
            /// call.
            /// </summary>
            public int UsageCount { get; set; }

            [ContractInvariantMethod]
            protected virtual void ContractVerify()
            {
                Contract.Invariant(Object != null);
                Contract.Invariant(UsageCount >= 0);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Releases an object.
        /// </summary>
        /// <param name="anObject">Object to release.</param>
        public void ReleaseObject([NotNull] TObject anObject)
        {
            Contract.Requires<ArgumentNullException>(anObject != null, nameof(anObject));

            lock (_serialize)
            {
                // Finds the entry by reference identity, scanning every entry, so an equal but
                // distinct instance does not match; an object not held by the pool makes First
                // throw InvalidOperationException.
                var objectPair = _objectEntryDictionary.First(pair => ReferenceEquals(pair.Value.Object, anObject));
                var selector = objectPair.Key;
                Contract.Assume(selector != null);
                var objectEntry = objectPair.Value;
                Contract.Assume(objectEntry != null);
                Contract.Assume(objectEntry.UsageCount >= 1);
                objectEntry.UsageCount--;
                // For example, two requests for one selector give a count of 2; the first release
                // leaves 1 and keeps the entry, and the second reaches 0 and removes it.
                if (objectEntry.UsageCount == 0)
                    _objectEntryDictionary.RemoveExisting(selector);
            }
        }

        /// <summary>
        /// Requests an object.
        /// </summary>
        /// <param name="selector">Selector of the object to be retrieved.</param>
        /// <returns>Requested object.</returns>
        [NotNull]
        public TObject RequestObject([NotNull] TSelector selector)
        {
            Contract.Requires<ArgumentNullException>(selector != null, nameof(selector));
            Contract.Ensures(Contract.Result<TObject>() != null);

            TObject result;
            lock (_serialize)
            {
                ObjectEntry objectEntry;
                if (!_objectEntryDictionary.TryGetValueWithCheck(selector, out objectEntry))
                {
                    Contract.Assume(!_objectEntryDictionary.ContainsKeyWithCheck(selector));
                    // Runs while the lock is held, so building an object blocks every other
                    // request and release until it returns.
                    var newObject = CreateObject(selector);
                    Contract.Assume(newObject != null);
                    objectEntry = new ObjectEntry(newObject);
                    Contract.Assert(objectEntry != null);
                    _objectEntryDictionary.AddNew(selector, objectEntry);
                }

                Contract.Assume(objectEntry != null);
                // Incremented for both new and existing entries, so a freshly created entry starts
                // at 1 and a second request for the same selector returns the same instance with a
                // count of 2.
                objectEntry.UsageCount++;
                result = objectEntry.Object;
            }
            return result;
        }

        #endregion

        #region Contract Verification

        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Contract Verification")]
        protected virtual void ContractVerify()
        {
            Contract.Invariant(_objectEntryDictionary != null);
            Contract.Invariant(_serialize != null);
        }

        #endregion
    }
}
