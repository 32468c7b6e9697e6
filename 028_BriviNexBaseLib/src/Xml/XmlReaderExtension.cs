using JetBrains.Annotations;

namespace BriviNex.BaseLib.Xml
{
    // CA1505:AvoidUnmaintainableCode: This type is inherently complex (because the purpose is to simplify reading from XML).
    #pragma warning disable CA1505
    // CA1720:IdentifiersShouldNotContainTypeNames: Lot of various Type Names inside the API
    #pragma warning disable CA1720
    /// <summary>
    /// Provides extension methods to <b>XmlReader</b>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class XmlReaderExtension
    {
        /// <summary>
        /// Deserializes object that could possibly be <b>null</b> from XML using the DataContractSerializer.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject DataContractDeserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            // Only argument presence is checked here; element name and namespace values are not
            // validated, so an empty elementName passes.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes object from XML using the DataContractSerializer.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static TObject DataContractDeserializeNotNull<TObject>(
            [NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
            // The NotNull variant differs from DataContractDeserialize only by this postcondition,
            // so callers can skip a null check that the nullable variant requires.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <returns>Deserialized object.</returns>
        /// XML element name and namespace are determined automatically from the current position of the reader.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject Deserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader)
        {
            // Element name and namespace come from the reader's current node, so the reader must
            // be positioned on the element to read.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <returns>Deserialized object.</returns>
        /// XML namespace is determined automatically from the current position of the reader.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject Deserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName)
        {
            // The namespace is taken from the reader's current node while the element name is
            // supplied by the caller.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <param name="defaultNamespace">Expected XML namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject Deserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object; if not present, the result is <b>null</b>.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <returns>Deserialized object.</returns>
        /// XML namespace is determined automatically from the current position of the reader.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject DeserializeIfPresent<TObject>([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName)
            where TObject : class
        {
            // Unlike DeserializeNotNull, an absent element yields null rather than a failure.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object; if not present, the result is <b>null</b>.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <param name="defaultNamespace">Expected XML namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject DeserializeIfPresent<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            // Both name and namespace are required; absence of the element yields null.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <returns>Deserialized object.</returns>
        /// XML element name and namespace are determined automatically from the current position of the reader.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this System.Xml.XmlReader xmlReader)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The result check here is stated for TObject, so callers may rely on a
            // non-null TObject.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <returns>Deserialized object.</returns>
        /// XML namespace is determined automatically from the current position of the reader.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            // As in the parameterless overload, the non-null result is declared through TObject;
            // this promises a non-null TObject to callers.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object from the current XML reader position.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <param name="defaultNamespace">Expected XML namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeNotNull<TObject>([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName,
            [NotNull] string defaultNamespace)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
            // This postcondition is what separates the NotNull overloads from Deserialize and
            // DeserializeIfPresent, whose results are marked CanBeNull.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes the object; if not present, the specified value is returned.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Expected name of the current XML element.</param>
        /// <param name="defaultNamespace">Expected XML namespace.</param>
        /// <param name="defaultValue">Value returned if deserialization finds the object not present.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [NotNull]
        public static TObject DeserializeWithDefault<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace, [NotNull] TObject defaultValue)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
            // A null default would break the non-null result promise when the element is missing,
            // so it is rejected up front.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
            // The result is non-null because defaultValue is itself required non-null and stands
            // in whenever the element is absent.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes with the <b>DynamicQName</b> class dynamically, with <b>XmlSerializer</b> underneath.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject DynamicDeserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            // Arguments are only checked for presence; the result may be null.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes with the <b>DynamicQName</b> class dynamically, with <b>XmlSerializer</b> underneath.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static TObject DynamicDeserializeNotNull<TObject>(
            [NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
            // Same contract as DynamicDeserialize plus a guaranteed non-null result; callers that
            // can accept a missing object should use the nullable variant.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Deserializes object that could possibly be <b>null</b> from XML using the NetDataContractSerializer.
        /// </summary>
        /// <typeparam name="TObject">The type of the object, which may be <b>null</b>.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        [CanBeNull]
        public static TObject NetDataContractDeserialize<TObject>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            // Arguments are only checked for presence; the result may be null.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");

            return default(TObject);
        }

        /// <summary>
        /// Deserializes object from XML using the NetDataContractSerializer.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="elementName">Name of the element.</param>
        /// <param name="defaultNamespace">Default namespace.</param>
        /// <returns>Deserialized object.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static TObject NetDataContractDeserializeNotNull<TObject>(
            [NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string elementName, [NotNull] string defaultNamespace)
            where TObject : class
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(elementName, "elementName");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultNamespace, "defaultNamespace");
            // Same contract as NetDataContractDeserialize plus a guaranteed non-null result.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<TObject>();

            return default(TObject);
        }

        /// <summary>
        /// Reads content from current XML element, converting it to the specified enumeration type.
        /// </summary>
        /// <typeparam name="T">The type of the enumeration.</typeparam>
        /// <param name="xmlReader">XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>Content of the element as an enumeration.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static T ReadElementContentAsEnum<T>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // Unlike the other string arguments, localName must also be non-empty, because an
            // empty local name cannot match any XML element; an empty string raises
            // ArgumentException rather than ArgumentNullException.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            // namespaceUri may be empty, which stands for an element with no namespace; only null
            // is refused.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // The result is declared non-null even though T is unconstrained; for enumerations,
            // which are value types, this always holds.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        /// <summary>
        /// Reads content from current XML element, converting it to the specified enumeration type.
        /// </summary>
        /// <typeparam name="T">The type of the enumeration.</typeparam>
        /// <param name="xmlReader">XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content of the element as an enumeration.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static T ReadElementContentAsEnumWithDefault<T>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] T defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // defaultValue must be non-null even though an enumeration value cannot be null; the
            // check matters only if T is instantiated with a reference type.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
            // Either the parsed value or the non-null defaultValue is returned, so the result
            // cannot be null.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        /// <summary>
        /// Reads the element content as array of bytes.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>Array of bytes.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static byte[] ReadElementContentAsArrayOfByte([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The empty-name rule is shared by every ReadElementContent reader in this class, so
            // all of them fail the same way for a missing local name.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // The returned array is never null; an empty element is expected to give an array
            // rather than null.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        /// <summary>
        /// Read the element content as array of bytes.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Array of bytes.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static byte[] ReadElementContentAsArrayOfByteWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] byte[] defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // The default array is required non-null so that the non-null result holds when the
            // element content is empty.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
            // Either the decoded bytes or the non-null default are returned.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<byte[]>();

            return default(byte[]);
        }

