using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions
{
/// <summary>
/// Provides extension methods that work on the <see cref="XmlObjectSerializer"/> class.
/// </summary>
[ComVisible(false)]
public static class XmlObjectSerializerExtension
{
    /// <summary>
    /// Trys to serialize the supplied graph into an output node.
    /// </summary>
    /// <returns>null if successful, exception otherwise.</returns>
    /// <param name="xmlObjectSerializer">The <see cref="XmlObjectSerializer"/> instance being operated on.</param>
    /// <param name="xmlDictionaryWriter">Stream to write the supplied graph.</param>
    /// <param name="graph">Object that contains the data to write to the stream.</param>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    public static Exception TryWriteObject(
        [NotNull] this XmlObjectSerializer xmlObjectSerializer,
        [NotNull] XmlDictionaryWriter xmlDictionaryWriter,
        [NotNull] object graph
    )
    {
        ContractUtils.RequiresNotNull(xmlObjectSerializer, "xmlObjectSerializer");
        ContractUtils.RequiresNotNull(xmlDictionaryWriter, "xmlDictionaryWriter");
        ContractUtils.RequiresNotNull(graph, "graph");

        // A failed write is tried up to 10 times with no delay between tries. Only serialization
        // exceptions are returned to the caller; null means one of the tries succeeded.
        return Utilities.RetryUntil(
            (() => xmlObjectSerializer.WriteObject(xmlDictionaryWriter, graph)),
            (exception => (exception is NotSupportedSerializationException ||
                exception is SerializationException) ? exception : null),
            10,
            0
        ).Exception;
    }

}

}
