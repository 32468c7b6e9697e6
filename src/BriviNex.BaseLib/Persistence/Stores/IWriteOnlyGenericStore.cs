namespace BriviNex.BaseLib.Persistence.Stores
{

/// <summary>
/// Defines the API of a write-only store.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
public interface IWriteOnlyGenericStore<in TKey, in TValue>
{
    /// <summary>
    /// Attempts to remove value associated with a key from the store.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>
    /// Null if the store code was successful, otherwise an <see cref='Exception' /> object describing the error.
    /// </returns>
    /// <remarks>
    /// <para>No exception will be thrown if there is no value associated with the key in the store; instead, <b>null</b>
    /// will be returned.</para>
    /// </remarks>
    [global::JetBrains.Annotations.CanBeNullAttribute]
    System.Exception  Remove([global::JetBrains.Annotations.NotNullAttribute] TKey  key);
    /// <summary>
    /// Attempts to store a value under a key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">
    /// The value to store.
    /// </param>
    /// <returns>
    /// Null if the store code was successful, otherwise an <see cref='Exception' /> object describing the error.
    /// </returns>
    [global::JetBrains.Annotations.CanBeNullAttribute]
    System.Exception  TrySet([global::JetBrains.Annotations.NotNullAttribute] TKey  key, [global::JetBrains.Annotations.CanBeNullAttribute] TValue  value);
}
}
