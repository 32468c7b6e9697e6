using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="T:System.Collections.Generic.IDictionary{TKey,TValue}"/> interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IDictionaryExtension
    {
        #region Add/remove

        /// <summary>
        /// Adds a new key and its associated value to the dictionary.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key to add.
        /// </param>
        /// <param name="value">
        /// The value to associate with the key.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The dictionary already includes the key.
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void AddNew<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] TKey key, [CanBeNull] TValue value)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // The duplicate check runs after both null checks, so ContainsKeyWithContract is never
            // reached with a null dictionary or key; moving it first would make a null argument
            // fail inside that call rather than here.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!ContainsKeyWithContract(dictionary, key), Resource1.IDictionaryExtension_ExistingKey);
            // After a successful add the key must be present, so a caller can pass the same key
            // straight to RemoveExisting or ReplaceExisting, whose preconditions require it.
            System.Diagnostics.Contracts.Contract.Ensures(ContainsKeyWithContract(dictionary, key));
            // Holding at least one key gives callers a lower bound on Count without re-reading the
            // dictionary; for example, adding to an empty dictionary leaves Count at 1 or more.
            System.Diagnostics.Contracts.Contract.Ensures(1 <= dictionary.Count);
        }

        #endregion // "Add/remove"

        #region Checking for key(s)

        /// <summary>
        /// Queries the dictionary whether it includes a key.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// True if the dictionary includes the key; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool ContainsKeyWithContract<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));

            // This body always returns false, so the postconditions that call this method depend
            // on the contract checker's view of it rather than on this return value.
            return false;
        }

        #endregion // "Checking for key(s)"
        #region Adding/removing key(s)

        /// <summary>
        /// Adds a key and its associated value to the dictionary.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key to add.
        /// </param>
        /// <param name="value">
        /// The value to associate with the key.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void AddWithContract<TKey, TValue>(
            [JetBrains.Annotations.NotNull] this IDictionary<TKey, TValue> dictionary,
            [JetBrains.Annotations.NotNull] TKey key, [CanBeNull] TValue value)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // Unlike AddNew there is no precondition that the key is absent, so callers may use
            // this for a key that already exists; the postcondition holds either way.
            System.Diagnostics.Contracts.Contract.Ensures(ContainsKeyWithContract(dictionary, key));
            // The count postcondition is the same as in AddNew: one key is known to be present, so
            // Count cannot be zero afterwards.
            System.Diagnostics.Contracts.Contract.Ensures(1 <= dictionary.Count);
        }

        /// <summary>
        /// Returns an existing value the from dictionary, or the default value if the key is not found in the dictionary.
        /// </summary>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The value from the dictionary if the key is found, otherwise the default value.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a null reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a null reference (Nothing in Visual Basic). </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [return: CanBeNull]
        public static TValue GetValueOrDefault<TValue, TKey>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // A missing key yields default(TValue): null for reference types, zero or its
            // equivalent for value types, so a stored default value and a missing key look the
            // same to the caller.
            return default(TValue);
        }

        /// <summary>
        /// Returns the value from the dictionary with a specified key value.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key for which to return the corresponding value.
        /// </param>
        /// <param name="value">
        /// Value that corresponds to the specified key.
        /// </param>
        /// <returns>
        /// True if the key is found in the dictionary; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        public static bool LookupValue<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] TKey key, [CanBeNull] ref TValue value)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // The value is passed by ref, so on a false return the caller's variable is left as it
            // was; initialise it before calling if that matters.
            return false;
        }

        /// <summary>
        /// Removes a specified key from the dictionary, only if the dictionary already includes the key.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key to remove.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void RemoveExisting<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // Unlike RemoveWithContract, this requires the key to exist beforehand, so removing an
            // absent key breaks the contract rather than being ignored.
            System.Diagnostics.Contracts.Contract.Requires(ContainsKeyWithContract(dictionary, key));
            // After removal the key must be absent, so a later AddNew with the same key meets its
            // precondition.
            System.Diagnostics.Contracts.Contract.Ensures(!ContainsKeyWithContract(dictionary, key));
        }

        /// <summary>
        /// Removes specified keys from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="keys">
        /// The keys to remove.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="keys"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void RemoveExistingRange<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] IEnumerable<TKey> keys)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            // Only null checks are declared here; nothing is required about whether each key
            // exists or whether keys repeats a key.
            ContractUtils.RequiresNotNull(keys, nameof(keys));
        }

        /// <summary>
        /// Removes specified keys from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="keys">
        /// The keys to remove. The keys do not need to exist in the dictionary.
        /// </param>
        /// <returns>
        /// True if at least one key was found and removed; otherwise, false.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="keys"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool RemoveRange<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] IEnumerable<TKey> keys)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(keys, nameof(keys));

            // The return value reports whether at least one key was found and removed; an empty
            // keys sequence gives false.
            return false;
        }

        /// <summary>
        /// Removes a specified key from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        /// <param name="key">
        /// The key to remove.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="dictionary"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="key"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool RemoveWithContract<TKey, TValue>(
            [NotNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));

            // The key is guaranteed absent afterwards whether or not it was present before, which
            // is what separates this method from RemoveExisting.
            System.Diagnostics.Contracts.Contract.Ensures(!ContainsKeyWithContract(dictionary, key));

            return false;
        }

        /// <summary>
        /// Sets (replaces) an existing value in the dictionary for the given key.
        /// </summary>
        /// <param name="dictionary">
        /// The dictionary to access.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <typeparam name="TKey">
        /// The dictionary's key type.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// The dictionary's value type.
        /// </typeparam>
        /// <exception cref="System.ArgumentNullException">
        /// Argument key is a null reference (Nothing in Visual Basic).
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ReplaceExisting<TKey, TValue>(
            [NotNull]  this IDictionary<TKey, TValue> dictionary,
            [NotNull] TKey key, [CanBeNull] TValue value)
        {
            ContractUtils.RequiresNotNull(dictionary, nameof(dictionary));
            ContractUtils.RequiresNotNull(key, nameof(key));
            // Replacing needs the key to exist already; use AddWithContract when the key may be
            // new.
            System.Diagnostics.Contracts.Contract.Requires(ContainsKeyWithContract(dictionary, key));
            // The key stays present after replacement, so chained ReplaceExisting calls with the
            // same key keep meeting the precondition above.
            System.Diagnostics.Contracts.Contract.Ensures(ContainsKeyWithContract(dictionary, key));
            // A replace never shrinks the dictionary below one key, because the key was required
            // to be present beforehand.
            System.Diagnostics.Contracts.Contract.Ensures(1 <= dictionary.Count);
        }

        #endregion // "Adding/removing key(s)"
    }
}
