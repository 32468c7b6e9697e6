using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Abstract
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// A pool of objects that can be obtained by specifying a creation parameter (<i>selector</i>) and a <i>context</i> (request/release).
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true), ComVisible(false)]
    public abstract class ParameterizedObjectPool<TObject, TSelector, TContext> where TObject : class
    {
        #region Private Type: ObjectEntry

        /// <summary>
        /// Pairs a pooled object with the number of outstanding requests for it. Counts are only
        /// changed while the pool lock is held.
        /// </summary>
        private class ObjectEntry
        {
            private int _usageCount;

            public ObjectEntry([NotNull] TObject anObject)
            {
                Object = anObject;
            }

            [NotNull]
            public TObject Object { get; }

            public int UsageCount
            {
                [Pure]
                get { return _usageCount; }
                set { _usageCount = value; }
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        #endregion

        /// <summary>
        /// Creates an object.
        /// </summary>
        /// <param name="selector">
        ///    The creation parameter.
        /// </param>
        /// <param name="context">
        ///    Client-specified context of the object request.
        /// </param>
        /// <returns>
        /// A newly created object.
        /// </returns>
        [NotNull]
        protected abstract TObject CreateObject
        (
            [NotNull] TSelector selector,
            [NotNull] TContext context
        );

        /// <summary>
        /// Releases an object.
        /// </summary>
        /// <param name="anObject">
        ///     The object to be released.
        /// </param>
        public void ReleaseObject([NotNull] TObject anObject)
        {
            // The object must have been returned by RequestObject on this pool. First throws when
            // no entry holds this exact reference.
            Always.RequiresNotNull(anObject, nameof(anObject));

            lock (_serialize)
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                var foundPair = _objectEntryDictionary.First(pair => ReferenceEquals(pair.Value.Object, anObject));
                var key = foundPair.Key;
                var objectEntry = foundPair.Value;
                objectEntry.UsageCount--;
                // The last release drops the entry. A later request for the same key creates a
                // fresh object.
                if (objectEntry.UsageCount == 0)
                {
                    _objectEntryDictionary.RemoveExisting(key);
                }
            } // lock
        }

        /// <summary>
        /// Request an object by its creation parameter (<paramref name="selector"/>).
        /// </summary>
        /// <param name="selector">
        ///    The creation parameter.
        /// </param>
        /// <param name="context">
        ///    Client-specified context of the object request.
        /// </param>
        /// <returns>
        /// An object.
        /// </returns>
        [NotNull]
        public TObject RequestObject
        (
            [NotNull] TSelector selector,
            [NotNull] TContext context
        )
        {
            Always.RequiresNotNull(selector, nameof(selector));
            Always.RequiresNotNull(context, nameof(context));

            lock (_serialize)
            {
                // The key is the (selector, context) pair, so the same selector requested under
                // two contexts yields two separate objects. Key equality uses the default equality
                // of both parts.
                var key = System.Tuple.Create(selector, context);
                if (!_objectEntryDictionary.TryGetValueWithCheck(key, out ObjectEntry objectEntry))
                {
                    // CreateObject runs inside the lock, so concurrent requests for one key create
                    // exactly one object, but a slow factory blocks every other request and
                    // release.
                    var newObject = CreateObject(selector, context);
                    objectEntry = new ObjectEntry(newObject);
                    _objectEntryDictionary.AddNew(key, objectEntry);
                }
                // Every request, including the first, counts one user. Two requests followed by
                // one release keep the object pooled at count 1.
                objectEntry.UsageCount++;
                return objectEntry.Object;
            } // lock
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull, ElementsNotNull]
        private readonly Dictionary<Tuple<TSelector, TContext>, ObjectEntry> _objectEntryDictionary = new Dictionary<Tuple<TSelector, TContext>, ObjectEntry>();
        /// <summary>
        /// Single lock guarding both the dictionary and the usage counts.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();
    }
}
