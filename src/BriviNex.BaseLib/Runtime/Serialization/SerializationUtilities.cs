using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.BaseLib.Runtime.Serialization;

/// <summary>
/// Provides services related to serialization.
/// </summary>
[ComVisible(false)]
public static class SerializationUtilities
{
    /// <summary>
    /// Clones the specified object using binary serialization/deserialization.
    /// </summary>
    /// <param name="value">
    /// The object to be cloned.
    /// </param>
    /// <returns>
    /// A clone of the object passed.
    /// </returns>
    [NotNull]
    public static object CloneBinary([NotNull] object value)
    {
        // Contract
        Always.RequiresNotNull(value);

        // The stream is disposed when the method returns; the clone shares no state with it.
        using var memoryStream = new MemoryStream();
        memoryStream.BinarySerialize(value);
        // This relies on BinarySerialize leaving the stream in a position from which
        // BinaryDeserialize reads back the object just written.
        return memoryStream.BinaryDeserialize();
    }

    /// <summary>
    /// Clones the specified object using binary serialization/deserialization.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the object to be cloned. It is a non-nullable generic parameter.
    /// </typeparam>
    /// <param name="value">
    /// The object to be cloned.
    /// </param>
    /// <returns>
    /// A clone of the object passed.
    /// </returns>
    [NotNull]
    public static T CloneBinary<T>([NotNull] T value)
    {
        // Contract
        Always.RequiresNotNull(value);

        // The cast holds because the clone has the same runtime type as the value.
        return (T) CloneBinary((object) value);
    }
}
