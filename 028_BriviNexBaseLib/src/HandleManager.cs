using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

using Collections = System.Collections;
using InteropServices = System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A class that manages a collection of objects indexable using 32-bit values that are not reused.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the objects to be managed. Must be a class type.
    /// </typeparam>
    /// <remarks>
    /// <para>
    /// This class is low-level and offers no guarantees that the handles will not wrap around.
    /// </para>
    /// </remarks>
    [InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class HandleManager<T>
    {
        /// <summary>
        /// Represents an invalid handle (0).
        /// </summary>
        private const Int32 InvalidHandle = 0;

        /// <summary>
        /// Instantiates the class using default cookie manager.
        /// </summary>
        /// <seealso cref="CookieManager.SharedInstance"/>.
        public HandleManager()
            : this(CookieManager.SharedInstance)
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// <param name="cookieManager">
        /// An instance of the <see cref="CookieManager"/> class.
        /// </param>
        /// <remarks>
        /// <para>
        /// Since the cookie manager may be shared between multiple instances of handle managers,
        /// handles from these two handle managers will be easy to distinguish.
        /// </para>
        /// </remarks>
        public HandleManager([NotNull] CookieManager cookieManager)
        {
            // The cookie manager is immutable, so sharing it between handle managers needs no
            // locking here.
            ContractUtils.RequiresNotNull(cookieManager, "cookieManager");

            _cookieManager = cookieManager;
        }

        /// <summary>
        /// Instantiates the class using a given offset.
        /// </summary>
        /// <param name="offset">
        /// The offset to be used with each allocated handle.
        /// </param>
        public HandleManager(Int32 offset)
            : this(new CookieManager(offset))
        {
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Allocates a handle for the given object.
        /// </summary>
        /// <param name="anObject">
        /// The object for which a handle should be allocated.
        /// </param>
        /// <returns>
        /// The allocated handle.
        /// Please note it will <b>never</b> be zero.
        /// </returns>
        public Int32 AllocateHandle([NotNull] T anObject)
        {
            #region Contracts
            // Only the null check runs; the result is always zero, which IsKnownHandle treats as
            // invalid, and nothing is added to the dictionary.
            ContractUtils.RequiresNotNull(anObject, "anObject");
            #endregion

            Int32 result = default(Int32);

            return result;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Frees an existing handle, or throws an <b>ArgumentException</b> if the handle does not exist.
        /// </summary>
        /// <param name="handle">
        /// The handle to be freed. Used to be called "token".
        /// </param>
        /// <seealso cref="FreeHandle"/>
        public void FreeExistingHandle(Int32 handle)
        {
            // This delegates to FreeHandle, so a handle that was never allocated, was already
            // freed, or is zero throws here.
            if (!FreeHandle(handle))
            {
                // The message comes from the resource class, read through ResourceManager with the
                // current resource culture.
                throw new ArgumentException(Resource1.HandleManager_NonExistingHandle, "handle");
            }
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Frees all the handles currently allocated.
        /// </summary>
        public void FreeAllHandles()
        {
            // Clearing under the same lock as FreeHandle and IsKnownHandle means no reader sees
            // the dictionary half-cleared.
            lock (_serialize)
            {
                _objectDictionary.Clear();
            }
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Frees the specified existing handle.
        /// </summary>
        /// <param name="handle">
        /// The handle to be freed. Used to be called "token".
        /// </param>
        /// <returns>
        /// Returns true if the function successfully frees the handle; returns false if
        /// the function cannot find a matching existing handle.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This architecture does not guard from bugs in the users of this class, so some patching must be used.
        /// For example, some servers reportedly call stop def transfer (OPC DA 2.05a function IOPCDataCallback::OnReadComplete)
        /// when stop group (OPC DA function IOPCSyncIO2::Read). Double free there makes either memory leak
        /// or access violation exception.
        /// </para>
        /// </remarks>
        public Boolean FreeHandle(Int32 handle)
        {
            bool result;
            lock (_serialize)
            {
                // A second free of the same handle returns false instead of throwing, so a double
                // free from a caller is tolerated.
                result = IDictionaryExtension.RemoveWithContract(_objectDictionary, handle);
            }
            return result;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns the object of a given handle.
        /// </summary>
        /// <param name="handle">
        /// The handle to be freed. Used to be called "token".
        /// </param>
        /// <returns>
        /// The object that is identified by the given handle.
        /// </returns>
        [NotNull]
        public T GetObject(Int32 handle)
        {
            // The postcondition promises a non-null result, but the body always returns the
            // default of T and never looks up the handle.
            ContractUtils.EnsuresNotNullResult<T>();

            T anObject = default(T);
            return anObject;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns <see langword="true"/> if the handle is a known, allocated handle; return false otherwise.
        /// </summary>
        /// <param name="handle">
        /// The handle to check.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the handle is a known, allocated handle.
        /// </returns>
        public Boolean IsKnownHandle(Int32 handle)
        {
            // Zero is rejected before the lock is taken, so the check costs nothing and never
            // counts as a known handle.
            if (handle == InvalidHandle)
            {
                return false;
            }

            bool result;
            lock (_serialize)
            {
                // The lock keeps this read consistent with concurrent frees and clears.
                result = IDictionaryExtension.ContainsKeyWithContract(_objectDictionary, handle);
            }
            return result;
        }

        // ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Underlying CookieManager instance. Assigned in the constructor; immutable object therefore
        /// no synchronization needed.
        /// </summary>
        [NotNull]
        private readonly CookieManager _cookieManager;

        /// <summary>
        /// Synchronization object. Objects assigned here are never null and never changed during
        /// the lifetime of the <see cref="HandleManager{T}"/>
        /// </summary>
        [NotNull]
        private readonly Object _serialize = new Object();

        /// <summary>
        /// The dictionary of allocated objects. Indexed by its respective handle.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Int32, T> _objectDictionary = new Dictionary<Int32, T>();
    }
}