        /// <summary>
        /// Reads the string content from the current position of the reader and converts it to the GUID.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>Content interpreted as a GUID.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.Guid ReadElementContentAsGuid([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // localName must be non-empty here as well; namespaceUri may be empty.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            // A Guid is a value type, so no null result contract is needed.
            return default(System.Guid);
        }

        /// <summary>
        /// Reads the converted element content.
        /// </summary>
        /// <typeparam name="T">Object type.</typeparam>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>The converted element content.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static T ReadElementConvertedContent<T>([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // T is unconstrained, so this non-null promise covers reference results of the
            // conversion; value types satisfy it trivially.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<T>();

            return default(T);
        }

        /// <summary>
        /// Reads content from current XML element as a string, if the element is present.
        /// </summary>
        /// <param name="xmlReader">XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>
        /// String content of the element, or <b>null</b> if the element is not present|present but empty.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [CanBeNull]
        public static string ReadElementContentAsStringIfPresent([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            // The empty namespace is allowed for unqualified elements.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            // Null is the documented result both when the element is absent and when it is present
            // but empty, so callers cannot tell those two cases apart from the return value.
            return null;
        }

        /// <summary>
        /// Reads the element content as <b>Boolean</b>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as a <b>Boolean</b>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool ReadElementContentAsBooleanWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, bool defaultValue)
        {
            // For value-typed readers the default needs no null check; it is returned when the
            // content is empty.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return false;
        }

        /// <summary>
        /// Reads the element content as <b>Byte</b>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>Content interpreted as a <b>Byte</b>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static byte ReadElementContentAsByte([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string localName,
            [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // This reader has no default, so empty content is not covered by a fallback value.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(byte);
        }

        /// <summary>
        /// Reads the element content as <b>Byte</b>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as a <b>Byte</b>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static byte ReadElementContentAsByteWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, byte defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The byte default is used only for empty content; other content still has to fit the
            // Byte range of 0 to 255.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(byte);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.DateTime"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as a DateTime.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.DateTime ReadElementContentAsDateTimeWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, System.DateTime defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The DateTime default is a value type, so only the reader and names are checked.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(System.DateTime);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Double"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as a Double.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static double ReadElementContentAsDoubleWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, double defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The double default is returned for empty content; no null check applies to it.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(double);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Single"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as Single.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static float ReadElementContentAsFloatWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, float defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // The float default is returned for empty content; no null check applies to it.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(float);
        }

        /// <summary>
        /// Reads the string content from the current position of the reader and converts it to the GUID.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the element is not present or the value is empty.</param>
        /// <returns>
        /// Content interpreted as a GUID, or the default value if the element is not present or the value is empty.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static System.Guid ReadElementContentAsGuidWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, System.Guid defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // Unlike the other WithDefault readers, this default also covers an element that is
            // not present at all, not only empty content.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(System.Guid);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Int32"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as an Int32.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static int ReadElementContentAsIntWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, int defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // Empty content yields the int default; other content must fit Int32.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(int);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Int64"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as an Int64.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static long ReadElementContentAsLongWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, long defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // Empty content yields the long default; other content must fit Int64.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(long);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Int16"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>Content interpreted as an Int16.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static short ReadElementContentAsShort([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // With no default, empty content has no fallback value for this Int16 reader.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(short);
        }

        /// <summary>
        /// Reads the element content as <see cref="System.Int16"/>.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>Content interpreted as an Int16.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static short ReadElementContentAsShortWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, short defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // Empty content yields the short default; other content must fit the Int16 range of
            // -32768 to 32767.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");

            return default(short);
        }

        /// <summary>
        /// Reads a string, returning the default value if empty.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <param name="defaultValue">Default value returned if the value is empty.</param>
        /// <returns>The string.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static string ReadElementContentAsStringWithDefault([NotNull] this System.Xml.XmlReader xmlReader,
            [NotNull] string localName, [NotNull] string namespaceUri, [NotNull] string defaultValue)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // A null default would break the non-null result, so it is rejected like the other
            // reference-typed defaults.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(defaultValue, "defaultValue");
            // Either the element text or the non-null default is returned.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Reads the content of the current element converted to a string. If the output string was <b>null</b>, an empty string
        /// is returned.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <returns>
        /// Text value of the current element converted to a string. If the output string was <b>null</b>, an empty string is
        /// returned.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "1#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static string ReadElementStringNonNull([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string localName)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            // This overload takes no namespace, so the element is matched by local name alone.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            // A null read result is turned into an empty string, so callers can use the result
            // without a null check.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        /// <summary>
        /// Reads the content of the current element converted to a string. If the output string was <b>null</b>, an empty string
        /// is returned.
        /// </summary>
        /// <param name="xmlReader">The XML reader.</param>
        /// <param name="localName">Local name of the element.</param>
        /// <param name="namespaceUri">Element namespace URI.</param>
        /// <returns>
        /// Text value of the current element converted to a string. If the output string was <b>null</b>, an empty string is
        /// returned.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "2#")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static string ReadElementStringNonNull([NotNull] this System.Xml.XmlReader xmlReader, [NotNull] string localName,
            [NotNull] string namespaceUri)
        {
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(xmlReader, "xmlReader");
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(localName),
                "!String.IsNullOrEmpty(localName)");
            // The namespace may be empty but not null.
            Diagnostics.Contracts.ContractUtils.RequiresNotNull(namespaceUri, "namespaceUri");
            // Null text becomes an empty string, matching the overload without a namespace.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

            return default(string);
        }

        // Private

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedMember.Global
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Code Contracts checks this invariant around public members; it holds only because
            // the field is readonly and initialized inline, so moving the initialization into a
            // method would need the invariant to still hold before first use.
            System.Diagnostics.Contracts.Contract.Invariant(NetDataContractSerializer != null);
        }

        /// <summary>
        /// Created once and shared by every call, configured with simple assembly names so type
        /// names in the XML carry no version or key parts; the invariant in ClassInvariant requires
        /// this field never to become null.
        /// </summary>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        private static readonly System.Runtime.Serialization.NetDataContractSerializer NetDataContractSerializer =
            new System.Runtime.Serialization.NetDataContractSerializer()
            {
                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple
            };
    }
}
