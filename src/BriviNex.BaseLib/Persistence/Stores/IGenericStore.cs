namespace BriviNex.BaseLib.Persistence.Stores
{
/// <summary>
/// A store of values by keys, which can be read and written.
/// </summary>
/// <typeparam name="TKey">The type of the keys.</typeparam>
/// <typeparam name="TValue">The type of the values.</typeparam>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
[System.CLSCompliantAttribute(true)]
public interface IGenericStore<TKey, TValue> : IReadOnlyGenericStore<TKey, TValue>, IWriteOnlyGenericStore<TKey, TValue>
{
}
}
