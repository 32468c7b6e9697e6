/*
 * Resolves reflection handles to private fields of MemoryCache once, in static initializers, and
 * exposes them to derived types. Two field layouts are covered. In one, the entry dictionaries sit
 * in an object held in "_coherentState". In the other, they sit directly on MemoryCache. Each
 * handle is null when its field is not found. Because the coherent-state handles are chained
 * through null-conditional access, all of them are null whenever "_coherentState" is absent.
 */
using System.Diagnostics;
using System.Reflection;

namespace BriviNex.BaseLib.Extensions.Caching.Memory;

/// <summary>
/// Adapter class - use <see cref="MemoryCache"/> as a typed memory cache.
/// </summary>
[DesignableAttribute(false)]
[ComVisible(false)]
public class AdaptedTypedMemoryCache : DisposableObject
{
    /// <summary>
    /// Handle for the field that holds the nested state object. The three coherent-state handles
    /// below depend on it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo MemoryCacheCoherentStateFieldInfo =
        typeof(MemoryCache).GetField("_coherentState", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// The declared type of that field. It is null when the field is missing, and then the next
    /// three handles are null as well.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly Type CoherentStateType = MemoryCacheCoherentStateFieldInfo?.FieldType;

    /// <summary>
    /// Reads from the object stored in "_coherentState", not from the MemoryCache instance itself.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo CoherentStateEntriesFieldInfo =
        CoherentStateType?.GetField("_entries", BindingFlags.Instance | BindingFlags.NonPublic);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo CoherentStateNonStringEntriesFieldInfo =
        CoherentStateType?.GetField("_nonStringEntries", BindingFlags.Instance | BindingFlags.NonPublic);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo CoherentStateStringEntriesFieldInfo =
        CoherentStateType?.GetField("_stringEntries", BindingFlags.Instance | BindingFlags.NonPublic);

    /// <summary>
    /// Reads directly from a MemoryCache instance, for the layout without a nested state object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo MemoryCacheEntriesFieldInfo =
        typeof(MemoryCache).GetField("_entries", BindingFlags.Instance | BindingFlags.NonPublic);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo MemoryCacheNonStringKeyEntriesFieldInfo =
        typeof(MemoryCache).GetField("_nonStringKeyEntries", BindingFlags.Instance | BindingFlags.NonPublic);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    protected static readonly FieldInfo MemoryCacheStringKeyEntriesFieldInfo =
        typeof(MemoryCache).GetField("_stringKeyEntries", BindingFlags.Instance | BindingFlags.NonPublic);
}
