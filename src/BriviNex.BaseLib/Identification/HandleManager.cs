using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// <para>
    /// Generates and manages the allocation/deallocation of handles.
    /// These handles can be used as proxies to locate actual objects.
    /// </para>
    /// <para>
    /// <see cref="HandleManager&lt;T&gt;"/> relies on the Cookie Manager.
    /// </para>
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class HandleManager<T>
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="HandleManager{T}">HandleManager</see> class.
        /// </summary>
        public HandleManager() : this(CookieManager.SharedInstance)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="HandleManager{T}">HandleManager</see> class.
        /// </summary>
        /// <param name="cookieManager">An <see cref="CookieManager">CookieManager</see> to use for generating handles.</param>
        public HandleManager([NotNull] CookieManager cookieManager)
        {
            // A null cookie manager violates the contract. The default constructor passes
            // SharedInstance, so handles come from the process-wide generator.
            ContractUtils.RequiresNotNull(cookieManager, "cookieManager");
            _cookieManager = cookieManager;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="HandleManager{T}">HandleManager</see> class.
        /// </summary>
        /// <param name="offset">An offset for the <see cref="CookieManager">CookieManager</see>.</param>
        public HandleManager(int offset)
            : this(new CookieManager(offset))
        {
        }
        #endregion

        #region Public

        /// <summary>
        /// Allocates a new <b>handle</b> for the given object.
        /// </summary>
        /// <param name="anObject">An object.</param>
        /// <returns>A new handle.</returns>
        public int AllocateHandle([NotNull] T anObject)
        {
            // Null objects cannot be registered, which keeps GetObject's non-null guarantee
            // possible.
            ContractUtils.RequiresNotNull(anObject, "anObject");

            lock (_serialize)
            {
                // A cookie manager shared with other handle managers may give values that this one never
                // sees, but never the same value twice (until it wraps around); such a value is skipped.
                int handle;
                do
                    handle = _cookieManager.NextCookieValue();
                while (_objectDictionary.ContainsKey(handle));
                _objectDictionary.Add(handle, anObject);
                return handle;
            }
        }

        /// <summary>
        /// Determines whether no handle is allocated.
        /// </summary>
        public bool IsEmpty()
        {
            lock (_serialize)
            {
                return _objectDictionary.Count == 0;
            }
        }

        /// <summary>
        /// Frees a given handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public void FreeExistingHandle(int handle)
        {
            // Unlike FreeHandle, an unknown or already-freed handle raises ArgumentException here
            // instead of returning false.
            if (!FreeHandle(handle))
                throw new ArgumentException(Resource1.HandleManager_NonExistingHandle, "handle");
        }

        /// <summary>
        /// Frees all handles.
        /// </summary>
        public void FreeAllHandles()
        {
            // Only the mapping is dropped. Values already issued by the cookie manager are not
            // returned to it, so freed handles need not come back.
            lock (_serialize)
            {
                _objectDictionary.Clear();
            }
        }

        /// <summary>
        /// Frees a given handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public bool FreeHandle(int handle)
        {
            // Lock shared with every other access to _objectDictionary, because Dictionary is not
            // safe for concurrent writes.
            lock (_serialize)
            {
                // Returns false when the handle is unknown, including the invalid handle 0.
                return _objectDictionary.Remove(handle);
            }
        }

        /// <summary>
        /// Gets object associated with a handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <returns>Object.</returns>
        [NotNull]
        public T GetObject(int handle)
        {
            // The caller may assume a non-null object for any handle this method accepts.
            lock (_serialize)
            {
                if (!_objectDictionary.TryGetValue(handle, out T anObject))
                    throw new ArgumentException(Resource1.HandleManager_NonExistingHandle, "handle");
                return anObject;
            }
        }

        /// <summary>
        /// Finds the object associated with a handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <param name="anObject">The object associated with the handle, or the default value if there is none.</param>
        /// <returns>True if the handle is associated with an object, false otherwise.</returns>
        public bool FindObject(int handle, out T anObject)
        {
            lock (_serialize)
                return _objectDictionary.TryGetValue(handle, out anObject);
        }

        /// <summary>
        /// Gets a read-only dictionary of objects that are currently present in the handle manager.
        /// </summary>
        /// <returns>The object dictionary.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public IReadOnlyDictionary<int, T> GetObjectDictionary()
        {
            // The result is read-only, so callers cannot change the mapping without going through
            // the lock.
            ContractUtils.EnsuresNotNullResult<IReadOnlyDictionary<int, T>>();

            // A copy, so that the caller may enumerate it while handles are allocated and freed.
            lock (_serialize)
            {
                return new Dictionary<int, T>(_objectDictionary);
            }
        }

        /// <summary>
        /// Determines whether a given parameter is a valid (i.e. has been associated with an object) and allocated handle.
        /// </summary>
        /// <param name="handle">Integer possibly representing a handle.</param>
        /// <returns>True if it is a handle, false if it is not.</returns>
        public bool IsKnownHandle(int handle)
        {
            // Can't be a handle.
            if (handle == InvalidHandle)
                return false;

            // The early return for 0 skips the lock, since 0 is never stored.
            lock (_serialize)
            {
                return _objectDictionary.ContainsKey(handle);
            }
        }
        #endregion Methods

        #region Private

        // Describes an invalid handle.
        private const int InvalidHandle = 0;

        /// <summary>
        /// Private lock object, so outside code cannot take the same lock.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        [NotNull]
        private readonly Dictionary<int, T> _objectDictionary = new Dictionary<int, T>();

        /// <summary>
        /// Source of handle values; it is set once at construction.
        /// </summary>
        [NotNull]
        private readonly CookieManager _cookieManager;

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_cookieManager != null);
            System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
            System.Diagnostics.Contracts.Contract.Invariant(_objectDictionary != null);
        }

        #endregion Privates
        
    }
}
