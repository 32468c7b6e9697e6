using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions;

/// <summary>
/// Provides extension methods for the <b>DataContractSerializer</b> class.
/// </summary>
[ComVisible(false)]
public static class DataContractSerializerExtension
{
    /// <summary>
    /// Attempts to read an XML tree and deserialize it into an object.
    /// </summary>
    /// <param name="xmlObjectSerializer">
    /// The XML object serializer.
    /// </param>
    /// <param name="xmlReader">
    /// An XML reader positioned at the beginning of an object.
    /// </param>
    /// <param name="verifyObjectName">
    /// <b>True</b> to check whether the type of the object being read is the same as indicated by the XML reader;
    /// <b>false</b> to skip the check.
    /// </param>
    /// <param name="graph">
    /// The object that is deserialized from the stream.
    /// </param>
    /// <returns>
    /// Description of what exception occurred during the operation.
    /// </returns>
    [CanBeNull]
    public static Exception? TryReadObject(
        [NotNull] this XmlObjectSerializer xmlObjectSerializer,
        [NotNull] XmlReader xmlReader,
        bool verifyObjectName,
        [CanBeNull] out object? graph)
    {
        // Contract
        Always.RequiresNotNull(xmlObjectSerializer);
        // Only these two kinds of failure are turned into a return value; any other exception type
        // still propagates to the caller.
        Always.RequiresNotNull(xmlReader);

        try
        {
            // graph is assigned on every path, so the out parameter is always defined when the
            // method returns.
            graph = xmlObjectSerializer.ReadObject(xmlReader, verifyObjectName);
        }
        catch (SystemException exception)
        {
            // A failed read yields a null graph together with the exception, never a partial
            // object.
            graph = null;
            return exception;
        }
        catch (InvalidDataContractException exception)
        {
            graph = null;
            return exception;
        }

        // Done
        return null;
    }

    /// <summary>
    /// Writes an object into a stream as an (indented) XML document; returns the exception if that fails, or
    /// <c>null</c> on success.
    /// </summary>
    [CanBeNull]
    public static Exception? TryWriteXmlDocument(
        [NotNull] this XmlObjectSerializer xmlObjectSerializer,
        [NotNull] System.IO.Stream stream,
        [CanBeNull] object? graph)
    {
        Always.RequiresNotNull(xmlObjectSerializer);
        Always.RequiresNotNull(stream);

        try
        {
            using XmlWriter xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false });
            xmlObjectSerializer.WriteObject(xmlWriter, graph);
        }
        catch (SystemException exception)
        {
            return exception;
        }
        catch (InvalidDataContractException exception)
        {
            return exception;
        }

        return null;
    }
}
