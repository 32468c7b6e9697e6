namespace BriviNex.BaseLib.Persistence.Stores
{

/// <summary>
/// Defines the API of a read-only store.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
public interface IReadOnlyGenericStore<in TKey, TValue>
{
    /// <summary>
    /// Attempts to get a store value.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="found">
    /// Returns indication whether a store value was found for the key. This argument is passed uninitialized.
    /// </param>
    /// <param name="value">
    /// Returns the store value if found, default(TValue) otherwise. This argument is passed uninitialized.
    /// </param>
    /// <returns>
    /// Null if the store code was successful, otherwise an <see cref='Exception' /> object describing the error.
    /// </returns>
    [global::JetBrains.Annotations.CanBeNullAttribute]
    System.Exception  TryGet([global::JetBrains.Annotations.NotNullAttribute] TKey  key, out bool  found, [global::JetBrains.Annotations.CanBeNullAttribute] out TValue  value);
}
}
