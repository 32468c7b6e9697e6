/*
 * Wraps the Try-style members of IVariableStore in exception-throwing or defaulting variants. Each
 * method checks that the store and name are not null and that the name is not empty before calling
 * the store. The overloads without an ignoreCase parameter pass true to the full overload or to
 * the store. GetVariable and RemoveVariable throw KeyNotFoundException when the store reports
 * failure, while GetVariableOrDefault returns the caller's default.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Persistence.Stores.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IVariableStore{TObject}"/>
    /// </summary>
    [ComVisible(false)]
    public static class IVariableStoreExtension
    {
        #region GetVariable

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.TryGetVariable"/>.
        /// </summary>
        [CanBeNull]
        public static TObject? GetVariable<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            // An empty name fails here with "name" as the message, before the store is queried.
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // Forwards with ignoreCase set to true; the checks above run again in the called
            // overload.
            return GetVariable(variableStore, name, true);
        }

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.TryGetVariable"/>.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(KeyNotFoundException))]
        public static TObject? GetVariable<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name, bool ignoreCase)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // A false result becomes KeyNotFoundException. A variable that exists but holds null
            // is still returned as null and does not throw.
            if (!variableStore.TryGetVariable(name, ignoreCase, out TObject? result))
            {
                // ReSharper disable once NotResolvedInText
                throw new KeyNotFoundException($"Variable '{name}' not found in variable store, cannot get.");
            }

            return result;
        }

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.TryGetVariable"/>.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static TObject? GetVariableOrDefault<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name, bool ignoreCase, [CanBeNull] TObject? defaultValue)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // The default is used only when the store reports the name missing. A found variable
            // whose value is null returns null, not defaultValue.
            if (!variableStore.TryGetVariable(name, ignoreCase, out TObject? result))
            {
                return defaultValue;
            }

            return result;
        }
        #endregion

        #region RemoveVariable

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.TryRemoveVariable"/>.
        /// </summary>
        public static void RemoveVariable<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // Forwards with ignoreCase set to true, so this also throws KeyNotFoundException when
            // the name is missing.
            RemoveVariable(variableStore, name, true);
        }

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.TryRemoveVariable"/>.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(KeyNotFoundException))]
        public static void RemoveVariable<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name, bool ignoreCase)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // TryRemoveVariable returning false, meaning nothing was removed, is turned into an
            // exception here.
            if (!variableStore.TryRemoveVariable(name, ignoreCase))
            {
                // ReSharper disable once NotResolvedInText
                throw new KeyNotFoundException($"Variable '{name}' not found in variable store, cannot remove.");
            }
        }

        #endregion

        #region SetVariable

        /// <summary>
        /// See <see cref="IVariableStore{TObject}.SetVariable"/>.
        /// </summary>
        public static void SetVariable<TObject>(
            [NotNull] this IVariableStore<TObject> variableStore,
            [NotNull] string name, [CanBeNull] TObject? obj)
        {
            Always.RequiresNotNull(variableStore);
            Always.RequiresNotNull(name);
            Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

            // Unlike the getters and removers, setting has no separate overload here; ignoreCase
            // is always true.
            variableStore.SetVariable(name, true, obj);
        }
        #endregion
    }
}
