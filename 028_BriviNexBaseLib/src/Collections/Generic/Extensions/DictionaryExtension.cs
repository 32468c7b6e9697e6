using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
/// <summary>
/// Extension(s) to the <see cref="Dictionary{TKey,TValue}"/> class.
/// </summary>
public static class DictionaryExtension
{
    /// <summary>
    /// Inserts an element into the <see cref="Dictionary{TKey,TValue}" /> with the provided key and value.
    /// Requires that the key does not exist in the dictionary yet.
    /// </summary>
    /// <exception cref="System.ArgumentException">
    /// When the dictionary already contains an element with the specified key.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static void AddNew<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary,
        [NotNull] TKey key, [CanBeNull] TValue value)
    {
        // Both null checks run before ContainsKey, which throws on a null key. For value-type keys
        // the key check never fails.
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        // The duplicate check happens here so the exception is ArgumentException with a resource
        // message. The value itself may be null.
        Contract.Requires<System.ArgumentException>(!dictionary.ContainsKey(key), Resource1.DictionaryExtension_ExistingKey);

        // Ensures calls must follow all Requires calls and precede the body. The rewriter
        // evaluates them at method exit, after Add.
        Contract.Ensures(dictionary.ContainsKey(key));
        Contract.Ensures(dictionary.Count >= 1);

        // Add also throws ArgumentException on a duplicate key, which covers the case where the
        // contract precondition is not compiled in.
        dictionary.Add(key, value);
    }

    /// <summary>
    /// Inserts an element into the <see cref="Dictionary{TKey,TValue}" /> with the provided key and value.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static void AddWithContract<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary,
        [NotNull] TKey key, [CanBeNull] TValue value)
    {
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        Contract.Ensures(dictionary.ContainsKey(key));
        Contract.Ensures(dictionary.Count >= 1);

        // No duplicate precondition: a duplicate key surfaces only as the exception from
        // Dictionary.Add.
        dictionary.Add(key, value);
    }

    /// <summary>
    /// Retrieves the value associated with the provided key.
    /// If the dictionary does not contain the element with the key specified, a default value is returned.
    /// </summary>
    /// <returns>
    /// <c>True</c> if the dictionary contains the requested key; <c>False</c> otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1045:Do not pass types by reference")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static bool LookupValue<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary,
        [NotNull] TKey key, [CanBeNull] ref TValue value)
    {
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        // For correct inference from postconditions.
        TValue valueTemp;
        // On a missing key valueTemp is default(TValue), so value is overwritten with the default
        // rather than left as it was.
        dictionary.TryGetValueWithContract(key, out valueTemp);
        value = valueTemp;

        // The second lookup alone decides the return value: true exactly when the key is present.
        return dictionary.TryGetValueWithContract(key, out valueTemp);
    }

    /// <summary>
    /// Removes the value with the specified key from the <see cref="Dictionary{TKey,TValue}" />.
    /// Requires that the key exists in the dictionary.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
    public static void RemoveExisting<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary, [NotNull] TKey key)
    {
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        // The untyped Requires raises a contract failure, not an ArgumentException, when the key
        // is absent.
        Contract.Requires(dictionary.ContainsKey(key));

        Contract.Ensures(!dictionary.ContainsKey(key));

        // Dictionary.Remove returns false on a missing key; that result is discarded here because
        // the precondition already demands presence.
        dictionary.Remove(key);
    }

    /// <summary>
    /// Removes the value with the specified key from the <see cref="Dictionary{TKey,TValue}"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static bool RemoveWithContract<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary, [NotNull] TKey key)
    {
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        Contract.Ensures(!dictionary.ContainsKey(key));

        // Unlike RemoveExisting, an absent key is allowed; it returns false and the postcondition
        // still holds.
        return dictionary.Remove(key);
    }

    /// <summary>
    /// If the object contains an element with the specified key, copies that element's value into the output parameter and returns true.
    /// If no element with that key exists, returns false.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1#", Justification = "Contract verifies.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "Contract verifies.")]
    public static bool TryGetValueWithContract<TKey, TValue>([NotNull] this Dictionary<TKey, TValue> dictionary,
        [NotNull] TKey key, [CanBeNull] out TValue value)
    {
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        ContractUtils.RequiresNotNull(key, "key");

        // Adds only the null checks to TryGetValue. On a miss, value is default(TValue).
        return dictionary.TryGetValue(key, out value);
    }
}
}
