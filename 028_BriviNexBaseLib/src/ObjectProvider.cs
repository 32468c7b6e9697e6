using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.BaseLib.Diagnostics.Contracts;

using Collections = System.Collections;
using InteropServices = System.Runtime.InteropServices;
using Threading = System.Threading;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A helper class providing an object based on its selector. Objects are allocated or reused
    /// in such a way that multiple requests for the same selector are satisfied with the same object.
    /// </summary>
    /// <typeparam name="TObject">
    /// The type of an object provided by this object provider.
    /// </typeparam>
    /// <typeparam name="TSelector">
    /// The type of an selector used for selecting the requested objects. Any time you request an object
    /// with the same selector, you will receive the same object.
    /// </typeparam>
    [System.CLSCompliant(true)]
    [ContractClass(typeof(ObjectProviderContract<,>))]
    [InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class ObjectProvider<TObject, TSelector>
        where TObject: class
    {
        /// <summary>
        /// Derived classes have to implement this method to create the requested object.
        /// </summary>
        /// <param name="selector">
        /// The selector of the requested object.
        /// </param>
        /// <returns>
        /// Newly created object.
        /// </returns>
        [NotNull]
        protected abstract TObject CreateObject([NotNull] TSelector selector);

        /// <summary>
        /// Releases a reference to the <paramref name="anObject"/> by decrementing usage counter on it.
        /// When the counter reaches zero, the actual object is freed.
        /// </summary>
        /// <param name="anObject">
        /// The object to be released.
        /// </param>
        public void ReleaseObject([NotNull] TObject anObject)
        {
            // Objects are matched by reference, not by Equals, so only an instance returned by
            // RequestObject can be released.
            ContractUtils.RequiresNotNull(anObject, "anObject");

            TSelector selector;

            // Lookup and decrement happen under the same lock as RequestObject, so a count cannot
            // be bumped between the search and the removal.
            lock (_serialize)
            {
                // ReSharper disable once PossibleNullReferenceException
                var pair = _objectEntryDictionary.FirstOrDefault((p) => p.Value.Object == anObject);
                // An unknown or already removed object is ignored silently, so extra releases do
                // not throw and do not drive a count below zero.
                if (pair.Value == null)
                {
                    return;
                }
                selector = pair.Key;

                ObjectEntry objectEntry;
                // The entry was just found under this same lock, so this lookup always succeeds;
                // it re-fetches by selector.
                if (_objectEntryDictionary.TryGetValue(selector, out objectEntry))
                {
                    objectEntry.UsageCount--;
                    // When the count reaches zero, remove it from the dictionary.
                    if (objectEntry.UsageCount <= 0)
                    {
                        // Removal only drops the cache entry; the object is not disposed, and the
                        // next request for this selector creates a fresh object.
                        _objectEntryDictionary.Remove(selector);
                    }
                }
            }
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns a reference to the object, specified by its <paramref name="selector"/>. The first
        /// request will create the object, subsequent requests will use the existing object.
        /// </summary>
        /// <param name="selector">
        /// The selector that identifies the object.
        /// </param>
        /// <returns>
        /// The object.
        /// </returns>
        [NotNull]
        public TObject RequestObject([NotNull] TSelector selector)
        {
            // A null selector cannot be a dictionary key, so it is rejected before the lock is
            // taken.
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.EnsuresNotNullResult<TObject>();

            ObjectEntry objectEntry;

            // CreateObject runs while the lock is held, so it must not call back into this
            // provider; in exchange, each selector produces at most one live object.
            lock (_serialize)
            {
                // Is the object already created?
                if (!_objectEntryDictionary.TryGetValue(selector, out objectEntry))
                {
                    // Object is not yet created.

                    // Create the object entry.
                    objectEntry = new ObjectEntry(CreateObject(selector));

                    // Add it to the dictionary.
                    _objectEntryDictionary.Add(selector, objectEntry);
                }
                // Increment the usage count.
                objectEntry.UsageCount++;
            }

            // Every successful call must be balanced by a single ReleaseObject, or the entry stays
            // cached for good.
            return objectEntry.Object;
        }

        // ---------------------------------------------------------------------------------------------

        #region Object Invariant

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields are readonly and set by their initializers, so these invariants hold
            // from construction on.
            Contract.Invariant(_objectEntryDictionary != null);
            Contract.Invariant(_serialize != null);
        }
        #endregion

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// This class represents the actual object for the object provider.
        /// </summary>
        private class ObjectEntry
        {
            /// <summary>
            /// Creates an instance of this class.
            /// </summary>
            /// <param name="anObject">
            /// An object to be associated with the entry.
            /// </param>
            public ObjectEntry([NotNull] TObject anObject)
            {
                #region Contracts
                // The entry always wraps a real object, which ReleaseObject relies on when it
                // compares objects by reference.
                ContractUtils.RequiresNotNull(anObject, "anObject");
                #endregion

                Object = anObject;
            }

            /// <summary>
            /// The contract object.
            /// </summary>
            [NotNull]
            public TObject Object { get; private set; }

            /// <summary>
            /// The usage count.
            /// </summary>
            public int UsageCount { get; set; }

            /// <summary>
            /// Class invariant, specifying restrictions to be guaranteed at completion of all methods.
            /// </summary>
            [UsedImplicitly, ContractInvariantMethod]
            private void ObjectInvariant()
            {
                Contract.Invariant(Object != null);
                // A count of zero exists only for the moment before RequestObject increments it;
                // an entry whose count drops to zero or below is removed.
                Contract.Invariant(UsageCount >= 0);
            }
        }

        /// <summary>
        /// The dictionary of allocated and perhaps free objects.
        /// </summary>
        [NotNull]
        private readonly System.Collections.Generic.Dictionary<TSelector, ObjectEntry> _objectEntryDictionary
            = new System.Collections.Generic.Dictionary<TSelector, ObjectEntry>();

        /// <summary>
        /// The object to serialize access to the dictionary of allocated or free objects.
        /// </summary>
        [NotNull]
        private readonly Object _serialize = new Object();
    }
}
