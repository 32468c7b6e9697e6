/*
 * Resolves OPC UA data types described in XML Schema data type dictionaries into DataType objects
 * for the XML extension object encoding. A lookup starts from a descriptor whose description is an
 * XPath expression, which must select exactly one xs:element in the dictionary document. That
 * element's type attribute becomes a qualified name, resolved through the dictionary's namespace
 * manager. Each qualified name goes through a per-instance cache, then maps either to a primitive
 * .NET type for built-in XML Schema and XPath types, or to a top-level type element in the
 * dictionary's own namespace, whose sequence children become fields resolved recursively the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Linq.Extensions;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
    /// <summary>
    /// XML Schema DTS (Data Type System) in OPC UA.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UADataTypeSystem))]
    [ComVisible(true)]
    [Description("XML Schema DTS (Data Type System) in OPC UA.")]
    [SurfacesPublicly(typeof(_UADataTypeSystem))]
    [SurfacesPublicly(typeof(IUADataTypeSystem))]
    internal sealed class UAXmlSchemaDts : UADataTypeSystem<
        UAXmlSchemaDataTypeDictionaryEntry, UAXmlSchemaDataTypeEntry,
        UADataTypeDescriptor<string>, XmlElement, UAXmlSchemaDtsParameters>
    {
        /// <summary>
        /// The two namespaces that IntrinsicTypeFromTypeName recognizes; any other namespace is
        /// never treated as built-in. Both are const so that they can serve as switch case labels.
        /// </summary>
        private const string XmlSchemaNamespace = "http://www.w3.org/2001/XMLSchema";
        private const string XPathDatatypesNamespace = "http://www.w3.org/2003/05/xpath-datatypes";

        /// <summary>
        /// XName values for the XML Schema elements, built once so that element-name checks compare
        /// XName instances rather than strings.
        /// </summary>
        [NotNull] private static readonly XNamespace XXmlSchemaNamespace = XNamespace.Get(XmlSchemaNamespace);
        [NotNull] private static readonly XName XAnnotationName = XXmlSchemaNamespace + "annotation";
        [NotNull] private static readonly XName XDocumentationName = XXmlSchemaNamespace + "documentation";
        [NotNull] private static readonly XName XElementName = XXmlSchemaNamespace + "element";
        [NotNull] private static readonly XName XComplexTypeName = XXmlSchemaNamespace + "complexType";
        [NotNull] private static readonly XName XSimpleTypeName = XXmlSchemaNamespace + "simpleType";

        /// <summary>
        /// Per-instance cache of resolved type entries, keyed by the namespace-resolved qualified
        /// name. Failures are cached as well, so each name is retrieved at most once. A null value
        /// means the name is still being resolved with circular references disallowed, and a later
        /// lookup that finds it reports a circular reference. All access goes through a lock on
        /// this dictionary.
        /// </summary>
        [ElementsCanBeNullAttribute]
        [NotNull] private readonly Dictionary<XmlQualifiedName, ValueResult<UAXmlSchemaDataTypeEntry>> _dataTypeEntryResultDictionaryByXmlQualifiedName = new Dictionary<XmlQualifiedName, ValueResult<UAXmlSchemaDataTypeEntry>>();

        /// <summary>
        /// The provider is wrapped in an XML Schema dictionary resolver before being handed to the
        /// base class; both arguments may be null.
        /// </summary>
        public UAXmlSchemaDts([CanBeNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider, [CanBeNull] UAComplexDataConverter complexDataConverter)
            : base(new UAXmlSchemaDataTypeDictionaryResolver(dataTypeDictionaryProvider), complexDataConverter)
        { }

        /// <summary>
        /// Same as the two-argument constructor with no dictionary provider and no complex data
        /// converter.
        /// </summary>
        public UAXmlSchemaDts()
            : this(null, null)
        { }

        [UsedImplicitly]
        private static void ClassInvariant()
        { }

        /// <summary>
        /// Looks up a type definition by its local name among the direct children of the dictionary
        /// root only; nested definitions are not searched. Returns null when nothing matches, a
        /// failure when the name is ambiguous, and otherwise the single element.
        /// </summary>
        [CanBeNull]
        private static ValueResult<XElement> FindTypeXElementResult([NotNull] string localTypeName,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // Only complexType or simpleType children whose unqualified name attribute equals the
            // local name are considered. Take(2) stops the scan at the second match, which is
            // enough to detect a duplicate without enumerating the whole document.
            var matchingElements =
                (from element in dataTypeDictionaryEntry.XDocument.Root.Elements()
                    where IsTypeElement(element)
                        && element.HasAttributeValueThat(XNamespace.None + "name", s => s == localTypeName)
                    select element).Take(2).ToList();
            var matchingElementsCount = matchingElements.Count;
            // Null rather than a failure, so the caller can tell "not defined here" apart from
            // "defined wrongly".
            if (matchingElementsCount == 0)
                return null;
            // Two matches can only mean the same type name is declared twice at the top level.
            if (matchingElementsCount == 2)
            {
                // Too many matching elements.
                return ValueResult.Failure<XElement>(
                    new UAEngineException(UADataTypeModelErrorCodes.XmlSchemaSystemTypeElementDuplicate, string.Format(
                        CultureInfo.CurrentCulture,
                        "More than one type element for type name \"{0}\" found in XML Schema data type system for data type dictionary \"{1}\".",
                        localTypeName, dataTypeDictionaryEntry.Descriptor)));
            }
            return ValueResult.Success<XElement>(matchingElements[0]);
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            // For example, a base text of "X" yields "XML Schema (X)".
            return "XML Schema (" + base.ToString() + ")";
        }

        protected override ValueResult<GenericData> Decode(UAXmlSchemaDataTypeEntry dataTypeEntry,
            XmlElement typedExtensionObjectBody)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{79554EB9}");
        }


        #region UADataTypeSystem implementation

        /// <summary>
        /// The string form of the descriptor carries the XPath expression that FindXElementResult
        /// evaluates against the dictionary document.
        /// </summary>
        protected override ValueResult<UADataTypeDescriptor<string>> GetDataTypeDescriptorResult(UADataTypeDescriptor dataTypeDescriptor)
        {
            return GetStringDataTypeDescriptorResult(dataTypeDescriptor);
        }

        /// <summary>
        /// Evaluates the descriptor's description as an XPath expression over the dictionary
        /// document, with prefixes resolved by the dictionary's namespace manager. Returns null
        /// when nothing is selected, a failure when the expression is invalid or selects more than
        /// one element, and otherwise the single selected element.
        /// </summary>
        [CanBeNull]
        private ValueResult<XElement> FindXElementResult([NotNull] UADataTypeDescriptor<string> stringDataTypeDescriptor, [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var dataTypeDescription = stringDataTypeDescriptor.DataTypeDescription;
            List<XElement> matchingElements;
            int matchingElementsCount;
            try
            {
                // Both the XPath evaluation and the enumeration below stay inside the try block,
                // so XPath errors raised while the results are enumerated are caught as well.
                var xpathResultElements = dataTypeDictionaryEntry.XDocument.XPathSelectElements(dataTypeDescription, dataTypeDictionaryEntry.XmlNamespaceManager);
                // With this option, only the elements with the smallest GetLevel value are kept.
                // For example, if matches lie at levels 1, 1 and 3, the two level-1 elements
                // remain, and that still counts as a duplicate.
                if (Parameters.SelectLowestLevelDataTypeDescription)
                {
                    // The results are materialized once, because they are enumerated twice: once
                    // for the minimum and once for the filter.
                    var resultElements = xpathResultElements as IList<XElement> ?? xpathResultElements.ToList();
                    // Starting from Int32.MaxValue means an empty result keeps that seed, and the
                    // filter that follows then yields nothing, which ends up as the "not found"
                    // null.
                    var minimumLevel = resultElements.Aggregate(Int32.MaxValue, (level, element) => Math.Min(level, element.GetLevel()));
                    xpathResultElements = resultElements.Where(element => element.GetLevel() == minimumLevel);
                }
                // Two elements are enough to detect an ambiguous description.
                matchingElements = xpathResultElements.Take(2).ToList();
            }
            catch (XPathException xpathException)
            {
                // An invalid XPath expression becomes a failed result carrying the XPathException
                // as its inner exception, rather than propagating.
                return ValueResult.Failure<XElement>(new CustomException(String.Format(CultureInfo.CurrentCulture,
                    "Error occurred while processing the XPath expression of the data type description \"{0}\" in XML Schema data type system for data type dictionary \"{1}\".",
                    dataTypeDescription, stringDataTypeDescriptor.DataTypeDictionaryId), xpathException).SetErrorId("BriviNex.{FA6D94C7}"));
            }
            matchingElementsCount = matchingElements.Count;
            // Null means "not found", leaving the caller free to try elsewhere.
            if (matchingElementsCount == 0)
                return null;
            if (matchingElementsCount == 2)
            {
                // Too many matching elements.
                return ValueResult.Failure<XElement>(
                    new UAEngineException(UADataTypeModelErrorCodes.XmlSchemaSystemDataTypeDescriptionDuplicate, string.Format(
                        CultureInfo.CurrentCulture,
                        "More than one data type description \"{0}\" found in XML Schema data type system for data type dictionary \"{1}\".",
                        dataTypeDescription, stringDataTypeDescriptor.DataTypeDictionaryId)));
            }
            return ValueResult.Success<XElement>(matchingElements[0]);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        { }

        #endregion

        #region RequestableUADataTypeSystem implementation

        public override UAQualifiedName EncodingName
        {
            // Encoding name matching the XML default encoding browse name used for XML-encoded
            // extension objects.
            get => UABrowseNames.DefaultXml;
        }

        public override ValueResult<GenericData> DecodeInDataTypeDefinitionModel(
            UADataTypeInfo dataTypeInfo, object objectBody, UAEndpointDescriptor endpointDescriptor, IUAServerTables serverTables, bool fixedLayout)
        {
            // The arguments are checked first, so null arguments are rejected before any result is
            // produced.
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(objectBody, nameof(objectBody));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            return ValueResult.Failure<GenericData>(new NotImplementedException().SetErrorId("BriviNex.{44E86F48}"));
        }

        public override ValueResult EncodeInDataTypeDefinitionModel(
            UADataTypeInfo dataTypeInfo, GenericData genericData, UAEndpointDescriptor endpointDescriptor, IUAServerTables serverTables, bool fixedLayout)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(genericData, nameof(genericData));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            return ValueResult.Failure(new NotImplementedException().SetErrorId("BriviNex.{7965AF5A}"));
        }

        public override UAExtensionObjectType ExtensionObjectType
        {
            // Extension object bodies for this system are XML, matching the XmlElement body type
            // in the base class arguments.
            get => UAExtensionObjectType.Xml;
        }

        public override ValueResult EncodeInDataTypeDictionaryModel(UADataTypeDescriptor dataTypeDescriptor, GenericData genericData)
        {
            // The arguments are checked before the failed result is returned.
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));
            Always.RequiresNotNull(genericData, nameof(genericData));

            return ValueResult.Failure(new NotImplementedException().SetErrorId("BriviNex.{40986389}"));
        }

        #endregion

        #region Helper methods and properties

        /// <summary>
        /// Maps a built-in type name to the .NET type used for its values, or returns null when the
        /// namespace or local name is not recognized. That null tells RetrieveDataTypeEntryResult
        /// to look the name up in the dictionary instead. For example, namespace XMLSchema with
        /// "int" gives int, and with "integer" gives decimal.
        /// </summary>
        [CanBeNull]
        private static Type IntrinsicTypeFromTypeName([NotNull] string @namespace, [NotNull] string localName)
        {
            switch (@namespace)
            {
                // Both namespace and local name must match exactly, with case significant, as
                // switch on strings compares ordinally.
                case XmlSchemaNamespace:
                    switch (localName)
                    {
                        case "anyURI": return typeof(Uri);
                        case "base64Binary": return typeof(byte[]);
                        case "boolean": return typeof(bool);
                        case "byte": return typeof(sbyte); // Yes, "byte" in XML schema is "signed byte" in .NET.
                        case "date": return typeof(DateTime);
                        case "dateTime": return typeof(DateTime);
                        case "decimal": return typeof(decimal);
                        case "double": return typeof(double);
                        case "duration": return typeof(TimeSpan);
                        case "ENTITIES": return typeof(string[]);
                        case "ENTITY": return typeof(string);
                        case "float": return typeof(float);
                        case "gDay": return typeof(DateTime);
                        case "gMonth": return typeof(DateTime);
                        case "gMonthDay": return typeof(DateTime);
                        case "gYear": return typeof(DateTime);
                        case "gYearMonth": return typeof(DateTime);
                        case "hexBinary": return typeof(byte[]);
                        case "ID": return typeof(string);
                        case "IDREF": return typeof(string);
                        case "IDREFS": return typeof(string[]);
                        case "int": return typeof(int);
                        // The unbounded integer types integer, negativeInteger,
                        // nonNegativeInteger, nonPositiveInteger and positiveInteger all map to
                        // decimal.
                        case "integer": return typeof(decimal);
                        case "language": return typeof(string);
                        case "long": return typeof(long); // Yes, "long" in XML schema is "long" in .NET.
                        case "Name": return typeof(string);
                        case "NCName": return typeof(string); // Name
                        case "negativeInteger": return typeof(decimal);
                        case "NMTOKEN": return typeof(string);
                        case "NMTOKENS": return typeof(string[]);
                        case "nonNegativeInteger": return typeof(decimal);
                        case "nonPositiveInteger": return typeof(decimal);
                        case "normalizedString": return typeof(string);
                        case "NOTATION": return typeof(XmlQualifiedName);
                        case "positiveInteger": return typeof(decimal);
                        case "QName": return typeof(XmlQualifiedName);
                        case "short": return typeof(short);
                        case "string": return typeof(string);
                        case "time": return typeof(DateTime);
                        case "token": return typeof(string);
                        case "unsignedByte": return typeof(byte); // Yes, "unsignedByte" in XML schema is "unsigned byte" in .NET.
                        case "unsignedInt": return typeof(uint);
                        case "unsignedLong": return typeof(ulong);
                        case "unsignedShort": return typeof(ushort);
                        // anySimpleType is accepted under both namespaces and maps to string in
                        // each.
                        case "anySimpleType": return typeof(string);
                    }
                    break;
                case XPathDatatypesNamespace:
                    switch (localName)
                    {
                        // anyAtomicType is the only name that maps to object.
                        case "anyAtomicType": return typeof(object);
                        case "anySimpleType": return typeof(string);
                        case "dayTimeDuration": return typeof(TimeSpan);
                        case "untypedAtomic": return typeof(string);
                        case "yearMonthDuration": return typeof(TimeSpan);
                    }
                    break;
            }
            // Reached for any namespace other than the two constants, and for unlisted local names
            // within them.
            return null;
        }

        /// <summary>
        /// Entry point for a descriptor lookup: the XPath-selected element must be an xs:element,
        /// whose type attribute is then resolved through the cache. A null from the XPath step is
        /// passed on as null, meaning the type is not found in this dictionary.
        /// </summary>
        protected override ValueResult<UAXmlSchemaDataTypeEntry> FindDataTypeEntryResult(
            UADataTypeDescriptor<string> stringDataTypeDescriptor, UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var xelementResult = FindXElementResult(stringDataTypeDescriptor, dataTypeDictionaryEntry);
            if (xelementResult == null)
                return null;

            if (!xelementResult.Succeeded)
            {
                // Carries the XPath or duplicate failure over to the entry result type.
                return ValueResult.FromFailed<UAXmlSchemaDataTypeEntry>(xelementResult);
            }
            var xElement = xelementResult.Value;

            // The selected element only names the type; the type itself is built or taken from the
            // cache by qualified name.
            return ObtainDataTypeEntryResultFromElement(xElement, dataTypeDictionaryEntry);
        }

        /// <summary>
        /// Builds an entry for a type defined by name in the dictionary itself. Returns null if no
        /// top-level type element has that name, so RetrieveDataTypeEntryResult can fall through.
        /// Otherwise it returns the lookup failure, or the entry wrapping the newly constructed
        /// data type.
        /// </summary>
        [CanBeNull]
        private ValueResult<UAXmlSchemaDataTypeEntry> FindDataTypeEntryResult([NotNull] string typeLocalName,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var xelementResult = FindTypeXElementResult(typeLocalName, dataTypeDictionaryEntry);
            if (xelementResult == null)
                return null;

            if (!xelementResult.Succeeded)
            {
                return ValueResult.FromFailed<UAXmlSchemaDataTypeEntry>(xelementResult);
            }
            var xElement = xelementResult.Value;

            // Construct the data type.

            var dataTypeResult = MakeDataTypeResultFromType(xElement, dataTypeDictionaryEntry);
            // Construction failures, such as an unresolvable field type, are passed on unchanged.
            if (!dataTypeResult.Succeeded)
            {
                return ValueResult.FromFailed<UAXmlSchemaDataTypeEntry>(dataTypeResult);
            }
            var dataType = dataTypeResult.Value;

            // Finish.

            var dataTypeEntry = new UAXmlSchemaDataTypeEntry(dataTypeDictionaryEntry, typeLocalName, dataType);
            return ValueResult.Success<UAXmlSchemaDataTypeEntry>(dataTypeEntry);
        }

        /// <summary>
        /// Turns one xs:element inside a sequence into a field whose name comes from the name
        /// attribute and whose type comes from resolving the type attribute. The resolution goes
        /// through the cache, so a field type that is itself a dictionary type is built
        /// recursively.
        /// </summary>
        [NotNull]
        private ValueResult<DataField> MakeDataFieldResult([NotNull] XElement xElement, [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // Only xs:element children are valid field declarations.
            if (xElement.Name != XElementName)
            {
                // This should never happen.
                throw new NotImplementedException().SetErrorId("BriviNex.{26B14945}");
            }

            var nameAttribute = xElement.Attribute("name");
            if (nameAttribute == null)
                throw new NotImplementedException().SetErrorId("BriviNex.{CD66ED70}");
            var fieldName = nameAttribute.Value;

            var typeAttribute = xElement.Attribute("type");
            if (typeAttribute == null)
                throw new NotImplementedException().SetErrorId("BriviNex.{380E4800}");
            var typeName = typeAttribute.Value;

            // The type name may be prefixed, as in "tns:Point"; the prefix is resolved against the
            // dictionary's namespace manager.
            var dataTypeEntryResult = ObtainDataTypeEntryResult(typeName, dataTypeDictionaryEntry);
            if (!dataTypeEntryResult.Succeeded)
            {
                return ValueResult.FromFailed<DataField>(dataTypeEntryResult);
            }

            // The field is created without a type. The type is assigned through the callback
            // passed to ReferenceDataType, because under circular references the entry result may
            // still be the unfilled placeholder created in ObtainDataTypeEntryResult.
            var dataField = new DataField(fieldName, null);
            ReferenceDataType(dataTypeEntryResult, dataType => dataField.DataType = dataType);

            return ValueResult.Success<DataField>(dataField);
        }

        /// <summary>
        /// A complexType is handled only through its xs:sequence child; the sequence alone defines
        /// the fields.
        /// </summary>
        [NotNull]
        private ValueResult<DataType> MakeDataTypeResultFromComplexType([NotNull] XElement xComplexTypeElement,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // OPC UA Part 4 v1.03, the BNF (Backus-Naur Form) for XSD data type encoding does not allow anything than the "sequence" element to be present in the "complexType" element.

            var xSequenceElement = xComplexTypeElement.Element(XXmlSchemaNamespace + "sequence");
            if (xSequenceElement != null)
            {
                return MakeDataTypeResultFromSequence(xSequenceElement, dataTypeDictionaryEntry);
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{78C6349F}");
        }

        /// <summary>
        /// Builds a structured type with one field per child of the sequence, in document order.
        /// The first field that fails aborts the whole type, and its failure is returned.
        /// </summary>
        [NotNull]
        private ValueResult<DataType> MakeDataTypeResultFromSequence(
            [NotNull] XElement xSequenceElement, [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var dataFields = new DataFieldCollection();
            foreach (var element in xSequenceElement.Elements())
            {
                var dataFieldResult = MakeDataFieldResult(element, dataTypeDictionaryEntry);
                if (!dataFieldResult.Succeeded)
                {
                    return ValueResult.FromFailed<DataType>(dataFieldResult);
                }
                var dataField = dataFieldResult.Value;

                // Field names must be unique within a structure.
                if (dataFields.Contains(dataField.Name))
                {
                    // This should be caught at a higher level.
                    throw new NotImplementedException().SetErrorId("BriviNex.{C68EB04E}");
                }
                dataFields.AddNew(dataField);
            }

            // The new type has no name yet; MakeDataTypeResultFromType sets Name and FullName
            // afterwards.
            return ValueResult.Success<DataType>(new StructuredDataType(dataFields));
        }

        /// <summary>
        /// Builds the data type for a top-level type element and names it. The local name comes
        /// from its name attribute, and the full name combines it with the dictionary namespace.
        /// Only complexType elements produce a result here.
        /// </summary>
        [NotNull]
        private ValueResult<DataType> MakeDataTypeResultFromType(
            [NotNull] XElement xElement, [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // Namespace
            var @namespace = dataTypeDictionaryEntry.Namespace;

            // Name
            var name = xElement.Attribute("name").Value;

            // DataType
            ValueResult<DataType> dataTypeResult = null;

            if (xElement.Name == XSimpleTypeName)
            {
                throw new NotImplementedException().SetErrorId("BriviNex.{446C03FC}");
            }
            if (xElement.Name == XComplexTypeName)
            {
                dataTypeResult = MakeDataTypeResultFromComplexType(xElement, dataTypeDictionaryEntry);
            }
            // By this point the element is a complexType, since FindTypeXElementResult only
            // returns complexType or simpleType elements and simpleType has already been handled.
            Debug.Assert(dataTypeResult != null);
            if (!dataTypeResult.Succeeded)
            {
                return ValueResult.FromFailed<DataType>(dataTypeResult);
            }
            var dataType = dataTypeResult.Value;
            // The name is set after construction, because building the structure from its sequence
            // does not know the type's own name.
            dataType.Name = name;
            // Finally, complete the type with the namespace (which we do not have when making the XElement inside when just passed the name).
            var fullName = MakeFullName(@namespace, name);
            dataType.FullName = fullName;

            return ValueResult.Success<DataType>(dataType);
        }

        /// <summary>
        /// Turns a possibly prefixed type name into a qualified name with a real namespace, then
        /// resolves it through the cache. For example, "xs:int" with xs bound to the XML Schema
        /// namespace becomes int in that namespace. An unprefixed name keeps an empty namespace and
        /// is not resolved against a default namespace here.
        /// </summary>
        [NotNull]
        private ValueResult<UAXmlSchemaDataTypeEntry> ObtainDataTypeEntryResult([NotNull] string typeName,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // Parse and convert namespace prefix to the real namespace.
            XmlQualifiedName xmlQualifiedName;
            if (!XmlQualifiedNameUtilities.TryParse(typeName, out xmlQualifiedName))
            {
                // This should never happen at lower level.
                throw new NotImplementedException().SetErrorId("BriviNex.{01874433}");
            }
            // The parse leaves the prefix in the Namespace part, so it is replaced with the URI
            // that the dictionary's namespace manager has for it.
            if (!String.IsNullOrEmpty(xmlQualifiedName.Namespace))
            {
                var namespaceValue = dataTypeDictionaryEntry.XmlNamespaceManager.LookupNamespace(xmlQualifiedName.Namespace);
                if (namespaceValue == null)
                {
                    throw new NotImplementedException().SetErrorId("BriviNex.{FA4DCDAB}");
                }
                xmlQualifiedName = new XmlQualifiedName(xmlQualifiedName.Name, namespaceValue);
            }

            // The rest is easy at this level.
            return ObtainDataTypeEntryResult(xmlQualifiedName, dataTypeDictionaryEntry);
        }

        /// <summary>
        /// Cached resolution by qualified name. The lock is held across the recursive retrieval;
        /// that works because a C# lock can be entered again by the same thread. Resolving a type
        /// therefore also resolves all types it references before the lock is released.
        /// </summary>
        [NotNull]
        private ValueResult<UAXmlSchemaDataTypeEntry> ObtainDataTypeEntryResult([NotNull] XmlQualifiedName xmlQualifiedName,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var typeName = xmlQualifiedName;

            // Get from dictionary cache.
            ValueResult<UAXmlSchemaDataTypeEntry> dataTypeEntryResult;
            lock (_dataTypeEntryResultDictionaryByXmlQualifiedName)
            {
                // On a miss, an entry is reserved before retrieval, so a nested lookup of the same
                // name during retrieval finds it instead of recursing without end.
                if (!_dataTypeEntryResultDictionaryByXmlQualifiedName.TryGetValue(typeName, out dataTypeEntryResult))
                {
                    // With circular references allowed, the reserved entry is a success
                    // placeholder with no value yet. Nested references receive this same object,
                    // and it is completed in place after retrieval.
                    if (Parameters.AllowCircularTypeNameReferences)
                    {
                        dataTypeEntryResult = ValueResult.Success<UAXmlSchemaDataTypeEntry>(null);
                    }
                    // With circular references disallowed, the reserved entry is null, which the
                    // check below reports as a circular reference when a nested lookup meets it.
                    _dataTypeEntryResultDictionaryByXmlQualifiedName.AddNew(typeName, dataTypeEntryResult);

                    var localDataTypeEntryResult = RetrieveDataTypeEntryResult(typeName, dataTypeDictionaryEntry);
                    if (Parameters.AllowCircularTypeNameReferences)
                    {
                        if (localDataTypeEntryResult.Succeeded)
                        {
                            // Completes the shared placeholder, so every nested reference handed
                            // out earlier sees the same value or exception.
                            dataTypeEntryResult.Value = localDataTypeEntryResult.Value;
                        }
                        else
                        {
                            dataTypeEntryResult.Exception = localDataTypeEntryResult.Exception;
                        }
                    }
                    else
                    {
                        // The null marker is replaced by the real result, so later lookups of this
                        // name, including failed ones, are answered from the cache.
                        dataTypeEntryResult = localDataTypeEntryResult;
                        _dataTypeEntryResultDictionaryByXmlQualifiedName.ReplaceExisting(typeName, dataTypeEntryResult);
                    }
                }

                // Only a nested lookup that hits the null marker of a name still being resolved
                // reaches this with null; a finished entry is never null.
                if (dataTypeEntryResult == null)
                {
                    return ValueResult.Failure<UAXmlSchemaDataTypeEntry>(new UAEngineException(UADataTypeModelErrorCodes.XmlSchemaSystemTypeNameReferenceCircular, string.Format(
                        CultureInfo.CurrentCulture,
                        "A circular data type definition reference for type name \"{1}\" was detected in the data type dictionary \"{0}\" in XML Schema data type system.",
                        dataTypeDictionaryEntry.Descriptor, typeName)));
                }
            }

            // Done.
            return dataTypeEntryResult;
        }

        /// <summary>
        /// Accepts only an xs:element selected by a data type description, and resolves the type
        /// named by its type attribute. Any other element kind is reported as a failure naming both
        /// the actual and the expected element.
        /// </summary>
        [NotNull]
        private ValueResult<UAXmlSchemaDataTypeEntry> ObtainDataTypeEntryResultFromElement([NotNull] XElement xElement,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            if (xElement.Name != XElementName)
            {
                return ValueResult.Failure<UAXmlSchemaDataTypeEntry>(new CustomException(String.Format(
                    CultureInfo.CurrentCulture,
                    "Element \"{1}\" appeared, but \"{2}\" was expected in the data type dictionary \"{0}\" in XML Schema data type system.",
                    dataTypeDictionaryEntry.Descriptor, xElement.Name, XElementName)).SetErrorId("BriviNex.{6FC039F7}"));
            }

            var typeAttribute = xElement.Attribute("type");
            if (typeAttribute == null)
                throw new NotImplementedException().SetErrorId("BriviNex.{228DA6F3}");
            var typeName = typeAttribute.Value;

            return ObtainDataTypeEntryResult(typeName, dataTypeDictionaryEntry);
        }

        /// <summary>
        /// Resolves a namespace-qualified name with no caching. Built-in XML Schema or XPath names
        /// become primitive types, names in the dictionary's own namespace are looked up among its
        /// top-level type elements, and any other name is not resolved.
        /// </summary>
        [NotNull]
        private ValueResult<UAXmlSchemaDataTypeEntry> RetrieveDataTypeEntryResult([NotNull] XmlQualifiedName typeName,
            [NotNull] UAXmlSchemaDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var typeNamespace = typeName.Namespace;
            var typeLocalName = typeName.Name;

            // See if this is an intrinsic type (in http://www.w3.org/2001/XMLSchema).
            var type = IntrinsicTypeFromTypeName(typeNamespace, typeLocalName);
            if (type != null)
            {
                // Built-in types get a full name made from their own namespace, not the
                // dictionary's.
                var dataType = new PrimitiveDataType(type);
                dataType.FullName = MakeFullName(typeNamespace, typeLocalName);
                return ValueResult.Success<UAXmlSchemaDataTypeEntry>(new UAXmlSchemaDataTypeEntry(
                    dataTypeDictionaryEntry, typeLocalName, dataType));
            }
            // Only names in the dictionary's own namespace are searched for in its document; types
            // from other namespaces are not looked up in other dictionaries here.
            if (typeNamespace == dataTypeDictionaryEntry.Namespace)
            {
                var namedDataTypeEntryResult = FindDataTypeEntryResult(typeLocalName, dataTypeDictionaryEntry);
                if (namedDataTypeEntryResult != null)
                    return namedDataTypeEntryResult;
            }
            throw new NotImplementedException().SetErrorId("BriviNex.{C09CEF0E}");
        }

        /// <summary>
        /// True for complexType and simpleType elements, the two kinds of top-level type
        /// declaration that FindTypeXElementResult searches.
        /// </summary>
        internal static bool IsTypeElement(XElement xElement)
        {
            return xElement.Name == XComplexTypeName || xElement.Name == XSimpleTypeName;
        }

        #endregion
    }
}
