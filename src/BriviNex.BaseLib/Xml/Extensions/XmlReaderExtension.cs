using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Serialization.Extensions;
using BriviNex.BaseLib.Xml.Serialization.Mvp;

namespace BriviNex.BaseLib.Xml.Extensions
{
    /// <summary>
    /// <see cref="XmlReader"/> extensions.
    /// </summary>
    [ComVisible(false)]
    public static partial class XmlReaderExtension
    {
        #region Private Methods

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion
        #region DataContractSerializer-based

        /// <summary>
        /// Uses the <see cref="DataContractSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject DataContractDeserialize<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(elementName, defaultNamespace);
            TObject result = null;
            if ((!isEmptyElement) && (xmlReader.NodeType != XmlNodeType.EndElement))
            {
                result = (TObject) (new DataContractSerializer(typeof (TObject)).ReadObject(xmlReader));
            }
            if (!isEmptyElement)
            {
                xmlReader.ReadEndElement();
            }
            return result;
        }

        /// <summary>
        /// Uses the <see cref="DataContractSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, and returns the result if not <see langword="null"/>;
        /// otherwise, throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        /// <seealso cref="DataContractDeserialize{TObject}"/>
        [NotNull]
        public static TObject DataContractDeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            TObject result = DataContractDeserialize<TObject>(xmlReader, elementName, defaultNamespace);
            if (result == null)
            {
                throw new InvalidOperationException();
            }
            return result;
        }

        #endregion
        #region Type-based Deserialize Method Family

        /// <summary>
        /// Uses the <see cref="XmlSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, using the class name as element name and empty namespace.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject Deserialize<TObject>([NotNull] this XmlReader xmlReader)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));

            #endregion

            return (TObject) (XmlSerializerCache.Instance.GetSerializer(typeof (TObject)).Deserialize(xmlReader));
        }

        /// <summary>
        /// Uses the <see cref="XmlSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, using the specified element name and class namespace.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject Deserialize<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));

            #endregion

            return (TObject) (XmlSerializerCache.Instance.GetSerializer(typeof (TObject),
                new XmlRootAttribute(elementName)).Deserialize(xmlReader));
        }

        /// <summary>
        /// Uses the <see cref="XmlSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, using the specified element name and namespace.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject Deserialize<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            return (TObject) (
                XmlSerializerCache.Instance.GetSerializer(typeof (TObject),
                    null, null, new XmlRootAttribute(elementName), defaultNamespace).Deserialize(xmlReader));
        }

        /// <summary>
        /// Optionally, uses the <see cref="XmlSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, using the specified element name and default namespace,
        /// if the reader is at the start of the element; otherwise just returns <see langword="null"/>.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is not present,
        /// or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject DeserializeIfPresent<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));

            #endregion

            if (!xmlReader.IsStartElement(elementName))
            {
                return default;
            }
            return Deserialize<TObject>(xmlReader, elementName);
        }

        /// <summary>
        /// Optionally, uses the <see cref="XmlSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, using the specified element name and default namespace,
        /// if the reader is at the start of the element; otherwise just returns <see langword="null"/>.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is not present,
        /// or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject DeserializeIfPresent<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            if (!xmlReader.IsStartElement(elementName, defaultNamespace))
            {
                return default;
            }
            return Deserialize<TObject>(xmlReader, elementName, defaultNamespace);
        }

        /// <summary>
        /// Same as <see cref="Deserialize{TObject}(XmlReader)"/>;
        /// but returns the deserialized object only if it is not <see langword="null"/>,
        /// otherwise throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        [SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));

            #endregion

            return
                (TObject) XmlSerializerCache.Instance.GetSerializer(typeof (TObject)).DeserializeNotNull(xmlReader);
        }

        /// <summary>
        /// Same as <see cref="Deserialize{TObject}(XmlReader,string)"/>;
        /// but returns the deserialized object only if it is not <see langword="null"/>,
        /// otherwise throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        [SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));

            #endregion

            return
                (TObject) XmlSerializerCache.Instance.GetSerializer(typeof (TObject),
                    new XmlRootAttribute(elementName)).DeserializeNotNull(xmlReader);
        }

        /// <summary>
        /// Same as <see cref="Deserialize{TObject}(XmlReader,string,string)"/>;
        /// but returns the deserialized object only if it is not <see langword="null"/>,
        /// otherwise throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            return
                (TObject) XmlSerializerCache.Instance.GetSerializer(typeof (TObject),
                    null, null, new XmlRootAttribute(elementName), defaultNamespace).DeserializeNotNull
                    (xmlReader);
        }

        /// <summary>
        /// Applies <see cref="DeserializeNotNull{TObject}(XmlReader,string,string)"/>
        /// if the specified element is present;
        /// otherwise just returns the default value.
        /// </summary>
        /// <returns>
        /// The deserialized object or the <paramref name="defaultValue"/>;
        /// never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        /// <param name="defaultValue">
        /// The default value that is used if the underlying element is not present.
        /// </param>
        [SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeWithDefault<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace, [NotNull] TObject defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));
            Always.RequiresNotNull(defaultValue, nameof(defaultValue));

            #endregion

            if (!xmlReader.IsStartElement(elementName, defaultNamespace))
            {
                return defaultValue;
            }
            return DeserializeNotNull<TObject>(xmlReader, elementName, defaultNamespace);
        }

        #endregion
        #region Dynamic Deserialize Method Family

        /// <summary>
        /// Dynamically deserializes an XML document containing the .NET assembly identification
        /// and the .NET type identification, using the specified element name and default namespace, into an object.
        /// </summary>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject DynamicDeserialize<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(elementName, defaultNamespace);
            TObject result = null;
            if ((!isEmptyElement) && (xmlReader.NodeType != XmlNodeType.EndElement))
            {
                string standardNamespace = TypeUtilities.DataContractNamespace(typeof (XmlWriterExtension));
                string typeName = xmlReader.ReadElementContentAsString("TypeFullName", standardNamespace) ?? "";
                string assemblyName = xmlReader.ReadElementContentAsStringIfPresent("AssemblyFullName",
                    standardNamespace) ?? "";
                if (!string.IsNullOrEmpty(assemblyName))
                {
                    assemblyName = new AssemblyName(assemblyName) {Version = null}.FullName;
                }

                System.Type element;
                Exception exception = TypeUtilities.TryGetType(assemblyName, typeName, out element);
                if (exception != null)
                {
                    throw new XmlException(
                        string.Format(CultureInfo.CurrentCulture,
                            "Cannot get type for type name \"{0}\" from .NET assembly \"{1}\".",
                            typeName, assemblyName), exception);
                }

                if (!element.IsSameOrSubclassOf(typeof (TObject)))
                {
                    throw new XmlException(
                        string.Format(CultureInfo.CurrentCulture,
                            "The .NET type \"{0}\" is not the same as or a subclass of \"{1}\".",
                            element, typeof (TObject)));
                }

                if (element == typeof (byte[]))
                {
                    result = (TObject) (object) xmlReader.ReadElementContentAsArrayOfByte("Instance",
                        standardNamespace);
                }
                else
                {
                    result = (TObject) (XmlSerializerCache.Instance.GetSerializer(element, null, null,
                        new XmlRootAttribute("Instance"), standardNamespace).Deserialize(xmlReader));
                }
            }

            if (!isEmptyElement)
            {
                xmlReader.ReadEndElement();
            }

            return result;
        }

        /// <summary>
        /// Dynamically deserializes an XML document containing the .NET assembly identification
        /// and the .NET type identification, using the specified element name and default namespace, into an object;
        /// but returns the result only if it is not <see langword="null"/>, otherwise throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        /// <seealso cref="DynamicDeserialize{TObject}"/>
        [NotNull]
        public static TObject DynamicDeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            TObject result = DynamicDeserialize<TObject>(xmlReader, elementName, defaultNamespace);
            if (result == null)
            {
                throw new InvalidOperationException();
            }
            return result;
        }

        #endregion
        #region NetDataContractDeserializer-based

        /// <summary>
        /// Resolves only the type names that an object graph of the expected type can hold: the type itself,
        /// its base types, element and generic argument types, known types, and the types of its serialized
        /// fields and data members, and so on for each of these; also primitive types, arrays of expected types,
        /// and generic types of the core library over expected type arguments (such as the entries and comparers
        /// written for dictionaries). Any other type name in the document is refused.
        /// </summary>
        private sealed class ExpectedTypesBinder : SerializationBinder
        {
            [NotNull]
            private readonly HashSet<Type> _expectedTypes = new HashSet<Type>();

            public ExpectedTypesBinder([NotNull] Type type)
            {
                AddExpectedType(type);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // "0" stands for the core library. Assemblies are looked up only among those of the expected
                // types, by simple name, so that no other assembly is loaded.
                Type type = Type.GetType(
                    typeName + ", " + (assemblyName == "0" ? typeof (object).Assembly.FullName : assemblyName),
                    name => _expectedTypes.Select(expectedType => expectedType.Assembly)
                        .FirstOrDefault(assembly => assembly.GetName().Name == name.Name),
                    null, false);
                if ((type == null) || !IsExpectedType(type))
                {
                    throw new SerializationException(
                        string.Format(CultureInfo.CurrentCulture,
                            "The .NET type \"{0}\" from .NET assembly \"{1}\" is not expected in this document.",
                            typeName, assemblyName));
                }
                return type;
            }

            private void AddExpectedType([CanBeNull] Type type)
            {
                if ((type == null) || !_expectedTypes.Add(type))
                {
                    return;
                }
                AddExpectedType(type.BaseType);
                if (type.HasElementType)
                {
                    AddExpectedType(type.GetElementType());
                }
                foreach (Type argumentType in type.IsGenericType ? type.GetGenericArguments() : Type.EmptyTypes)
                {
                    AddExpectedType(argumentType);
                }
                foreach (KnownTypeAttribute knownTypeAttribute in type.GetCustomAttributes(typeof (KnownTypeAttribute), false))
                {
                    AddExpectedType(knownTypeAttribute.Type);
                }
                const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                    BindingFlags.DeclaredOnly;
                foreach (FieldInfo fieldInfo in type.GetFields(bindingFlags).Where(fieldInfo => !fieldInfo.IsNotSerialized))
                {
                    AddExpectedType(fieldInfo.FieldType);
                }
                foreach (PropertyInfo propertyInfo in type.GetProperties(bindingFlags)
                    .Where(propertyInfo => propertyInfo.IsDefined(typeof (DataMemberAttribute), false)))
                {
                    AddExpectedType(propertyInfo.PropertyType);
                }
            }

            private bool IsExpectedType([NotNull] Type type)
            {
                return _expectedTypes.Contains(type) || type.IsPrimitive ||
                    (type.IsArray && IsExpectedType(type.GetElementType())) ||
                    (type.IsGenericType && (type.Assembly == typeof (object).Assembly) &&
                        type.GetGenericArguments().All(IsExpectedType));
            }
        }

        /// <summary>
        /// Uses the <see cref="NetDataContractSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type.
        /// </summary>
        /// <remarks>
        /// Only the .NET types that an object graph of <typeparamref name="TObject"/> can hold are created;
        /// a document that names any other type causes a <see cref="SerializationException"/>.
        /// </remarks>
        /// <returns>
        /// The deserialized object, or <see langword="null"/> if the element is empty.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static TObject NetDataContractDeserialize<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            bool isEmptyElement = xmlReader.IsEmptyElement;
            xmlReader.ReadStartElement(elementName, defaultNamespace);
            TObject result = null;
            if ((!isEmptyElement) && (xmlReader.NodeType != XmlNodeType.EndElement))
            {
                result = (TObject) new NetDataContractSerializer
                {
                    AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                    Binder = new ExpectedTypesBinder(typeof (TObject))
                }.ReadObject(xmlReader);
            }
            if (!isEmptyElement)
            {
                xmlReader.ReadEndElement();
            }
            return result;
        }

        /// <summary>
        /// Uses the <see cref="NetDataContractSerializer"/> class to deserializes an XML document
        /// into an object graph of the specified type, and returns the result if not <see langword="null"/>;
        /// otherwise, throws an exception.
        /// </summary>
        /// <returns>
        /// The deserialized object; never <see langword="null"/>.
        /// </returns>
        /// <typeparam name="TObject">
        /// The object type.
        /// </typeparam>
        /// <param name="xmlReader">
        /// The source <see cref="XmlReader"/>, positioned at the start of the element.
        /// </param>
        /// <param name="elementName">
        /// The element name.
        /// </param>
        /// <param name="defaultNamespace">
        /// The default namespace.
        /// </param>
        /// <seealso cref="NetDataContractDeserialize{TObject}"/>
        [NotNull]
        public static TObject NetDataContractDeserializeNotNull<TObject>([NotNull] this XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.RequiresNotNull(elementName, nameof(elementName));
            Always.RequiresNotNull(defaultNamespace, nameof(defaultNamespace));

            #endregion

            TObject result = NetDataContractDeserialize<TObject>(xmlReader, elementName, defaultNamespace);
            if (result == null)
            {
                throw new InvalidOperationException();
            }
            return result;
        }

        #endregion
        #region Standard

        /// <summary>
        /// Reads an element content as the value of an enum type.
        /// </summary>
        /// <returns>
        /// The result value.
        /// </returns>
        /// <param name="xmlReader">
        /// The XML reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace URI.
        /// </param>
        /// <typeparam name="T">
        /// The enum object type.
        /// </typeparam>
        [NotNull]
        public static T ReadElementContentAsEnum<T>([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            string valueAsString = xmlReader.ReadElementContentAsString(localName, namespaceUri);
            return (T) Enum.Parse(typeof (T), valueAsString);
        }

        /// <summary>
        /// If the current node is an element with matching name and namespace,
        /// reads an element content as the value of an enum type,
        /// otherwise just returns the default value.
        /// </summary>
        /// <returns>
        /// The result value.
        /// </returns>
        /// <param name="xmlReader">
        /// The XML reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace URI.
        /// </param>
        /// <param name="defaultValue">
        /// The default value.
        /// </param>
        /// <typeparam name="T">
        /// The enum object type.
        /// </typeparam>
        [NotNull]
        public static T ReadElementContentAsEnumWithDefault<T>([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] T defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));
            Always.RequiresNotNull(defaultValue, nameof(defaultValue));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }
            return ReadElementContentAsEnum<T>(xmlReader, localName, namespaceUri);
        }

        [NotNull]
        public static byte[] ReadElementContentAsArrayOfByte([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            string valueAsString = xmlReader.ReadElementContentAsString(localName, namespaceUri);
            return Convert.FromBase64String(valueAsString);
        }

        /// <summary>
        /// If the current node is an element with matching name and namespace,
        /// reads an element content as the value of an array of <see cref="byte"/> type,
        /// otherwise just returns the default value.
        /// </summary>
        /// <returns>
        /// The result value.
        /// </returns>
        /// <param name="xmlReader">
        /// The XML reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace URI.
        /// </param>
        /// <param name="defaultValue">
        /// The default value.
        /// </param>
        [NotNull]
        public static byte[] ReadElementContentAsArrayOfByteWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] byte[] defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));
            Always.RequiresNotNull(defaultValue, nameof(defaultValue));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }
            return ReadElementContentAsArrayOfByte(xmlReader, localName, namespaceUri);
        }

        public static Guid ReadElementContentAsGuid([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            string valueAsString = xmlReader.ReadElementContentAsString(localName, namespaceUri);
            return Guid.Parse(valueAsString);
        }

        /// <summary>
        /// Assumes that the content of the element actually is a string,
        /// and converts the string value to the desired type using the converter
        /// for that type.
        /// </summary>
        /// <returns>
        /// The converted object.
        /// </returns>
        /// <param name="xmlReader">
        /// The XML reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace URI.
        /// </param>
        /// <typeparam name="T">
        /// The return object type.
        /// </typeparam>
        [NotNull]
        public static T ReadElementConvertedContent<T>([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            string valueAsString = xmlReader.ReadElementContentAsString(localName, namespaceUri);
            return (T) (TypeDescriptor.GetConverter(typeof (T)).ConvertFrom(valueAsString));
        }

        /// <summary>
        /// If the current node is an element with matching name and namespace,
        /// reads an element content as a string value, otherwise just returns <see langword="null"/>.
        /// </summary>
        /// <returns>
        /// The result string, or <see langword="null"/> if the element is not present.
        /// </returns>
        /// <param name="xmlReader">
        /// The XML reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace URI.
        /// </param>
        [CanBeNull]
        public static string ReadElementContentAsStringIfPresent([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return null;
            }

            return ReadElementStringNonNull(xmlReader, localName, namespaceUri);
        }

        public static bool? ReadElementContentAsBooleanIfPresent([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return null;
            }

            return xmlReader.ReadElementContentAsBoolean(localName, namespaceUri);
        }

        public static bool ReadElementContentAsBooleanWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, bool defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsBoolean(localName, namespaceUri);
        }

        public static byte ReadElementContentAsByte([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            int result = xmlReader.ReadElementContentAsInt(localName, namespaceUri);
            if (result < 0 || result > 0xFF)
            {
                throw new OverflowException();
            }
            return (byte) result;
        }

        public static byte ReadElementContentAsByteWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, byte defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return ReadElementContentAsByte(xmlReader, localName, namespaceUri);
        }

        public static DateTime ReadElementContentAsDateTimeWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, DateTime defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsDateTime(localName, namespaceUri);
        }

        public static double ReadElementContentAsDoubleWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, double defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsDouble(localName, namespaceUri);
        }

        public static float ReadElementContentAsFloatWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, float defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsFloat(localName, namespaceUri);
        }

        public static Guid ReadElementContentAsGuidWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, Guid defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return ReadElementContentAsGuid(xmlReader, localName, namespaceUri);
        }

        public static int ReadElementContentAsIntWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, int defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsInt(localName, namespaceUri);
        }

        public static long ReadElementContentAsLongWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, long defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return xmlReader.ReadElementContentAsLong(localName, namespaceUri);
        }

        public static short ReadElementContentAsShort([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            int result = xmlReader.ReadElementContentAsInt(localName, namespaceUri);
            if (result < short.MinValue || result > short.MaxValue)
            {
                throw new OverflowException();
            }
            return (short) result;
        }

        public static short ReadElementContentAsShortWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, short defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return ReadElementContentAsShort(xmlReader, localName, namespaceUri);
        }

        [NotNull]
        public static string ReadElementContentAsStringWithDefault([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] string defaultValue)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));
            Always.RequiresNotNull(defaultValue, nameof(defaultValue));

            #endregion

            if (!xmlReader.IsStartElement(localName, namespaceUri))
            {
                return defaultValue;
            }

            return ReadElementStringNonNull(xmlReader, localName, namespaceUri);
        }

        [NotNull]
        public static string ReadElementStringNonNull([NotNull] this XmlReader xmlReader,
            [NotNull] string localName)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));

            #endregion

            string result = xmlReader.ReadElementString(localName);
            if (result == null)
            {
                throw new XmlException();
            }

            return result;
        }

        /// <summary>
        /// Reads a string element that is not allowed to return <see langword="null"/>.
        /// </summary>
        /// <returns>
        /// String element content.
        /// </returns>
        /// <param name="xmlReader">
        /// The reader.
        /// </param>
        /// <param name="localName">
        /// Element local name.
        /// </param>
        /// <param name="namespaceUri">
        /// Element namespace.
        /// </param>
        [NotNull]
        public static string ReadElementStringNonNull([NotNull] this XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            #region Requires

            Always.RequiresNotNull(xmlReader, nameof(xmlReader));
            Always.Requires<ArgumentException>(!string.IsNullOrEmpty(localName));
            Always.RequiresNotNull(namespaceUri, nameof(namespaceUri));

            #endregion

            string result = xmlReader.ReadElementString(localName, namespaceUri);
            if (result == null)
            {
                throw new XmlException();
            }

            return result;
        }

        #endregion
    }
}
