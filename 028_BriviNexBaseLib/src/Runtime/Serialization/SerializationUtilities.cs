using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Serialization
{
#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

/// <summary>
/// Provides helper serialization methods.
/// </summary>
[ComVisible(false)]
public static class SerializationUtilities
{
    /// <summary>
    /// Clones an object using the binary formatter.
    /// </summary>
    /// <param name="value">Value to clone.</param>
    [NotNull]
    public static object CloneBinary
    (
        [NotNull]
        object value
    )
    {
        ContractUtils.RequiresNotNull(value, "value");
        ContractUtils.EnsuresNotNullResult<object>();

        // The stream lives only for one round trip, and the clone is a deep copy of the whole
        // reachable object graph.
        using (var memoryStream = new MemoryStream())
        {
            var formatter = new BinaryFormatter();
            // Throws when any object in the graph is not marked serializable.
            formatter.Serialize(memoryStream, value);
            // Must rewind to the start, or Deserialize reads from the end of the stream and fails.
            memoryStream.Position = 0;
            return formatter.Deserialize(memoryStream);
        }
    }


    /// <summary>
    /// Clones an object using the binary formatter.
    /// </summary>
    /// <typeparam name="T">
    /// Type that the cloned object should have.
    /// </typeparam>
    /// <param name="value">Value to clone.</param>
    [NotNull]
    public static T CloneBinary<T>
    (
        [NotNull] T value
    )
    {
        ContractUtils.RequiresNotNull(value, "value");
        ContractUtils.EnsuresNotNullResult<T>();

        // The cast cannot fail, because the clone has the same runtime type as value.
        return (T) CloneBinary((object) value);
    }

}

}
