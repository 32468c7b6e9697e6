using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.BaseLib.Xml.Extensions
{

/// <summary>
/// <b>XmlWriter</b> extensions.
/// </summary>
/// <seealso cref="BriviNex.BaseLib.Xml"/>
[System.Runtime.InteropServices.ComVisible(false)]
public static class XmlWriterExtension
{
    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/> using DataContractSerializer.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="elementName">
    /// Name used to serialize the object.
    /// </param>
    /// <param name="defaultNamespace">
    /// Namespace for serialization of elements that do not have namespace defined via <b>DataContractAttribute</b>.
    /// </param>
    /// <param name="o">
    /// Object to serialize; can be <b>null</b>.
    /// </param>
    public static void DataContractSerialize<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.CanBeNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        // An empty name would make WriteStartElement fail later, so it is rejected up front. The
        // null check above keeps the null and empty failures distinct.
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

        // DataContractSerializer writes its own root element inside this wrapper, so the output
        // has two levels: elementName, then the contract root of TObject.
        xmlWriter.WriteStartElement(elementName, defaultNamespace);
        // For null, only the empty wrapper element is written. DataContractSerializer is given
        // typeof(TObject), the declared type, so a runtime type that differs from TObject must be
        // known to the serializer or WriteObject throws.
        if (o != null)
            new DataContractSerializer(typeof(TObject)).WriteObject(xmlWriter, o);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/> using DataContractSerializer.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="elementName">
    /// Name used to serialize the object.
    /// </param>
    /// <param name="defaultNamespace">
    /// Namespace for serialization of elements that do not have namespace defined via <b>DataContractAttribute</b>.
    /// </param>
    /// <param name="o">
    /// Object to serialize; should not be <b>null</b>.
    /// </param>
    public static void DataContractSerializeNotNull<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        // The object is checked here, so the shared method is never reached with null and always
        // writes the object, never just the empty wrapper.
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // Reuses the general method once null has been ruled out.
        DataContractSerialize(xmlWriter, elementName, defaultNamespace, o);
    }

    /// <summary>
    /// Serializes an object into a <see cref="XmlWriter"/> using polymorphic serialization.
    /// </summary>
    public static void PolymorphicSerialize([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.CanBeNull] object o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

        // The outer element is always written, even when o is null. A null object gives an empty
        // element with no type or instance children, so the element's presence alone does not mean
        // a value exists.
        xmlWriter.WriteStartElement(elementName, defaultNamespace);

        if (o != null)
        {
            // This namespace is used for TypeFullName, AssemblyFullName and the Instance root
            // alike. The outer element instead uses defaultNamespace from the caller.
            string nsDataContract = TypeUtilities.DataContractNamespace(typeof(NamespaceDoc));

            // Write object type and assembly information
            Type type = o.GetType();
            // The type name is written first, in the data-contract namespace of NamespaceDoc, so a
            // reader can find the concrete type before it reaches the "Instance" payload. Keep
            // this element order and namespace in step with whatever reads it back.
            xmlWriter.WriteElementString("TypeFullName", nsDataContract, type.FullName);

            Assembly assembly = TypeUtilities.GetAssembly(type);
            // The assembly element is written for every type whose assembly simple name is not
            // "mscorlib", and left out only for that name. A reader must therefore accept a
            // missing AssemblyFullName and resolve TypeFullName without it.
            if (assembly.GetName().Name != "mscorlib")
                xmlWriter.WriteElementString("AssemblyFullName", nsDataContract, assembly.FullName);

            // Create object serializer and serialize
            XmlSerializer serializer = Serialization.Mvp.XmlSerializerCache.Instance.GetSerializer(
                type, null, null, new XmlRootAttribute("Instance"), nsDataContract);

            serializer.Serialize(xmlWriter, o);
        }

        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Serializes an object with non-<b>null</b> value into a <see cref="XmlWriter"/> using polymorphic serialization.
    /// </summary>
    public static void PolymorphicSerializeNotNull([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] object o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        // The object is checked here, so the type and Instance elements are always written.
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // Reuses the general method once null has been ruled out.
        PolymorphicSerialize(xmlWriter, elementName, defaultNamespace, o);
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/>.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="o">
    /// Object to serialize; cannot be <b>null</b>.
    /// </param>
    public static void Serialize<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // The cached serializer is keyed on typeof(TObject), and the root element name comes from
        // the type's own XML attributes or its type name.
        XmlSerializer xmlSerializer = Serialization.Mvp.XmlSerializerCache.Instance.GetSerializer(typeof(TObject));
        xmlSerializer.Serialize(xmlWriter, o);
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/>.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="elementName">
    /// Name used to serialize the object.
    /// </param>
    /// <param name="o">
    /// Object to serialize; cannot be <b>null</b>.
    /// </param>
    public static void Serialize<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // The root is renamed to elementName for this call only, through XmlRootAttribute. The
        // cache is asked for a serializer for this type and root name pair.
        XmlSerializer xmlSerializer = Serialization.Mvp.XmlSerializerCache.Instance.GetSerializer(typeof(TObject), new XmlRootAttribute(elementName));
        xmlSerializer.Serialize(xmlWriter, o);
    }

    /// <summary>
    /// Serializes an object into a <see cref="XmlWriter"/>.
    /// </summary>
    public static void Serialize<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // Delegates with no attribute overrides and no extra types.
        Serialize(xmlWriter, elementName, defaultNamespace, null, null, o);
    }

    /// <summary>
    /// Serializes an object into a <see cref="XmlWriter"/>.
    /// </summary>
    public static void Serialize<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace,
        [JetBrains.Annotations.CanBeNull] XmlAttributeOverrides overrides, [JetBrains.Annotations.CanBeNull] [JetBrains.Annotations.ItemNotNull] Type[] extraTypes, [JetBrains.Annotations.NotNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        // extraTypes may be null, but if it is an array, no entry may be null.
        Diagnostics.Always.RequiresNullOrAllNotNull(extraTypes, nameof(extraTypes));
        Diagnostics.Always.RequiresNotNull(o, nameof(o));

        // overrides and extraTypes both feed the cached serializer. extraTypes lets derived types
        // of TObject be written, and defaultNamespace applies to members without an explicit
        // namespace.
        XmlSerializer xmlSerializer = Serialization.Mvp.XmlSerializerCache.Instance.GetSerializer(typeof(TObject), overrides, extraTypes,
            new XmlRootAttribute(elementName), defaultNamespace);
        xmlSerializer.Serialize(xmlWriter, o);
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/> only if the <paramref name="o"/> object is not <b>null</b>.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="o">
    /// Object to serialize; can be <b>null</b>.
    /// </param>
    public static void SerializeIfNotNull<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.CanBeNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));

        // A null object writes nothing, not even an empty element, unlike DataContractSerialize
        // and PolymorphicSerialize.
        if (o != null)
            Serialize(xmlWriter, o);
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/> only if the <paramref name="o"/> object is not <b>null</b>.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="elementName">
    /// Name used to serialize the object.
    /// </param>
    /// <param name="o">
    /// Object to serialize; can be <b>null</b>.
    /// </param>
    public static void SerializeIfNotNull<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.CanBeNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));

        // Null writes nothing. Otherwise the root element is named elementName.
        if (o != null)
            Serialize(xmlWriter, elementName, o);
    }

    /// <summary>
    /// Serializes an object into a <see cref="XmlWriter"/> only if the object is not <b>null</b>.
    /// </summary>
    public static void SerializeIfNotNull<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.CanBeNull] TObject o)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

        // Null writes nothing. Otherwise the object is written under elementName in
        // defaultNamespace.
        if (o != null)
            Serialize(xmlWriter, elementName, defaultNamespace, o);
    }

    /// <summary>
    /// Serializes a sequence into an array in the <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="elementName">Name of containing element under which individual elements are serialized.</param>
    /// <param name="defaultNamespace">Default XML namespace.</param>
    /// <param name="sequence">Sequence to serialize elements from.</param>
    /// <param name="serializeElementAction">Delegate used to serialize one element of the sequence.</param>
    public static void SerializeSequence<T>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] IEnumerable<T> sequence, [JetBrains.Annotations.NotNull] Action<XmlWriter, T> serializeElementAction)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        Diagnostics.Always.RequiresNotNull(sequence, nameof(sequence));
        Diagnostics.Always.RequiresNotNull(serializeElementAction, nameof(serializeElementAction));

        // The wrapper element is written even for an empty sequence, which gives an empty element.
        // Use SerializeSequenceIfNotEmpty when nothing should appear. Items are written in
        // enumeration order, and the action is trusted to write its own element for each item.
        xmlWriter.WriteStartElement(elementName, defaultNamespace);
        foreach (T item in sequence)
            serializeElementAction(xmlWriter, item);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Serializes a sequence into an array in the <see cref="XmlWriter"/> if the sequence is not empty.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="elementName">Name of containing element under which individual elements are serialized.</param>
    /// <param name="defaultNamespace">Default XML namespace.</param>
    /// <param name="sequence">Sequence to serialize elements from.</param>
    /// <param name="serializeElementAction">Delegate used to serialize one element of the sequence.</param>
    public static void SerializeSequenceIfNotEmpty<T>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] IEnumerable<T> sequence, [JetBrains.Annotations.NotNull] Action<XmlWriter, T> serializeElementAction)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(elementName), nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        Diagnostics.Always.RequiresNotNull(sequence, nameof(sequence));
        Diagnostics.Always.RequiresNotNull(serializeElementAction, nameof(serializeElementAction));

        // The name "first" means the wrapper element has been opened. The start element is written
        // only when the first item arrives. This lets an empty sequence produce no output at all
        // while the sequence is enumerated only once, with no separate emptiness check.
        bool first = false;
        foreach (T item in sequence)
        {
            if (!first)
            {
                first = true;
                xmlWriter.WriteStartElement(elementName, defaultNamespace);
            }
            serializeElementAction(xmlWriter, item);
        }            
        // End the element only if it was started. Otherwise WriteEndElement would close whatever
        // element the caller has open.
        if (first)
            xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Serializes an object into the given <paramref name="xmlWriter"/> unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter">
    /// XmlWriter used to serialize into.
    /// </param>
    /// <param name="elementName">
    /// Name used to serialize the object.
    /// </param>
    /// <param name="defaultNamespace">
    /// Default XML namespace.
    /// </param>
    /// <param name="o">
    /// Object to serialize.
    /// </param>
    /// <param name="defaultValue">
    /// Default value of the object.
    /// </param>
    /// <remarks>
    /// This method may cause unexpected behavior if the inherited class overrides the <see cref="Object.Equals(object)"/> method.
    /// </remarks>
    public static void SerializeWithDefault<TObject>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string elementName, [JetBrains.Annotations.NotNull] string defaultNamespace, [JetBrains.Annotations.NotNull] TObject o, [JetBrains.Annotations.NotNull] TObject defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.RequiresNotNull(elementName, nameof(elementName));
        Diagnostics.Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
        Diagnostics.Always.RequiresNotNull(o, nameof(o));
        Diagnostics.Always.RequiresNotNull(defaultValue, nameof(defaultValue));

        // Equality uses the virtual Equals of o. For reference types without an override, this
        // means reference identity, so an equal but distinct instance is still written. When the
        // two are equal, nothing is written, and a reader must apply the same default itself.
        if (!o.Equals(defaultValue))
            Serialize(xmlWriter, elementName, defaultNamespace, o);
    }

    /// <summary>
    /// Writes an element with provided name and string value converted by its type converter, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteConvertedElementString<T>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] T value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));

        // ConvertTo without a culture argument formats with the current culture. The same value
        // can therefore give different text on machines with different culture settings, for
        // example a decimal separator "," instead of ".". The cast assumes the converter returns a
        // string.
        string valueString = (string)TypeDescriptor.GetConverter(typeof(T)).ConvertTo(value, typeof(string));
        xmlWriter.WriteElementString(localName, valueString);
    }

    /// <summary>
    /// Writes an element with provided name and string value converted by its type converter, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteConvertedElementString<T>([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.NotNull] T value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));

        // Formats with the current culture, as in the overload without a namespace. The element is
        // written in ns.
        string valueString = (string)TypeDescriptor.GetConverter(typeof(T)).ConvertTo(value, typeof(string));
        xmlWriter.WriteElementString(localName, ns, valueString);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="byte"/> array represented as Base64, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsArrayOfByte([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] byte[] value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));

        // Base64 turns every 3 bytes into 4 characters, so a 10-byte array becomes 16 characters
        // with padding. An empty array gives an empty element, which is still written.
        xmlWriter.WriteElementString(localName, Convert.ToBase64String(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="byte"/> array represented as Base64, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsArrayOfByte([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.NotNull] byte[] value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same Base64 encoding in ns. Empty input gives an empty element.
        xmlWriter.WriteElementString(localName, ns, Convert.ToBase64String(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="bool"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsBoolean([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, bool value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // XmlConvert writes lower-case "true" or "false", the schema form, not the "True" or
        // "False" that bool.ToString gives.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="bool"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsBoolean([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, bool value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Lower-case schema form, in ns.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="byte"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsByte([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, byte value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Written as unsigned digits from 0 to 255.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="byte"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsByte([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, byte value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Written as unsigned digits, in ns.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTime"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="serializationMode">How dates and times are serialized.</param>
    [Obsolete("Some values do not not round-trip under .NET Core. If round-trip is required, use the method with Roundtrip in its name instead.")]
    public static void WriteElementStringAsDateTime([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, DateTime value, XmlDateTimeSerializationMode serializationMode)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // The text depends on serializationMode. For example, Utc converts a local value to UTC
        // before writing, and Local attaches the machine's current offset.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value, serializationMode));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTime"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="serializationMode">How dates and times are serialized.</param>
    [Obsolete("Some values do not not round-trip under .NET Core. If round-trip is required, use the method with Roundtrip in its name instead.")]
    public static void WriteElementStringAsDateTime([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, DateTime value, XmlDateTimeSerializationMode serializationMode)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        // ns may be empty but not null. An empty ns puts the element in no namespace.
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same conversion as the overload without a namespace. The namespace only changes the
        // element's qualified name.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value, serializationMode));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTimeOffset"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDateTimeOffset([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, DateTimeOffset value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // For some reason, XmlWriter does not have a one-shot way of doing this.

        xmlWriter.WriteStartElement(localName);
        // WriteValue writes the DateTimeOffset as an xsd:dateTime that keeps its offset, so the
        // offset survives where a DateTime string would not keep it. That is why this takes three
        // calls instead of WriteElementString.
        xmlWriter.WriteValue(value);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTimeOffset"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDateTimeOffset([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, DateTimeOffset value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // For some reason, XmlWriter does not have a one-shot way of doing this.

        xmlWriter.WriteStartElement(localName, ns);
        // Same as the overload without a namespace. The start element carries ns, and the value
        // text keeps the offset.
        xmlWriter.WriteValue(value);
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTime"/> value using the round-trip format specifier (see <c>"O"</c>), into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDateTimeRoundtrip([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, DateTime value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The "O" format keeps all seven fractional digits and the DateTimeKind. A Utc value ends
        // in "Z", a Local value ends in its offset, and an Unspecified value has no suffix, so the
        // kind survives a round trip. The invariant culture keeps the output independent of the
        // current thread culture.
        xmlWriter.WriteElementString(localName, ns, value.ToString("O", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="decimal"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDecimal([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, decimal value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // XmlConvert writes the decimal in invariant form. For example, 1.50m keeps its scale and
        // is written as "1.50".
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="double"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDouble([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, double value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // XmlConvert writes invariant XML Schema text. Infinities become "INF" and "-INF", NaN
        // becomes "NaN", and the decimal separator is always ".".
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    ///<summary>
    ///Writes an element with provided name and <see cref="double"/> value, into output stream.
    ///</summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDouble([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, double value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same invariant formatting as the overload without a namespace.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    ///<summary>
    /// Writes an element with provided name and an <see cref="Enum"/> value writing the symbolic name, into output stream.
    ///</summary>
    ///<seealso cref="Enum.ToString()"/>
    ///<param name="xmlWriter"></param>
    ///<param name="localName">Local name of the element.</param>
    ///<param name="value">Value of the element.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Ignoring warnings.")]
    public static void WriteElementStringAsEnum([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] Enum value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));

        // ToString writes the symbolic name, for example "Red". Combined flags give a comma list
        // such as "Red, Blue", and a value with no defined name gives its number as text.
        xmlWriter.WriteElementString(localName, value.ToString());
    }

    /// <summary>
    /// Writes an element with provided name and an <see cref="Enum"/> value writing the symbolic name, into output stream.
    /// </summary>
    /// <seealso cref="Enum.ToString()"/>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Ignoring warnings.")]
    public static void WriteElementStringAsEnum([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.NotNull] Enum value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));

        // Same name rules as the overload without a namespace, written in ns.
        xmlWriter.WriteElementString(localName, ns, value.ToString());
    }

    ///<summary>
    /// Writes an element with provided name and an <see cref="Enum"/> value writing the symbolic name, into output stream
    /// unless it has the same value as the default value provided.
    ///</summary>
    ///<seealso cref="Enum.ToString()"/>
    ///<param name="xmlWriter"></param>
    ///<param name="localName">Local name of the element.</param>
    ///<param name="ns">Namespace of the element.</param>
    ///<param name="value">Value of the element.</param>
    ///<param name="defaultValue">Default value of the element.</param>
    /// <remarks>
    /// This method may cause unexpected behavior if the inherited class overrides the <see cref="Object.Equals(object)"/> method.
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Ignoring warnings.")]
    public static void WriteElementStringAsEnumWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.NotNull] Enum value, [JetBrains.Annotations.NotNull] Enum defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));
        Diagnostics.Always.RequiresNotNull(defaultValue, nameof(defaultValue));

        // Enum.Equals also compares the enum type, so a default of a different enum type never
        // matches and the value is always written.
        if (!value.Equals(defaultValue))
            WriteElementStringAsEnum(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="float"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsFloat([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, float value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Same invariant XML Schema text as for double, including "INF" and "NaN".
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="float"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsFloat([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, float value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same invariant formatting as the overload without a namespace.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    ///<summary>
    /// Writes an element with provided name and <see cref="Guid"/> value, into output stream.
    ///</summary>
    ///<param name="xmlWriter"></param>
    ///<param name="localName">Local name of the element.</param>
    ///<param name="value">Value of the element.</param>
    public static void WriteElementStringAsGuid([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, Guid value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // XmlConvert writes the lower-case hyphenated form without braces.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="Guid"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsGuid([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, Guid value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same Guid form, in ns.
        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="int"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsInt([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, int value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Written as invariant digits, for example -42 as "-42", with no group separators.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="int"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsInt([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, int value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        // Only ns is checked beyond the shared checks. The int is written as invariant digits with
        // a leading "-" for negatives.
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="Int64"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsLong([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, long value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Full 64-bit range, for example long.MinValue as "-9223372036854775808".
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="Int64"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsLong([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, long value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="short"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsShort([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, short value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Written as invariant digits in the range -32768 to 32767.
        xmlWriter.WriteElementString(localName, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="short"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsShort([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, short value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        xmlWriter.WriteElementString(localName, ns, XmlConvert.ToString(value));
    }

    /// <summary>
    /// Writes an element with provided name and string value, into output stream, if the value is not <b>null</b>.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element; can be <b>null</b>.</param>
    public static void WriteElementStringIfNotNull([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.CanBeNull] string value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // Null writes nothing. An empty string still writes an empty element, so null and empty
        // stay distinct for a reader.
        if (value != null)
            xmlWriter.WriteElementString(localName, value);
    }

    /// <summary>
    /// Writes an element with provided name and string value, into output stream, if the value is not <b>null</b>.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element; can be <b>null</b>.</param>
    public static void WriteElementStringIfNotNull([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.CanBeNull] string value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Null is skipped and empty is written, as in the overload without a namespace.
        if (value != null)
            xmlWriter.WriteElementString(localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and string value, into output stream, if the value is not <b>null</b>.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="prefix">Prefix of the element</param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element; can be <b>null</b>.</param>
    public static void WriteElementStringIfNotNull([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string prefix, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.CanBeNull] string value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        // Only null is rejected here, unlike localName, which must also be non-empty.
        Diagnostics.Always.RequiresNotNull(prefix, nameof(prefix));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The prefix must not be null, though it may be empty. The writer binds it to ns when the
        // element is written.
        if (value != null)
            xmlWriter.WriteElementString(prefix, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="bool"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsBooleanWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, bool value, bool defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Only a value different from the default is written. A reader must treat a missing
        // element as defaultValue.
        if (value != defaultValue)
            WriteElementStringAsBoolean(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="byte"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsByteWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, byte value, byte defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // A missing element stands for defaultValue.
        if (value != defaultValue)
            WriteElementStringAsByte(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTime"/> value, into output stream, unless it has the same value as the default value provided,
    /// using the round-trip format specifier (see <c>"O"</c>), into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsDateTimeRoundtripWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, DateTime value, DateTime defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // DateTime equality compares ticks only and ignores Kind. A Utc value and a Local value
        // with the same ticks count as equal, and the element is skipped.
        if (value != defaultValue)
            WriteElementStringAsDateTimeRoundtrip(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="DateTime"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="serializationMode">How dates and times are serialized.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    [Obsolete("Some values do not not round-trip under .NET Core. If round-trip is required, use the method with Roundtrip in its name instead.")]
    public static void WriteElementStringAsDateTimeWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, DateTime value, XmlDateTimeSerializationMode serializationMode, DateTime defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The comparison uses the raw value before any mode conversion, and only ticks are
        // compared, not Kind.
        if (value != defaultValue)
            WriteElementStringAsDateTime(xmlWriter, localName, ns, value, serializationMode);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="double"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsDoubleWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, double value, double defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // NaN never equals anything, including NaN, so a NaN value is always written even when the
        // default is NaN. Negative zero equals zero and is skipped when the default is 0.
        if (value != defaultValue)
            WriteElementStringAsDouble(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="float"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsFloatWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, float value, float defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // As with double, NaN is always written and -0 is treated as equal to 0.
        if (value != defaultValue)
            WriteElementStringAsFloat(xmlWriter, localName, ns, value);
    }

    ///<summary>
    /// Writes an element with provided name and <see cref="Guid"/> value, into output stream, unless it has the same value as the default value provided.
    ///</summary>
    ///<param name="xmlWriter"></param>
    ///<param name="localName">Local name of the element.</param>
    ///<param name="ns">Namespace of the element.</param>
    ///<param name="value">Value of the element.</param>
    ///<param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsGuidWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, Guid value, Guid defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Guids compare by all 16 bytes. When the default is Guid.Empty, an empty value is
        // skipped.
        if (value != defaultValue)
            WriteElementStringAsGuid(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="int"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsIntWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, int value, int defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The value is skipped when it equals the default, so a reader must supply the default for
        // a missing element.
        if (value != defaultValue)
            WriteElementStringAsInt(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="Int64"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsLongWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, long value, long defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The value is skipped when it equals the default.
        if (value != defaultValue)
            WriteElementStringAsLong(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="short"/> value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    public static void WriteElementStringAsShortWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, short value, short defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // The value is skipped when it equals the default.
        if (value != defaultValue)
            WriteElementStringAsShort(xmlWriter, localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and string value, into output stream, unless it has the same value as the default value provided.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    /// <param name="defaultValue">Default value of the element.</param>
    [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.Text.EncoderFallbackException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(XmlException))]
    public static void WriteElementStringWithDefault([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, [JetBrains.Annotations.NotNull] string value, [JetBrains.Annotations.NotNull] string defaultValue)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));
        Diagnostics.Always.RequiresNotNull(value, nameof(value));
        Diagnostics.Always.RequiresNotNull(defaultValue, nameof(defaultValue));

        // Strings are compared by ordinal content, not by culture or case. "A" and "a" differ, so
        // "a" is written when the default is "A". An empty value is written as an empty element
        // unless the default is also empty.
        if (value != defaultValue)
            xmlWriter.WriteElementString(localName, ns, value);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="TimeSpan"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsTimeSpan([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, TimeSpan value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));

        // A TimeSpan is stored as its tick count, where one tick is 100 ns, not as an
        // xsd:duration. For example, 1.5 seconds is written as 15000000 and a negative span as a
        // negative number. A reader must rebuild it with TimeSpan.FromTicks.
        WriteElementStringAsLong(xmlWriter, localName, value.Ticks);
    }

    /// <summary>
    /// Writes an element with provided name and <see cref="TimeSpan"/> value, into output stream.
    /// </summary>
    /// <param name="xmlWriter"></param>
    /// <param name="localName">Local name of the element.</param>
    /// <param name="ns">Namespace of the element.</param>
    /// <param name="value">Value of the element.</param>
    public static void WriteElementStringAsDateTimeSpan([JetBrains.Annotations.NotNull] this XmlWriter xmlWriter, [JetBrains.Annotations.NotNull] string localName, [JetBrains.Annotations.NotNull] string ns, TimeSpan value)
    {
        Diagnostics.Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));
        // The local name must be non-empty, as in every writer in this class.
        Diagnostics.Always.Requires(!string.IsNullOrEmpty(localName), nameof(localName));
        Diagnostics.Always.RequiresNotNull(ns, nameof(ns));

        // Same tick encoding as WriteElementStringAsTimeSpan. For example, one minute is written
        // as 600000000.
        WriteElementStringAsLong(xmlWriter, localName, ns, value.Ticks);
    }

    #region " Class Wide Error Checking Routine "

    /// <summary>
    /// Marked as used implicitly so analysis tools do not report this empty private method as dead.
    /// </summary>
    [JetBrains.Annotations.UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion
}

}
