/*
 * Turns the bytes of an XML Schema data type dictionary into a dictionary entry that holds the
 * parsed XML document and a namespace manager. The base class fetches the bytes, either from a
 * resource or from the dictionary provider, and passes them to the public override. The override
 * rejects null and wraps the bytes in a memory stream for the private static overload. That
 * overload loads the XML with external resolution turned off, turns security and XML parsing
 * errors into failure results with separate error codes, and collects the namespaces in scope at
 * the first element.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// An object that parses and resolves XML schema data type dictionaries.
/// </summary>
internal class UAXmlSchemaDataTypeDictionaryResolver :
    UADataTypeDictionaryResolver<UAXmlSchemaDataTypeDictionaryEntry>
{
    #region Public Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataTypeDictionaryProvider">The data type dictionary provider.</param>
    public UAXmlSchemaDataTypeDictionaryResolver([CanBeNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider)
        : base(dataTypeDictionaryProvider)
    {
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Only SecurityException and XmlException become failure results here; any other exception
    /// thrown while loading propagates to the caller.
    /// </summary>
    [NotNull]
    private static ValueResult<UAXmlSchemaDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
        [NotNull] Stream stream,
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // With XmlResolver set to null, the reader does not fetch external resources that the
        // document references.
        var textReader = new XmlTextReader(stream) { XmlResolver = null };
        XDocument document;
        try
        {
            document = XDocument.Load(textReader);
        }
        catch (System.Security.SecurityException exception)
        {
            return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(new UAEngineException(
                UADataTypeModelErrorCodes.XmlSchemaResolverDictionarySchemaSecurityError,
                string.Format(CultureInfo.CurrentCulture,
                    "A security error occurred while loading the XML schema of the data type dictionary \"{0}\" in XML Schema data type system.",
                    dataTypeDictionaryId), exception));
        }
        catch (XmlException exception)
        {
            return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(new UAEngineException(
                UADataTypeModelErrorCodes.XmlSchemaResolverDictionarySchemaParsingError,
                string.Format(CultureInfo.CurrentCulture,
                    "An error occurred while parsing the XML schema of the data type dictionary \"{0}\" in XML Schema data type system.",
                    dataTypeDictionaryId),
                exception));
        }

        // Reuses the reader's name table so that names are shared with the loaded document, and
        // falls back to a fresh table when the reader has none.
        var namespaceManager = new XmlNamespaceManager(textReader.NameTable ?? new NameTable());
        var documentNavigator = document.CreateNavigator();
        // Positions on the first element, normally the schema root, so that the namespaces
        // declared there are in scope.
        documentNavigator.MoveToFollowing(XPathNodeType.Element);
        // Copies every in-scope prefix into the manager; for example, a root declaring xmlns:xs
        // and xmlns:tns yields prefixes xs and tns.
        foreach (var xmlNamespace in documentNavigator.GetNamespacesInScope(XmlNamespaceScope.All))
        {
            namespaceManager.AddNamespace(xmlNamespace.Key, xmlNamespace.Value);
        }

        var dataTypeSchemaDictionaryEntry =
            new UAXmlSchemaDataTypeDictionaryEntry(dataTypeDictionaryId, document, namespaceManager);
        return ValueResult.Success(dataTypeSchemaDictionaryEntry);
    }

    #endregion

    #region Overrides of UADataTypeDictionaryResolver<UADataTypeSchema>

    /// <summary>
    /// Makes a data type dictionary entry.
    /// </summary>
    /// <param name="dictionaryByteArray">A data type dictionary byte array.</param>
    /// <param name="dataTypeDictionaryId">The data type dictionary identifier.</param>
    /// <returns>
    /// An operation result that indicates success or failure of the operation; when successful, it also contains
    /// the data type dictionary entry.
    /// </returns>
    public override ValueResult<UAXmlSchemaDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
        byte[] dictionaryByteArray, UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // A null array fails here with its own error code instead of reaching the MemoryStream
        // constructor.
        if (dictionaryByteArray == null)
        {
            return ValueResult.Failure<UAXmlSchemaDataTypeDictionaryEntry>(new UAEngineException(
                UADataTypeModelErrorCodes.XmlSchemaResolverDictionaryIsNull,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary \"{0}\" in XML Schema data type system is null.", dataTypeDictionaryId)));
        }

        // Disposing the stream on return is fine because XDocument.Load has already read the whole
        // document.
        using var memoryStream = new MemoryStream(dictionaryByteArray);
        return MakeDataTypeDictionaryEntryResult(memoryStream, dataTypeDictionaryId);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Yields for example "XML Schema (detached)" when no provider was given.
        return string.Concat("XML Schema", " (", base.ToString(), ")");
    }

    #endregion
}
