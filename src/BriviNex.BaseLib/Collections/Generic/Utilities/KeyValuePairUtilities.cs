using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Utilities
{

/// <summary>
/// Provides utility methods for <see cref="KeyValuePair">KeyValuePair</see>
/// and elements tha are of <see cref="KeyValuePair">KeyValuePair</see> type.
/// </summary>
[ComVisible(false)]
public static class KeyValuePairUtilities
{
    /// <summary>
    /// Returns the key from a <see cref="KeyValuePair">KeyValuePair</see> object.
    /// When the <see cref="KeyValuePair">KeyValuePair</see> stores a value of null,
    /// return null.
    /// The object must be a <see cref="KeyValuePair">KeyValuePair</see>.
    /// </summary>
    [CanBeNull]
    public static object GetKey([NotNull] object keyValuePairObject)
    {
        Always.RequiresNotNull(keyValuePairObject, nameof(keyValuePairObject));
        Always.Requires(IsKeyValuePair(keyValuePairObject), nameof(keyValuePairObject));

        // This type test is repeated by the generic overload.
        return GetKey<object>(keyValuePairObject);
    }

    /// <summary>
    /// Returns the key from a <see cref="KeyValuePair">KeyValuePair</see> object.
    /// When the <see cref="KeyValuePair">KeyValuePair</see> stores a value of null,
    /// return null.
    /// The object must be a <see cref="KeyValuePair">KeyValuePair</see>.
    /// </summary>
    [CanBeNull]
    public static TKey GetKey<TKey>([NotNull] object keyValuePairObject)
    {
        Always.RequiresNotNull(keyValuePairObject, nameof(keyValuePairObject));
        Always.Requires(IsKeyValuePair(keyValuePairObject), nameof(keyValuePairObject));

        // The cast fails when the stored key is not a TKey; a null key in a pair of a reference
        // type comes back as null.
        return (TKey) keyValuePairObject.GetType().GetProperty("Key", BindingFlags.Instance | BindingFlags.Public).GetValue(keyValuePairObject);
    }

    /// <summary>
    /// Returns the value from a <see cref="KeyValuePair">KeyValuePair</see> object.
    /// When the <see cref="KeyValuePair">KeyValuePair</see> stores a value of null,
    /// return null.
    /// The object must be a <see cref="KeyValuePair">KeyValuePair</see>.
    /// </summary>
    [CanBeNull]
    public static object GetValue([NotNull] object keyValuePairObject)
    {
        Always.RequiresNotNull(keyValuePairObject, nameof(keyValuePairObject));
        Always.Requires(IsKeyValuePair(keyValuePairObject), nameof(keyValuePairObject));

        return GetValue<object>(keyValuePairObject);
    }

    /// <summary>
    /// Returns the value from a <see cref="KeyValuePair">KeyValuePair</see> object.
    /// When the <see cref="KeyValuePair">KeyValuePair</see> stores a value of null,
    /// return null.
    /// The object must be a <see cref="KeyValuePair">KeyValuePair</see>.
    /// </summary>
    [CanBeNull]
    public static TValue GetValue<TValue>([NotNull] object keyValuePairObject)
    {
        Always.RequiresNotNull(keyValuePairObject, nameof(keyValuePairObject));
        Always.Requires(IsKeyValuePair(keyValuePairObject), nameof(keyValuePairObject));

        // The property is read by reflection because the pair's type arguments are known only at
        // run time.
        return (TValue) keyValuePairObject.GetType().GetProperty("Value", BindingFlags.Instance | BindingFlags.Public).GetValue(keyValuePairObject);
    }

    /// <summary>
    /// Determines if an object is a <see cref="KeyValuePair">KeyValuePair</see>.
    /// </summary>
    public static bool IsKeyValuePair([NotNull] object candidateObject)
    {
        Always.RequiresNotNull(candidateObject, nameof(candidateObject));

        var type = candidateObject.GetType();
        // Only closed KeyValuePair types pass, so derived or look-alike types with Key and Value
        // properties are rejected.
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof (KeyValuePair<,>);
    }
}

}
