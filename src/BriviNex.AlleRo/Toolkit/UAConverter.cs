namespace BriviNex.EasyOpc.UA.Toolkit;

using BaseLib.Extensions.Internal;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.Utilities;
using BriviNex.EasyOpc.UA.ValueDomains;

/// <summary>
/// Provides convenient services for converting between the OPC-UA .NET Standard Library (SDK) data models and
/// the <i>EasyUA</i> data model.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class UAConverter
{
    #region Private Instance Methods

    // Using 'protected' (not 'private protected') out of respect for client implementors
    [CanBeNull]
    protected abstract IDisposable EnterSdkNamespaceUris([CanBeNull] out Opc.Ua.StringTable sdkNamespaceUris,
        [CanBeNull] out Exception exception);

    // Using 'protected' (not 'private protected') out of respect for client implementors
    /// <summary>
    /// Enter SDK Data Type Schema.
    /// </summary>
    [CanBeNull]
    protected abstract IDisposable EnterSdkDataTypeSchema([CanBeNull] out Opc.Ua.DataTypeSchemaHeader sdkDataTypeSchemaHeader,
        [CanBeNull] out Exception exception);

    /// <summary>
    /// Performs the specified function, providing the function with the current SDK namespace table.
    /// Returns the exception it returned.
    /// </summary>
    /// <param name="function">The function to perform.</param>
    /// <seealso cref="Opc.Ua.NamespaceTable"/>
    [CanBeNull]
    public Exception PerformWithSdkNamespaceUris([NotNull] Func<Opc.Ua.NamespaceTable, Exception> function)
    {
        Always.RequiresNotNull(function);

        // A fresh NamespaceTable is built from a copy of the string table on every call, so
        // changes the function makes to it do not reach the converter's table.
        return this.PerformWithSdkNamespaceUris((Opc.Ua.StringTable stringTable) => function(new Opc.Ua.NamespaceTable(stringTable.ToArray())));
    }

    /// <summary>
    /// Performs the specified function, providing the function with the current SDK namespace table.
    /// Returns the exception it returned.
    /// </summary>
    /// <param name="function">The function to perform.</param>
    /// <seealso cref="Opc.Ua.NamespaceTable"/>
    [CanBeNull]
    public Exception PerformWithSdkNamespaceUris([NotNull] Func<Opc.Ua.StringTable, Exception> function)
    {
        Always.RequiresNotNull(function);

        // The disposable returned by EnterSdkNamespaceUris scopes access to the namespace table;
        // the function must run inside this using block and must not keep the table for later use.
        // If entering fails, the function is never called and that exception is returned.
        using (this.EnterSdkNamespaceUris(out var sdkNamespaceUris, out var exception))
        {
            if (exception != null)
                return exception;

            exception = function(sdkNamespaceUris);
            return exception;
        }
    }
    #endregion

    #region Public Instance Properties

    /// <summary>
    /// Gets a value indicating whether the converter can convert loosely.
    /// </summary>
    /// <value>The value of <c>true</c> indicates that the converter allows loose conversion of unmatched node IDs
    /// and qualified names. This is the only option for this converter (the property is read only).</value>
    /// <remarks>All the standard implementations (i.e. instantiable classes, other then mock ones) must inherit this
    /// property.</remarks>
    public bool ConvertsLoosely
    {
        get => true;
    }

    /// <summary>
    /// Gets a value indicating whether [require timestamps as requested].
    /// </summary>
    /// <value>
    /// <c>true</c> if [require time stamps as requested]; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool RequireTimestampsAsRequested
    {
        get => false;
    }

    /// <summary>
    /// Gets a value indicating whether [strict namespace index resolution].
    /// </summary>
    /// <value>
    /// <c>true</c> if [strict namespace index resolution]; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool StrictNamespaceIndexResolution
    {
        get => false;
    }

    /// <summary>
    /// Gets the conversion wait timeout.
    /// </summary>
    /// <value>The conversion wait timeout.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ConversionWaitTimeout
    {
        get => 10 * 1000;
    }

    #endregion

    #region Public Static Methods

    /// <summary>
    /// Makes an (<i>EasyUA</i>) <see cref="UANodeId"/> from the specified SDK node ID,
    /// relaxed in the sense that even if items could not be resolved, it does not fail.
    /// </summary>
    /// <param name="sdkExpandedNodeId">An SDK <see cref="Opc.Ua.ExpandedNodeId"/>. May be <b>null</b>.</param>
    /// <param name="sdkNamespaceUris">SDK namespace URI table to be used for resolution.</param>
    [NotNull]
    public static UANodeId MakeNodeIdRelaxed([CanBeNull] Opc.Ua.ExpandedNodeId sdkExpandedNodeId, [NotNull] Opc.Ua.StringTable sdkNamespaceUris)
    {
        Always.RequiresNotNull(sdkNamespaceUris);

        if (sdkExpandedNodeId == null)
            return UANodeId.Null;

        // Relaxed conversion never fails: any resolution error yields the Null node ID, and
        // lenient namespace resolution means an unknown index alone is not an error.
        if (MakeNodeId(sdkExpandedNodeId, sdkNamespaceUris, false, out var nodeId) != null)
            return UANodeId.Null;

        return nodeId;
    }

    /// <summary>
    /// Makes a qualified name from the specified SDK qualified name, relaxed in the sense that even
    /// if items could not be resolved, it does not fail.
    /// </summary>
    /// <param name="sdkQualifiedName">An SDK <see cref="Opc.Ua.QualifiedName"/>. May be <b>null</b>.</param>
    /// <param name="sdkNamespaceUris">SDK namespace URI table to be used for resolution.</param>
    [NotNull]
    public static UAQualifiedName MakeQualifiedNameRelaxed([CanBeNull] Opc.Ua.QualifiedName sdkQualifiedName, [NotNull] Opc.Ua.StringTable sdkNamespaceUris)
    {
        Always.RequiresNotNull(sdkNamespaceUris);

        if (sdkQualifiedName == null)
            return UAQualifiedName.Null;

        // Relaxed conversion maps any resolution error to the Null qualified name instead of
        // reporting it.
        if (MakeQualifiedName(sdkQualifiedName, sdkNamespaceUris, false, out var qualifiedName) != null)
            return UAQualifiedName.Null;

        return qualifiedName;
    }

    #endregion

    #region Internal Static Methods

    /// <summary>
    /// Normalizes the picoseconds from <see cref="ushort"/> to <see cref="int"/>.
    /// </summary>
    /// <param name="sdkPicoseconds">The SDK picoseconds.</param>
    /// <param name="picoseconds">The adjusted picoseconds value.</param>
    public static void NormalizePicoseconds(ushort sdkPicoseconds, out int picoseconds)
    {
        // The SDK carries picoseconds in units of 10 ps (0..9999 per field read here, stored as
        // ushort); multiplying by 10 gives whole picoseconds. A ushort can reach 65535, giving
        // 655350, so anything above 99999 is clamped to 99990, the largest multiple of 10 below
        // the sub-nanosecond limit of 100000. Example: 1234 becomes 12340; 20000 becomes 99990.
        picoseconds = sdkPicoseconds * 10;
        if (picoseconds > 99999)
            picoseconds = 99990;
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Maps an SDK built-in type to the CLR type used for it in the EasyUA model; Null maps to no
    /// type, and abstract or variant-like types map to object. An unknown value throws instead of
    /// returning an error.
    /// </summary>
    [CanBeNull]
    private static Type ConvertSdkBuiltInType(Opc.Ua.BuiltInType sdkBuiltInType)
    {
        switch (sdkBuiltInType)
        {
            case Opc.Ua.BuiltInType.Null:
                return null;

            case Opc.Ua.BuiltInType.Boolean:
                return typeof(bool);

            case Opc.Ua.BuiltInType.SByte:
                return typeof(sbyte);

            case Opc.Ua.BuiltInType.Byte: /* UInt8 */
                return typeof(byte);

            case Opc.Ua.BuiltInType.Int16:
                return typeof(short);

            case Opc.Ua.BuiltInType.UInt16:
                return typeof(ushort);

            case Opc.Ua.BuiltInType.Int32:
                return typeof(int);

            case Opc.Ua.BuiltInType.UInt32:
                return typeof(uint);

            case Opc.Ua.BuiltInType.Int64:
                return typeof(long);

            case Opc.Ua.BuiltInType.UInt64:
                return typeof(ulong);

            case Opc.Ua.BuiltInType.Float:
                return typeof(float);

            case Opc.Ua.BuiltInType.Double:
                return typeof(double);

            case Opc.Ua.BuiltInType.String:
                return typeof(string);

            case Opc.Ua.BuiltInType.DateTime:
                return typeof(DateTime);

            case Opc.Ua.BuiltInType.Guid: /* Uuid */
                return typeof(Guid);

            case Opc.Ua.BuiltInType.ByteString:
                return typeof(byte[]);

            case Opc.Ua.BuiltInType.XmlElement:
                return typeof(System.Xml.XmlElement);

            case Opc.Ua.BuiltInType.NodeId:
                return typeof(UANodeId);

            // Expanded node IDs are represented by the same UANodeId type as plain node IDs.
            case Opc.Ua.BuiltInType.ExpandedNodeId:
                return typeof(UANodeId);

            case Opc.Ua.BuiltInType.StatusCode:
                return typeof(UAStatusCode);

            case Opc.Ua.BuiltInType.QualifiedName:
                return typeof(UAQualifiedName);

            case Opc.Ua.BuiltInType.LocalizedText:
                // Localized text is represented only by its text; the locale is dropped.
                return typeof(string);

            case Opc.Ua.BuiltInType.ExtensionObject:
                return typeof(UAExtensionObject);

            case Opc.Ua.BuiltInType.DataValue:
                return typeof(UAAttributeData);

            case Opc.Ua.BuiltInType.Variant:
                return typeof(object);

            case Opc.Ua.BuiltInType.DiagnosticInfo:
                return typeof(object);

            case Opc.Ua.BuiltInType.Number:
                return typeof(object);

            case Opc.Ua.BuiltInType.Integer:
                return typeof(object);

            case Opc.Ua.BuiltInType.UInteger:
                return typeof(object);

            case Opc.Ua.BuiltInType.Enumeration:
                // Enumeration values travel as their integer value.
                return typeof(int);

            default:
                throw new ArgumentException(
                    "Invalid BuiltInType in OPC-UA converter.",
                    nameof(sdkBuiltInType))
                    .SetErrorId("BriviNex.{518E0567}");
        }
    }

    /// <summary>
    /// Chooses the array element type; only extension object arrays depend on their contents.
    /// </summary>
    [CanBeNull]
    private static Type ConvertSdkBuiltInType(Opc.Ua.BuiltInType sdkBuiltInType, [NotNull] [ItemCanBeNull] Array sdkArray)
    {
        if (sdkBuiltInType == Opc.Ua.BuiltInType.ExtensionObject)
        {
            // When any element is an extension object whose body is an encodeable, elements may
            // convert to different EasyUA types, so the array element type falls back to object.
            if (sdkArray.Cast<object>().Any(sdkElement => sdkElement is Opc.Ua.ExtensionObject sdkExtensionObject && (sdkExtensionObject.Body is Opc.Ua.IEncodeable)))
                return typeof(object);
        }
        return ConvertSdkBuiltInType(sdkBuiltInType);
    }

    [CanBeNull]
    private static Exception ConvertSdkIndexRange([CanBeNull] string sdkIndexRange, [CanBeNull] [ItemNotNull] out UAIndexRangeList indexRangeList)
    {
        // An empty list is the result for a null index range. On a parse error the out value is
        // whatever TryParse left in it.
        indexRangeList = new UAIndexRangeList();
        if (sdkIndexRange != null)
        {
            var error = UAIndexRangeList.TryParse(sdkIndexRange, out indexRangeList);
            if (error != null)
                return UAEngineException.Create(4525, null, error.Message);
        }
        return null;
    }

    [CanBeNull]
    private static Exception GetNamespaceUriString([NotNull] Opc.Ua.StringTable sdkNamespaceUris, uint namespaceIndex, bool strictNamespaceIndexResolution, [CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] out string namespaceUriString)
    {
        namespaceUriString = null;

        // Returns null if namespaceIndex is out of range (and we do now want such behavior at this place).
        var tempNamespaceUri = sdkNamespaceUris.GetString(namespaceIndex);

        if (tempNamespaceUri == null)
        {
            // In strict mode an unknown namespace index is an error; otherwise the URI becomes the
            // empty string and the node ID or qualified name keeps only its numeric index.
            if (strictNamespaceIndexResolution)
                return UAEngineException.Create(4504,
                    null, namespaceIndex, sdkNamespaceUris.Count);

            tempNamespaceUri = String.Empty;
        }

        namespaceUriString = tempNamespaceUri;
        return null;
    }

    [CanBeNull]
    [Pure]
    private static Exception MakeNodeId([NotNull] Opc.Ua.ExpandedNodeId sdkExpandedNodeId, [NotNull] Opc.Ua.StringTable sdkNamespaceUris, bool strictNamespaceIndexResolution, [CanBeNull] out UANodeId nodeId)
    {
        if (sdkExpandedNodeId.IsNull)
        {
            nodeId = UANodeId.Null;
            return null;
        }

        nodeId = null;

        // Only node IDs on the local server (server index 0) can be represented; a non-zero server
        // index is rejected rather than dropped.
        if (sdkExpandedNodeId.ServerIndex != 0)
            return UAEngineException.Create(4520,
                null, sdkExpandedNodeId.ServerIndex);

        // An explicit namespace URI on the expanded node ID takes precedence; the index is
        // resolved through the table only when the URI is absent.
        string namespaceUri = sdkExpandedNodeId.NamespaceUri;
        if (namespaceUri == null)
        {
            var exception = GetNamespaceUriString(sdkNamespaceUris, sdkExpandedNodeId.NamespaceIndex,
                strictNamespaceIndexResolution, out namespaceUri);
            if (exception != null)
                return exception;
        }

        // The namespace index is kept alongside the resolved URI, so the result carries both even
        // when the URI came from the expanded node ID itself.
        nodeId = new UANodeId((int)sdkExpandedNodeId.NamespaceIndex, namespaceUri, sdkExpandedNodeId.Identifier);
        return null;
    }

    [CanBeNull]
    private static Exception MakeQualifiedName([NotNull] Opc.Ua.QualifiedName sdkQualifiedName, [NotNull] Opc.Ua.StringTable sdkNamespaceUris, bool strictNamespaceIndexResolution, [CanBeNull] out UAQualifiedName qualifiedName)
    {
        qualifiedName = null;

        ushort namespaceIndex = sdkQualifiedName.NamespaceIndex;

        var exception = GetNamespaceUriString(sdkNamespaceUris, namespaceIndex,
            strictNamespaceIndexResolution, out string namespaceUri);
        if (exception != null)
            return exception;

        qualifiedName = new UAQualifiedName((int) namespaceIndex, namespaceUri, sdkQualifiedName.Name ?? string.Empty);
        return null;
    }

    /// <summary>
    /// Lists the built-in types whose array elements need per-element conversion; arrays of other
    /// types are passed through unchanged.
    /// </summary>
    private static bool NeedConvertSdkBuiltInType(Opc.Ua.BuiltInType sdkBuiltInType)
    {
        switch (sdkBuiltInType)
        {
            case Opc.Ua.BuiltInType.Guid:
            case Opc.Ua.BuiltInType.ByteString:
            case Opc.Ua.BuiltInType.NodeId:
            case Opc.Ua.BuiltInType.ExpandedNodeId:
            case Opc.Ua.BuiltInType.StatusCode:
            case Opc.Ua.BuiltInType.QualifiedName:
            case Opc.Ua.BuiltInType.LocalizedText:
            case Opc.Ua.BuiltInType.ExtensionObject:
            case Opc.Ua.BuiltInType.DataValue:
            case Opc.Ua.BuiltInType.Variant:
                return true;
        }
        return false;
    }

    #endregion

    #region Public Instance Methods

    /// <summary>
    /// Converts and checks the SDK value.
    /// </summary>
    /// <param name="sdkValue">The SDK value to convert from.</param>
    /// <param name="sdkBuiltInType">Type of the SDK built in.</param>
    /// <param name="attributeId">The attribute id.</param>
    /// <param name="value">The value.</param>
    /// <param name="warnings">Collection of warnings or errors.</param>
    [CanBeNull]
    public Exception ConvertAndCheckSdkValue([CanBeNull] object sdkValue, Opc.Ua.BuiltInType sdkBuiltInType,
        UAAttributeId attributeId, [CanBeNull] out object value,
        [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        var exception = this.ConvertSdkValue(sdkValue, sdkBuiltInType, attributeId, out value, out warnings);
        if (exception != null)
            return exception;

        // A null value produces no NaN check and no warnings.
        if (value == null)
            return null;

        // A NaN float or double is reported as a warning, not an error; the value is still
        // returned.
        var typeCode = ObjectUtilities.GetTypeCode(value);
        switch (typeCode)
        {
            case TypeCode.Single:
                if (Single.IsNaN((float)value))
                {
                    var warning = UAEngineException.Create(4508);
                    warnings.Add(warning);
                }
                break;

            case TypeCode.Double:
                if (Double.IsNaN((double)value))
                {
                    var warning = UAEngineException.Create(4509);
                    warnings.Add(warning);
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Converts the SDK key value pair collection to a dictionary.
    /// </summary>
    /// <param name="sdkKeyValuePairCollection">The SDK key value pair collection.</param>
    /// <param name="sdkNamespaceUris">SDK namespace URI table.</param>
    /// <param name="valueDictionary">The value dictionary (an output argument).
    /// Note that this argument is of type <see cref="UAKeyValueDictionary"/> (derived from <see cref="Dictionary{TKey,TValue}"/>),
    /// and so there is no direct collection addition method such as ConvertAndAdd.</param>
    public void ConvertSdkKeyValuePairCollectionRelaxed(
        [CanBeNull] [ItemCanBeNull] Opc.Ua.KeyValuePairCollection sdkKeyValuePairCollection,
        [NotNull] Opc.Ua.StringTable sdkNamespaceUris,
        [NotNull] UAKeyValueDictionary valueDictionary)
    {
        Always.RequiresNotNull(sdkNamespaceUris);
        Always.RequiresNotNull(valueDictionary);

        // The dictionary is cleared first, so a null collection leaves it empty rather than
        // unchanged.
        valueDictionary.Clear();

        if (sdkKeyValuePairCollection == null)
            return;

        foreach (Opc.Ua.KeyValuePair sdkKeyValuePair in sdkKeyValuePairCollection)
        {
            if (sdkKeyValuePair != null)
            {
                UAQualifiedName propertyName = MakeQualifiedNameRelaxed(sdkKeyValuePair.Key, sdkNamespaceUris);
                object value;
                List<Exception> warnings;
                // Pairs whose value fails to convert are skipped without any report, and null
                // pairs are ignored.
                Exception exception = this.MakeValueFromSdkVariant(sdkKeyValuePair.Value, 0, out value, out warnings);
                if (exception == null)
                    valueDictionary.TryAddNew(propertyName, value);
            }
        }
    }

    /// <summary>
    /// Converts an SDK content filter to an EasyUA content filter element.
    /// </summary>
    /// <param name="sdkContentFilter">The SDK content filter.</param>
    /// <param name="contentFilterElement">The content filter element (an output argument).</param>
    [CanBeNull]
    public Exception ConvertToContentFilterElement([NotNull] Opc.Ua.ContentFilter sdkContentFilter, [CanBeNull] out UAContentFilterElement contentFilterElement)
    {
        Always.RequiresNotNull(sdkContentFilter);

        contentFilterElement = null;
        // An empty or missing element collection yields a null filter element and no error.
        int length = sdkContentFilter.Elements?.Count ?? 0;
        if (length == 0)
            return null;

        var tempContentFilterElementArray = new UAContentFilterElement[length];
        // Conversion starts from element 0 and recurses into referenced elements; the array is
        // sized to the full collection so any forward index can be stored.
        var exception = this.ConvertSdkContentElement(sdkContentFilter.Elements, 0, tempContentFilterElementArray);
        if (exception != null)
            return exception;

        // Only the first element is returned; all other elements are reachable from it through
        // element operands. Elements never referenced from element 0 are not converted at all,
        // because the recursion starts from index 0 only.
        contentFilterElement = tempContentFilterElementArray[0];
        return null;
    }

    /// <summary>
    /// Converts an SDK node ID to an EasyUA node ID.
    /// </summary>
    /// <param name="sdkNodeId">The SDK node ID to convert from.</param>
    /// <param name="nodeId">The node ID (an output argument).</param>
    [CanBeNull]
    public Exception ConvertToNodeId([NotNull] Opc.Ua.NodeId sdkNodeId, [CanBeNull] out UANodeId nodeId)
    {
        Always.RequiresNotNull(sdkNodeId);

        var sdkExpandedNodeId = new Opc.Ua.ExpandedNodeId(sdkNodeId);
        return this.ConvertToNodeId(sdkExpandedNodeId, out nodeId);
    }

    /// <summary>
    /// Converts an SDK qualified name to an EasyUA qualified name.
    /// </summary>
    /// <param name="sdkQualifiedName">The SDK qualified name.</param>
    /// <param name="qualifiedName">The qualified name (an output argument).</param>
    [CanBeNull]
    public Exception ConvertToQualifiedName([NotNull] Opc.Ua.QualifiedName sdkQualifiedName, [CanBeNull] out UAQualifiedName qualifiedName)
    {
        Always.RequiresNotNull(sdkQualifiedName);

        /* The check is not necessary, but it avoids a couple of calls and so is probably a worthwhile optimization. */
        if (sdkQualifiedName == Opc.Ua.QualifiedName.Null)
        {
            qualifiedName = UAQualifiedName.Null;
            return null;
        }

        UAQualifiedName tempQualifiedName = null;
        // The namespace table is only available inside PerformWithSdkNamespaceUris, so the result
        // is captured in a local and copied to the out parameter after the call returns. On an
        // early failure in entering the table, tempQualifiedName stays null.
        var exception = this.PerformWithSdkNamespaceUris((Opc.Ua.StringTable sdkNamespaceUris) => MakeQualifiedName(sdkQualifiedName, sdkNamespaceUris, this.StrictNamespaceIndexResolution, out tempQualifiedName));
        qualifiedName = tempQualifiedName;
        return exception;
    }

    /// <summary>
    /// Converts the simple attribute operand.
    /// </summary>
    /// <param name="sdkSimpleAttributeOperand">The SDK simple attribute operand.</param>
    /// <param name="simpleAttributeOperand">The simple attribute operand (an output argument).</param>
    [CanBeNull]
    public Exception ConvertToSimpleAttributeOperand([NotNull] Opc.Ua.SimpleAttributeOperand sdkSimpleAttributeOperand, [CanBeNull] out UASimpleAttributeOperand simpleAttributeOperand)
    {
        Always.RequiresNotNull(sdkSimpleAttributeOperand);

        simpleAttributeOperand = null;
        Exception exception;
        UANodeDescriptor typeDefinitionId;
        UAAttributeId attributeId;
        UAIndexRangeList indexRangeList;
        exception = this.ConvertSdkSomeAttributeOperandMembers(
            sdkSimpleAttributeOperand.TypeDefinitionId,
            sdkSimpleAttributeOperand.AttributeId,
            sdkSimpleAttributeOperand.IndexRange,
            out typeDefinitionId,
            out attributeId,
            out indexRangeList);
        if (exception != null)
            return exception;

        var browsePath = new UAQualifiedNameCollection();
        var sdkBrowsePath = sdkSimpleAttributeOperand.BrowsePath;
        if (sdkBrowsePath != null)
        {
            foreach (var sdkRelativePath in sdkBrowsePath)
            {
                // A null browse path entry becomes the Null qualified name instead of failing,
                // keeping positions in the path intact.
                var tempQualifiedName = UAQualifiedName.Null;
                if (sdkRelativePath != null)
                {
                    exception = this.ConvertToQualifiedName(sdkRelativePath, out tempQualifiedName);
                    if (exception != null)
                        return exception;
                }
                browsePath.Add(tempQualifiedName);
            }
        }

        simpleAttributeOperand = new UASimpleAttributeOperand(typeDefinitionId, browsePath, attributeId, indexRangeList);
        return null;
    }

    /// <summary>
    /// Makes an attribute data from the specified SDK data value.
    /// </summary>
    /// <param name="sdkDataValue">An SDK data value.</param>
    /// <param name="sdkTimestampsExpected">The SDK time stamp expected.</param>
    /// <param name="attributeId">The attribute id.</param>
    /// <param name="attributeData">The attribute data (an output argument).</param>
    /// <param name="warnings">Collection of warnings or errors that happened during the conversion.</param>
    [CanBeNull]
    public Exception MakeAttributeData([CanBeNull] Opc.Ua.DataValue sdkDataValue, Opc.Ua.TimestampsToReturn sdkTimestampsExpected,
        UAAttributeId attributeId, [CanBeNull] out UAAttributeData attributeData,
        [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        attributeData = null;

        Exception exception;
        UADataValue dataValue;
        exception = this.MakeDataValue(sdkDataValue, sdkTimestampsExpected, attributeId, out dataValue, out warnings);
        if (exception != null)
            return exception;

        attributeData = new UAAttributeData(dataValue);
        return null;
    }

    /// <summary>
    /// Makes an (<i>EasyUA</i>) <see cref="UADataValue"/> from the specified SDK data value.
    /// </summary>
    /// <param name="sdkDataValue">An SDK <see cref="Opc.Ua.DataValue"/>.</param>
    /// <param name="sdkTimestampsExpected">The SDK time stamp expected.</param>
    /// <param name="attributeId">The attribute id.</param>
    /// <param name="dataValue">The data value (an output argument).</param>
    /// <param name="warnings">Collection of warnings or errors that happened during the conversion.</param>
    [CanBeNull]
    [ThrowsNothing]
    public Exception MakeDataValue([CanBeNull] Opc.Ua.DataValue sdkDataValue, Opc.Ua.TimestampsToReturn sdkTimestampsExpected,
        UAAttributeId attributeId, [CanBeNull] out UADataValue dataValue,
        [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        dataValue = null;

        warnings = new List<Exception>();
        // A null data value is an error, unlike a null variant value inside it.
        if (sdkDataValue == null)
            return UAEngineException.Create(4501);

        Exception exception;
        object value;
        exception = this.MakeValueFromSdkVariant(sdkDataValue.WrappedValue, attributeId, out value, out warnings);
        if (exception != null)
            return exception;

        // Timestamps are converted to UTC before the checks, while their limit values are
        // preserved.
        var tempSourceTimestamp = sdkDataValue.SourceTimestamp.ToUniversalTimePreservingLimits();
        var tempServerTimestamp = sdkDataValue.ServerTimestamp.ToUniversalTimePreservingLimits();

        if (sdkTimestampsExpected.Contains(Opc.Ua.TimestampsToReturn.Source))
        {
            // A default timestamp means the server did not return a requested timestamp. This is
            // an error only when RequireTimestampsAsRequested is overridden to true; otherwise it
            // is a warning and conversion continues.
            if (tempSourceTimestamp == default)
            {
                exception = UAEngineException.Create(4514, "Session.RequireTimestampsAsRequested", null, sdkTimestampsExpected);
                if (this.RequireTimestampsAsRequested)
                    return exception;
                warnings.Add(exception);
            }
        }
        if (sdkTimestampsExpected.Contains(Opc.Ua.TimestampsToReturn.Server))
        {
            if (tempServerTimestamp == default)
            {
                exception = UAEngineException.Create(4515, "Session.RequireTimestampsAsRequested", null, sdkTimestampsExpected);
                if (this.RequireTimestampsAsRequested)
                    return exception;
                warnings.Add(exception);
            }
        }

        int sourcePicoseconds;
        NormalizePicoseconds(sdkDataValue.SourcePicoseconds, out sourcePicoseconds);

        int serverPicoseconds;
        NormalizePicoseconds(sdkDataValue.ServerPicoseconds, out serverPicoseconds);

        dataValue = new UADataValue(value,
            UAStatusCodeUtilities.FromSdkStatusCode(sdkDataValue.StatusCode),
            tempSourceTimestamp,
            sourcePicoseconds,
            tempServerTimestamp,
            serverPicoseconds);

        return null;
    }

    /// <summary>
    /// Makes an EasyUA <see cref="UANodeId"/> from an SDK <see cref="Opc.Ua.ExpandedNodeId"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Note that the client's current SDK namespace table is taken into account.
    /// </para>
    /// <para>
    /// However, neither exceptions nor SDK namespace tables are taken into account for <see cref="Opc.Ua.ExpandedNodeId"/>
    /// instances for which <see cref="Opc.Ua.ExpandedNodeId.IsNull"/> returns <b>true</b>.
    /// </para>
    /// </remarks>
    /// <param name="sdkExpandedNodeId">An SDK <see cref="Opc.Ua.ExpandedNodeId"/>.</param>
    /// <param name="sdkNamespaceUris">SDK namespace URI table to be used for resolution.</param>
    /// <param name="nodeId">The node ID (an output argument).</param>
    [CanBeNull]
    [Pure]
    public Exception MakeNodeId([NotNull] Opc.Ua.ExpandedNodeId sdkExpandedNodeId, [NotNull] Opc.Ua.StringTable sdkNamespaceUris, [CanBeNull] out UANodeId nodeId)
    {
        Always.RequiresNotNull(sdkExpandedNodeId);
        Always.RequiresNotNull(sdkNamespaceUris);

        return MakeNodeId(sdkExpandedNodeId, sdkNamespaceUris, this.StrictNamespaceIndexResolution, out nodeId);
    }

    /// <summary>
    /// Makes an EasyUA qualified name from an SDK qualified name.
    /// </summary>
    /// <remarks>
    /// Note that the client's current SDK namespace table is taken into account.
    /// </remarks>
    /// <param name="sdkQualifiedName">An SDK qualified name.</param>
    /// <param name="sdkNamespaceUris">SDK namespace URI table to be used for resolution.</param>
    /// <param name="qualifiedName">The qualified name (an output argument).</param>
    [CanBeNull]
    [Pure]
    public Exception MakeQualifiedName([NotNull] Opc.Ua.QualifiedName sdkQualifiedName, [NotNull] Opc.Ua.StringTable sdkNamespaceUris, [CanBeNull] out UAQualifiedName qualifiedName)
    {
        Always.RequiresNotNull(sdkQualifiedName);
        Always.RequiresNotNull(sdkNamespaceUris);

        return MakeQualifiedName(sdkQualifiedName, sdkNamespaceUris, this.StrictNamespaceIndexResolution, out qualifiedName);
    }

    /// <summary>
    /// Makes a .NET value (in the <i>EasyUA</i> data model) from the specified SDK variant.
    /// </summary>
    /// <remarks>
    /// Note that the client's current SDK namespace table is taken into account.
    /// </remarks>
    /// <param name="sdkVariant">An SDK <see cref="Opc.Ua.Variant"/>.</param>
    /// <param name="attributeId">The attribute id.</param>
    /// <param name="value">The value (an output argument).</param>
    /// <param name="warnings">Collection of warnings or errors.</param>
    [CanBeNull]
    public Exception MakeValueFromSdkVariant(Opc.Ua.Variant sdkVariant,
        UAAttributeId attributeId, [CanBeNull] out object value,
        [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        value = null;

        var typeInfo = sdkVariant.TypeInfo;
        var sdkValue = sdkVariant.Value;

        Opc.Ua.BuiltInType sdkBuiltInType = typeInfo?.BuiltInType ?? Opc.Ua.BuiltInType.Null;

        // Check if it is an array
        if (typeInfo != null && typeInfo.ValueRank >= Opc.Ua.ValueRanks.OneDimension)
        {
            // A multi-dimensional value arrives as a Matrix and is flattened to its array form; a
            // value of any other non-array type would make this throw on the null Matrix.
            Array sdkArray = sdkValue as Array ?? (sdkValue as Opc.Ua.Matrix).ToArray();

            if (NeedConvertSdkBuiltInType(sdkBuiltInType))
            {
                // First we find the type in SDK
                Type sdkType = ConvertSdkBuiltInType(sdkBuiltInType, sdkArray) ?? typeof(object);
                // Convert to CLS (because the EasyUA does not work with non-CLS types properly)
                sdkType = Cls.FindClsType(sdkType) ?? sdkType;
                // Underlying elements also need conversion

                Exception exception;
                Array array;
                exception = sdkArray.ConvertAllWithWarnings<object, object>(
                    (object input, out object output, out List<Exception> elementWarnings) =>
                        this.ConvertAndCheckSdkValue(input, sdkBuiltInType, 0, out output, out elementWarnings),
                    sdkType,
                    (firstWarning, warningCount) => UAEngineException.Create(4510, firstWarning, warningCount),
                    out array, out warnings);
                if (exception != null)
                    return exception;

                sdkValue = array;
            }
            else
            {
                // Arrays that need no element conversion produce no warnings.
                warnings = new List<Exception>();
                sdkValue = sdkArray;
            }
        }
        else
        {
            // It is not an array, convert simple value (the same logic as in 'element conversion')
            Exception exception = this.ConvertAndCheckSdkValue(sdkValue, sdkBuiltInType, attributeId, out sdkValue, out warnings);
            if (exception != null)
                return exception;
        }

        // The final value is made CLS-compliant; a failure there is returned as the method's
        // error.
        return Cls.TryConvertToClsType(sdkValue, out value);
    }

    #endregion
    #region Private Instance Methods

    [CanBeNull]
    private Exception ConvertSdkValue([CanBeNull] object sdkValue, Opc.Ua.BuiltInType sdkBuiltInType, UAAttributeId attributeId, [CanBeNull] out object value,
        [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        warnings = new List<Exception>();

        // A null byte string becomes an empty byte array so callers never see null for this type.
        if (sdkBuiltInType == Opc.Ua.BuiltInType.ByteString && sdkValue == null)
        {
            value = Array.Empty<byte>();
            return null;
        }

        switch (sdkValue)
        {
            case Opc.Ua.DataValue tempDataValue:
                return this.MakeValueFromSdkDataValue(tempDataValue, attributeId, out value, out warnings);

            case Opc.Ua.ExpandedNodeId tempExpandedNodeId:
                return this.MakeValueFromSdkExpandedNodeId(tempExpandedNodeId, out value);

            case Opc.Ua.ExtensionObject tempExtensionObject:
                return this.MakeValueFromSdkExtensionObject(tempExtensionObject, out value, out warnings);

            case Opc.Ua.KeyValuePair tempKeyValuePair:
                return this.MakeValueFromSdkKeyValuePair(tempKeyValuePair, out value);

            case Opc.Ua.LocalizedText tempLocalizedText:
                value = tempLocalizedText.Text;
                return null;

            case Opc.Ua.NodeId tempNodeId:
                return this.MakeValueFromSdkNodeId(tempNodeId, out value);

            case Opc.Ua.QualifiedName tempQualifiedName:
                return this.MakeValueFromSdkQualifiedName(tempQualifiedName, out value);

            case Opc.Ua.StatusCode tempStatusCode:
                value = UAStatusCodeUtilities.FromSdkStatusCode(tempStatusCode);
                return null;

            case Opc.Ua.Uuid tempUuid:
                value = (Guid)tempUuid;
                return null;

            case Opc.Ua.Variant tempVariant:
                return this.MakeValueFromSdkVariant(tempVariant, attributeId, out value, out warnings);

            default:

                // Node class and access level attributes come as raw integers; convert them to their enumerations.
                switch (attributeId)
                {
                    case UAAttributeId.NodeClass:
                        if (sdkValue is int tempInt)
                        {
                            value = (UANodeClass)tempInt;
                            return null;
                        }
                        break;

                    case UAAttributeId.AccessLevel:
                    case UAAttributeId.UserAccessLevel:
                        if (sdkValue is byte tempByte)
                        {
                            value = (UAAccessLevels)tempByte;
                            return null;
                        }
                        break;
                }
                // Always fallback scenario. If nothing above works, copy raw value
                value = sdkValue;
                return null;
        }
    }

    [CanBeNull]
    private Exception ConvertToExtensionObject([NotNull] Opc.Ua.ExtensionObject sdkExtensionObject, [CanBeNull] out UAExtensionObject extensionObject)
    {
        extensionObject = null;

        UANodeId dataTypeEncodingId;
        var tempNodeId = sdkExtensionObject.TypeId;
        // A missing type ID becomes the Null encoding ID rather than an error.
        if (tempNodeId == null)
        {
            dataTypeEncodingId = UANodeId.Null;
        }
        else
        {
            var tempException = this.ConvertToNodeId(tempNodeId, out dataTypeEncodingId);
            if (tempException != null)
                return tempException;
        }

        extensionObject = UAExtensionObjectUtilities.CreateFrom(dataTypeEncodingId, sdkExtensionObject.Body);
        return null;
    }

    [CanBeNull]
    private Exception ConvertToNodeId([NotNull] Opc.Ua.ExpandedNodeId sdkExpandedNodeId, [CanBeNull] out UANodeId nodeId)
    {
        UANodeId tempNodeId = null;
        Exception exception = null;
        // The lambda assigns its own result to the captured variable and the outer call returns
        // the same value, so the final exception covers both a failure to enter the namespace
        // table and a failure of MakeNodeId.
        exception = this.PerformWithSdkNamespaceUris((Opc.Ua.StringTable sdkNamespaceUris) => exception = this.MakeNodeId(sdkExpandedNodeId, sdkNamespaceUris, out tempNodeId));
        nodeId = tempNodeId;
        return exception;
    }

    [CanBeNull]
    private Exception MakeValueFromOtherSdkExtensionObject([NotNull] Opc.Ua.ExtensionObject sdkExtensionObject, [CanBeNull] out object value)
    {
        // A null extension object converts to a null value with no error.
        if (Opc.Ua.ExtensionObject.IsNull(sdkExtensionObject))
        {
            value = null;
            return null;
        }

        var exception = this.ConvertToExtensionObject(sdkExtensionObject, out var extensionObject);
        value = extensionObject;
        return exception;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkApplicationRecordDataType([NotNull] Opc.Ua.Gds.ApplicationRecordDataType sdkApplicationRecordData, [CanBeNull] out object value)
    {
        value = null;

        UANodeId applicationId = UANodeId.Null;
        var tempNodeId = sdkApplicationRecordData.ApplicationId;
        if (tempNodeId != null)
        {
            var tempException = this.ConvertToNodeId(tempNodeId, out applicationId);
            if (tempException != null)
                return tempException;
        }

        // The application type flags are reduced to a permitted combination.
        var applicationType = UAApplicationTypesUtilities2.FromSdkApplicationType(sdkApplicationRecordData.ApplicationType).SanitizePermittedCombination();
        var discoveryUriStrings = sdkApplicationRecordData.DiscoveryUrls ?? Enumerable.Empty<string>();
        // Only the first application name is used; an empty but non-null name collection would
        // throw here.
        var applicationName = UAEngineBase.ApplicationNameFromSdk(sdkApplicationRecordData.ApplicationNames?[0]);
        var productUriString = sdkApplicationRecordData.ProductUri ?? String.Empty;
        var applicationUriString = sdkApplicationRecordData.ApplicationUri ?? String.Empty;
        var serverCapabilities = sdkApplicationRecordData.ServerCapabilities ?? Enumerable.Empty<string>();

        value = new Gds.UAApplicationRecordDataType(applicationId, applicationType, discoveryUriStrings, applicationName, productUriString, applicationUriString, serverCapabilities);
        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkContentFilter([NotNull] Opc.Ua.ContentFilter sdkContentFilter, [CanBeNull] out object value)
    {
        value = null;

        Exception exception;
        UAContentFilterElement contentFilterElement;
        exception = this.ConvertToContentFilterElement(sdkContentFilter, out contentFilterElement);
        if (exception != null)
            return exception;

        value = contentFilterElement;
        return null;
    }

    [CanBeNull]
    private Exception ConvertSdkContentElement([NotNull] [ItemCanBeNull] Opc.Ua.ContentFilterElementCollection sdkContentFilterElements, int elementIndex, [NotNull] [ItemCanBeNull] UAContentFilterElement[] contentFilterElementArray)
    {
        var sdkContentFilterElement = sdkContentFilterElements[elementIndex];
        if (sdkContentFilterElement == null)
            return UAEngineException.Create(4521,
                null, elementIndex);

        // The SDK filter operator enumeration is offset by one from UAFilterOperator, so 1 is
        // added; a SDK value of 0 maps to UAFilterOperator value 1. Changing either enumeration's
        // numbering breaks this mapping silently.
        UAFilterOperator filterOperator = (UAFilterOperator)(sdkContentFilterElement.FilterOperator + 1);

        var sdkFilterOperands = sdkContentFilterElement.FilterOperands;
        var tempFilterOperands = new UAFilterOperandCollection();
        if (sdkFilterOperands != null)
        {
            for (int i = 0; i < sdkFilterOperands.Count; i++)
            {
                var sdkOperand = sdkFilterOperands[i];
                if (sdkOperand == null)
                    return UAEngineException.Create(4522,
                        null, i, elementIndex);

                UAFilterOperand operand;
                switch (sdkOperand.Body)
                {
                    case Opc.Ua.LiteralOperand tempBody:
                        Exception exception;
                        object tempValue;
                        List<Exception> warnings;
                        exception = this.MakeValueFromSdkVariant(tempBody.Value, 0, out tempValue, out warnings);
                        if (exception != null)
                            return exception;

                        operand = new UALiteralOperand(tempValue);
                        break;

                    case Opc.Ua.SimpleAttributeOperand tempBody:
                        Exception exception2;
                        UASimpleAttributeOperand tempSimpleAttributeOperand;
                        exception2 = this.ConvertToSimpleAttributeOperand(tempBody, out tempSimpleAttributeOperand);
                        if (exception2 != null)
                            return exception2;

                        operand = tempSimpleAttributeOperand;
                        break;

                    case Opc.Ua.AttributeOperand tempBody:
                        Exception exception3;
                        UANodeDescriptor nodeDescriptor;
                        UAAttributeId attributeId;
                        UAIndexRangeList indexRangeList;
                        exception3 = this.ConvertSdkSomeAttributeOperandMembers(
                            tempBody.NodeId,
                            tempBody.AttributeId,
                            tempBody.IndexRange,
                            out nodeDescriptor,
                            out attributeId,
                            out indexRangeList);
                        if (exception3 != null)
                            return exception3;

                        var tempAlias = tempBody.Alias ?? String.Empty;
                        UABrowsePathElementCollection browsePathElementCollection;
                        exception3 = this.ConvertSdkRelativePath(tempBody.BrowsePath, out browsePathElementCollection);
                        if (exception3 != null)
                            return exception3;

                        operand = new UAAttributeOperand(nodeDescriptor, tempAlias, browsePathElementCollection, attributeId, indexRangeList);
                        break;

                    case Opc.Ua.ElementOperand tempBody:
                        var index = (long)tempBody.Index;
                        // An element operand may only point forward, to an index strictly greater
                        // than the current element and inside the collection. Together with the
                        // check below this forbids cycles, so the recursive conversion always
                        // terminates and depth is bounded by the element count.
                        if (index >= sdkContentFilterElements.Count)
                            return UAEngineException.Create(4523,
                                null, index, sdkContentFilterElements.Count, i, elementIndex);
                        if (index <= elementIndex)
                            return UAEngineException.Create(4524,
                                null, index, i, elementIndex);

                        // Elements are converted on demand and cached in the shared array, so an
                        // element referenced by several operands is converted once and the same
                        // instance is shared. The slot is non-null only after a successful
                        // conversion of that index.
                        var contentFilterElement = contentFilterElementArray[(int) index];
                        if (contentFilterElement == null)
                        {
                            var tempResult = this.ConvertSdkContentElement(sdkContentFilterElements, (int)index, contentFilterElementArray);
                            if (tempResult != null)
                                return tempResult;

                            contentFilterElement = contentFilterElementArray[(int) index];
                        }
                        operand = contentFilterElement;
                        break;

                    default:
                        return UAEngineException.Create(4526,
                            null, sdkOperand.TypeId, i, elementIndex);
                }

                tempFilterOperands.Add(operand);
            }
        }

        var contentFilterElement2 = new UAContentFilterElement(filterOperator, tempFilterOperands);
        contentFilterElementArray[elementIndex] = contentFilterElement2;
        return null;
    }

    [CanBeNull]
    private Exception ConvertSdkRelativePath([CanBeNull] Opc.Ua.RelativePath sdkRelativePath, [CanBeNull] [ItemNotNull] out UABrowsePathElementCollection browsePathElementCollection)
    {
        browsePathElementCollection = new UABrowsePathElementCollection();
        var sdkElements = sdkRelativePath?.Elements;
        if (sdkElements != null)
        {
            for (int i = 0; i < sdkElements.Count; i++)
            {
                var sdkElement = sdkElements[i];
                if (sdkElement == null)
                    return UAEngineException.Create(4527, null, i);

                UABrowsePathElement browsePathElement;
                var exception = this.ConvertSdkRelativePathElement(sdkElement, out browsePathElement);
                if (exception != null)
                    return exception;

                browsePathElementCollection.Add(browsePathElement);
            }
        }
        return null;
    }

    [CanBeNull]
    private Exception ConvertSdkRelativePathElement([NotNull] Opc.Ua.RelativePathElement sdkRelativePathElement, [CanBeNull] out UABrowsePathElement browsePathElement)
    {
        browsePathElement = null;

        UAQualifiedName targetName = UAQualifiedName.Null;
        if (sdkRelativePathElement.TargetName != null)
        {
            var tempException = this.ConvertToQualifiedName(sdkRelativePathElement.TargetName, out targetName);
            if (tempException != null)
                return tempException;
        }

        UANodeId referenceTypeId = UANodeId.Null;
        if (sdkRelativePathElement.ReferenceTypeId != null)
        {
            var tempException = this.ConvertToNodeId(sdkRelativePathElement.ReferenceTypeId, out referenceTypeId);
            if (tempException != null)
                return tempException;
        }

        browsePathElement = UABrowsePathElement.Create(referenceTypeId, sdkRelativePathElement.IsInverse, sdkRelativePathElement.IncludeSubtypes, targetName);
        return null;
    }

    [CanBeNull]
    private Exception ConvertSdkSomeAttributeOperandMembers([CanBeNull] Opc.Ua.NodeId sdkNodeId, uint sdkAttributeId, [CanBeNull] string sdkIndexRange, [CanBeNull] out UANodeDescriptor nodeDescriptor, out UAAttributeId attributeId, [CanBeNull] [ItemNotNull] out UAIndexRangeList indexRangeList)
    {
        nodeDescriptor = UANodeDescriptor.Null;
        attributeId = 0;
        indexRangeList = new UAIndexRangeList();

        if (sdkNodeId != null)
        {
            UANodeId tempNodeId;
            Exception exception = this.ConvertToNodeId(sdkNodeId, out tempNodeId);
            if (exception != null)
                return exception;

            nodeDescriptor = tempNodeId;
        }

        attributeId = (UAAttributeId)sdkAttributeId;
        return ConvertSdkIndexRange(sdkIndexRange, out indexRangeList);
    }

    [CanBeNull]
    private Exception MakeValueFromSdkDataValue([NotNull] Opc.Ua.DataValue sdkDataValue, UAAttributeId attributeId, [CanBeNull] out object value, [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        value = null;

        Exception exception;
        object tempValue;
        exception = this.MakeValueFromSdkVariant(sdkDataValue.WrappedValue, attributeId, out tempValue, out warnings);
        if (exception != null)
            return exception;

        // Unlike MakeDataValue, a nested data value keeps its timestamps as given, with no UTC
        // conversion, picoseconds or timestamp checks.
        value = new UAAttributeData(tempValue,
            UAStatusCodeUtilities.FromSdkStatusCode(sdkDataValue.StatusCode),
            sdkDataValue.SourceTimestamp,
            sdkDataValue.ServerTimestamp);

        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkEncodeable([NotNull] Opc.Ua.IEncodeable sdkEncodeable, [CanBeNull] out object value, [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        value = null;
        warnings = new List<Exception>();

        // Encodeable types not listed here are returned unchanged as the value.
        switch (sdkEncodeable)
        {
            /* As these things do not inherit from an interface or base class (for good reasons), all non-empty
             * cases have to be handled separately. */

            case Opc.Ua.ApplicationDescription tempApplicationDescription:
                value = UAApplicationDescriptionUtilities.CreateFrom(tempApplicationDescription);
                return null;

            case Opc.Ua.Gds.ApplicationRecordDataType tempApplicationRecordData:
                return this.MakeValueFromSdkApplicationRecordDataType(tempApplicationRecordData, out value);

            case Opc.Ua.ConfigurationVersionDataType tempConfigurationVersion:
                value = UAConfigurationVersionUtilities.CreateFrom(tempConfigurationVersion);
                return null;

            case Opc.Ua.ContentFilter tempContentFilter:
                return this.MakeValueFromSdkContentFilter(tempContentFilter, out value);

            case Opc.Ua.DataSetMetaDataType tempDataSetMetaData:
                value = UADataSetMetaDataUtilities.CreateFrom(tempDataSetMetaData);
                return null;

            case Opc.Ua.EndpointDescription tempEndpointDescription:
                value = UADiscoverySession.MakeDiscoveryElement(tempEndpointDescription);
                return null;

            case Opc.Ua.EnumDefinition tempEnumDefinition:
                value = UAEnumDefinitionUtilities.CreateFrom(tempEnumDefinition, this);
                return null;

            case Opc.Ua.EnumField tempEnumField:
                value = UAEnumFieldUtilities.CreateFrom(tempEnumField, this);
                return null;

            case Opc.Ua.EUInformation tempEuInformation:
                var tempDescription = tempEuInformation.Description;
                var tempDisplayName = tempEuInformation.DisplayName;
                value = new DataAccess.UAEUInformation
                {
                    Description = tempDescription == null ? "" : tempDescription.Text ?? "",
                    DisplayName = tempDisplayName == null ? "" : tempDisplayName.Text ?? "",
                    NamespaceUriString = tempEuInformation.NamespaceUri ?? "",
                    UnitId = tempEuInformation.UnitId
                };
                return null;

            case Opc.Ua.RolePermissionType tempRolePermission:
                var sdkRoleId = tempRolePermission.RoleId;
                UANodeId roleNodeId;
                Exception exception;
                // A missing role ID is converted as the SDK null node ID.
                exception = this.ConvertToNodeId(sdkRoleId ?? Opc.Ua.NodeId.Null, out roleNodeId);
                if (exception != null)
                    return exception;
                UAPermissions permissions = (UAPermissions) tempRolePermission.Permissions;
                value = new UARolePermissions(roleNodeId, permissions);
                return null;

            case Opc.Ua.KeyValuePair tempKeyValuePair:
                return this.MakeValueFromSdkKeyValuePair(tempKeyValuePair, out value);

            case Opc.Ua.PublishedVariableDataType tempPublishedVariableData:
                value = UAPublishedVariableDataUtilities.CreateFrom(tempPublishedVariableData, this);
                return null;

            // The PubSubConfiguration2 case must come before PubSubConfigurationDataType in case
            // the former derives from the latter, since the first matching case wins.
            case Opc.Ua.PubSubConfiguration2DataType tempPubSubConfigurationData2:
                return this.MakeValueFromSdkPubSubConfiguration2DataType(tempPubSubConfigurationData2, out value);

            case Opc.Ua.PubSubConfigurationDataType tempPubSubConfigurationData:
                return this.MakeValueFromSdkPubSubConfigurationDataType(tempPubSubConfigurationData, out value);

            case Opc.Ua.Range tempRange:
                // A range with low above high is still converted; only a warning is added.
                if (tempRange.Low > tempRange.High)
                {
                    var warning = UAEngineException.Create(4513, null, tempRange.Low, tempRange.High);
                    warnings.Add(warning);
                }
                value = new DataAccess.UARange(tempRange.Low, tempRange.High);
                return null;

            case Opc.Ua.ServerOnNetwork tempServerOnNetwork:
                value = UAServerOnNetworkUtilities.CreateFrom(tempServerOnNetwork);
                return null;

            case Opc.Ua.SimpleAttributeOperand tempSimpleAttributeOperand:
                value = UASimpleAttributeOperandUtilities.CreateFrom(tempSimpleAttributeOperand, this);
                return null;

            case Opc.Ua.StructureDefinition tempStructureDefinition:
                UAStructureDefinition structureDefinition;
                exception = UAStructureDefinitionUtilities.TryFromSdkStructureField(tempStructureDefinition, this, out structureDefinition);
                if (exception != null)
                    return exception;
                value = structureDefinition;
                return null;

            case Opc.Ua.StructureField tempStructureField:
                UAStructureField structureField;
                exception = UAStructureFieldUtilities.TryFromSdkStructureField(tempStructureField, this, out structureField);
                if (exception != null)
                    return exception;
                value = structureField;
                return null;

            case Opc.Ua.TimeZoneDataType tempTimeZone:
                value = new UATimeZoneData
                    {
                        DaylightSavingInOffset = tempTimeZone.DaylightSavingInOffset,
                        Offset = tempTimeZone.Offset
                    };
                return null;

            case BriviNex.EasyOpc.UA.Sdk.StructureCustomData tempCustomData:
                value = tempCustomData;
                return null;

            default:
                value = sdkEncodeable;
                return null;
        }
    }

    [CanBeNull]
    private Exception MakeValueFromSdkExpandedNodeId([NotNull] Opc.Ua.ExpandedNodeId sdkExpandedNodeId, [CanBeNull] out object value)
    {
        UANodeId nodeId;
        Exception exception = this.ConvertToNodeId(sdkExpandedNodeId, out nodeId);
        value = nodeId;
        return exception;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkExtensionObject([NotNull] Opc.Ua.ExtensionObject sdkExtensionObject, [CanBeNull] out object value, [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        // Only encodeable bodies get typed conversion; other bodies are wrapped as an EasyUA
        // extension object.
        var encodeable = sdkExtensionObject.Body as Opc.Ua.IEncodeable;
        if (encodeable != null)
            return this.MakeValueFromSdkEncodeable(encodeable, out value, out warnings);

        warnings = new List<Exception>();
        return this.MakeValueFromOtherSdkExtensionObject(sdkExtensionObject, out value);
    }

    [CanBeNull]
    private Exception MakeValueFromSdkKeyValuePair([NotNull] Opc.Ua.KeyValuePair sdkKeyValuePair, [CanBeNull] out object value)
    {
        value = null;

        Exception exception;
        UAQualifiedName key;
        // A missing key becomes the Null qualified name.
        if (sdkKeyValuePair.Key == null)
        {
            key = UAQualifiedName.Null;
        }
        else
        {
            exception = this.MakeValueFromSdkQualifiedName(sdkKeyValuePair.Key, out object converted);
            if (exception != null)
                return exception;
            key = (UAQualifiedName)converted;
        }

        Exception exception2;
        object tempValue;
        List<Exception> warnings;
        // The pair's value is converted with attribute ID 0, so no attribute-specific mapping
        // applies.
        exception2 = this.MakeValueFromSdkVariant(sdkKeyValuePair.Value, 0, out tempValue, out warnings);
        if (exception2 != null)
            return exception2;

        value = new UAKeyValuePair(key, tempValue);
        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkNodeId([NotNull] Opc.Ua.NodeId sdkNodeId, [CanBeNull] out object value)
    {
        value = null;
        Exception exception;
        UANodeId nodeId;
        exception = this.ConvertToNodeId(sdkNodeId, out nodeId);
        if (exception != null)
            return exception;

        value = nodeId;
        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkPubSubConfigurationDataType([NotNull] Opc.Ua.PubSubConfigurationDataType sdkPubSubConfigurationData, [CanBeNull] out object value)
    {
        value = UAPubSubConfigurationDataUtilities.CreateFrom(sdkPubSubConfigurationData, this);
        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkPubSubConfiguration2DataType([NotNull] Opc.Ua.PubSubConfiguration2DataType sdkPubSubConfigurationData2, [CanBeNull] out object value)
    {
        value = UAPubSubConfigurationDataUtilities.CreateFrom(sdkPubSubConfigurationData2, this);
        return null;
    }

    [CanBeNull]
    private Exception MakeValueFromSdkQualifiedName([NotNull] Opc.Ua.QualifiedName sdkQualifiedName, [CanBeNull] out object value)
    {
        value = null;
        Exception exception;
        UAQualifiedName qualifiedName;
        exception = this.ConvertToQualifiedName(sdkQualifiedName, out qualifiedName);
        if (exception != null)
            return exception;

        value = qualifiedName;
        return null;
    }

    #endregion

    #region Public Static Methods

    /// <summary>
    /// Converts the specified <i>EasyUA</i> node ID to the corresponding SDK node ID,
    /// as long as the namespace is the standard OPC-UA one, and the namespace index (a non-URI string is used as namespace)
    /// is correct.
    /// </summary>
    /// <param name="nodeId">The node ID to convert.</param>
    /// <param name="sdkNodeId">The SDK node ID (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UANodeId"/> is null before
    /// you invoke the converting method.</param>
    [CanBeNull]
    public static Exception MakeStandardSdkNodeId([NotNull] UANodeId nodeId, [CanBeNull] out Opc.Ua.NodeId sdkNodeId)
    {
        Always.RequiresNotNull(nodeId);

        if (nodeId.IsNull)
        {
            sdkNodeId = Opc.Ua.NodeId.Null;
            return null;
        }

        // Only node IDs in the standard namespace can be converted without a namespace table; they
        // always get namespace index 0.
        if (!nodeId.IsStandard)
        {
            sdkNodeId = null;
            return UAEngineException.Create(4530,
                null, nodeId);
        }

        object sdkIdentifier = MakeSdkIdentifier(nodeId.Identifier);
        sdkNodeId = new Opc.Ua.NodeId(sdkIdentifier, 0);
        return null;
    }

    /// <summary>
    /// Maps a CLR element type to the SDK type used for it; a null result means the element type is
    /// kept.
    /// </summary>
    [CanBeNull]
    private static Type ConvertTypeToSdk([NotNull] Type type)
    {
        if (type == typeof (bool))
            return type;
        if (type == typeof (sbyte))
            return type;
        if (type == typeof (byte))
            return type;
        if (type == typeof (short))
            return type;
        if (type == typeof (ushort))
            return type;
        if (type == typeof (int))
            return type;
        if (type == typeof (uint))
            return type;
        if (type == typeof (long))
            return type;
        if (type == typeof (ulong))
            return type;
        if (type == typeof (float))
            return type;
        if (type == typeof (double))
            return type;
        if (type == typeof (DateTime))
            return type;
        if (type == typeof (Guid))
            return typeof (Opc.Ua.Uuid);
        if (type == typeof (byte[]))
            return type;
        if (type == typeof (string))
            return type;
        if (type == typeof (UANodeId))
            return typeof (Opc.Ua.NodeId);
        if (type == typeof (UAStatusCode))
            return typeof (Opc.Ua.StatusCode);
        if (type == typeof (UAQualifiedName))
            return typeof (Opc.Ua.QualifiedName);
        if (type == typeof (UALocalizedText))
            return typeof (Opc.Ua.LocalizedText);
        if (type == typeof (UAExtensionObject))
            return typeof (Opc.Ua.ExtensionObject);
        if (type == typeof (UANodeClass))
            return typeof(Int32);
        return null;
    }

    [NotNull]
    private static Opc.Ua.ExpandedNodeId MakeSdkExpandedNodeId(int namespaceIndex, [CanBeNull] [ValueDomain(typeof(UANamespaceUriStringValueDomain))] string namespaceUriString, [CanBeNull] object identifier)
    {
        object sdkIdentifier = SdkIdentifierFromIdentifier(identifier);
        ushort sdkNamespaceIndex = (ushort)namespaceIndex;
        return new Opc.Ua.ExpandedNodeId(sdkIdentifier, sdkNamespaceIndex, namespaceUriString, 0);
    }

    /// <summary>
    /// An identifier of type long is narrowed to uint because the SDK node ID does not accept Int64
    /// identifiers; a value outside the uint range makes Convert throw an OverflowException.
    /// </summary>
    [CanBeNull]
    private static object MakeSdkIdentifier([CanBeNull] object identifier)
    {
        // This may be a kludge - I found that an ID of the SDK library must not be of type 'System.Int64', otherwise
        // format encoding fails at ExpandedNodeId instantiation.
        if (identifier is long)
            return Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);

        return identifier;
    }

    [NotNull]
    private static Opc.Ua.LocalizedText MakeSdkLocalizedText([NotNull] string text)
    {
        return new Opc.Ua.LocalizedText(String.Empty, text);
    }

    /// <summary>
    /// Identifiers are not allowed to be of type Int64. Converting to UInt32.
    /// </summary>
    /// <param name="identifier">The identifier.</param>
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    private static object SdkIdentifierFromIdentifier([CanBeNull] object identifier)
    {
        if (identifier is long)
            return Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);

        return identifier;
    }
    #endregion

    #region Internal Instance Methods

    /// <summary>
    /// Makes an SDK DataValue from the <see cref="UADataValue"/> provided.
    /// </summary>
    /// <param name="dataValue">The DataValue to convert from.</param>
    /// <param name="attributeId">The attribute id.</param>
    /// <param name="sdkDataValue">The SDK DataValue.</param>
    [CanBeNull]
    public Exception MakeSdkDataValue([NotNull] UADataValue dataValue, UAAttributeId attributeId, [CanBeNull] out Opc.Ua.DataValue sdkDataValue)
    {
        Always.RequiresNotNull(dataValue);

        sdkDataValue = null;

        Exception exception;
        Opc.Ua.Variant sdkVariant;
        exception = this.MakeSdkVariant(dataValue.Value, (UInt32)attributeId, out sdkVariant);
        if (exception != null)
            return exception;

        var sdkStatusCode = UAStatusCodeUtilities.ToStatusCode(dataValue.StatusCode);

        sdkDataValue = new Opc.Ua.DataValue(sdkVariant, sdkStatusCode, dataValue.SourceTimestamp, dataValue.ServerTimestamp)
        {
            ServerPicoseconds = (ushort)(dataValue.ServerPicoseconds / 10),
            SourcePicoseconds = (ushort)(dataValue.SourcePicoseconds / 10)
        };

        return null;
    }

    /// <summary>
    /// Converts the specified <i>EasyUA</i> node ID to the corresponding SDK
    /// <see cref="Opc.Ua.ExpandedNodeId"/>.
    /// </summary>
    /// <param name="nodeId">The node ID to convert.</param>
    /// <param name="sdkExpandedNodeId">The SDK expanded node ID (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UANodeId"/> is null before
    /// you invoke the converting method.</param>
    [CanBeNull]
    public Exception MakeSdkExpandedNodeId([NotNull] UANodeId nodeId, [CanBeNull] out Opc.Ua.ExpandedNodeId sdkExpandedNodeId)
    {
        Always.RequiresNotNull(nodeId);

        if (nodeId.IsNull)
        {
            sdkExpandedNodeId = Opc.Ua.ExpandedNodeId.Null;
            return null;
        }

        // The standard OPC UA namespace URI is dropped so the expanded node ID relies on its index
        // only.
        var tempNamespaceUriString = nodeId.NamespaceUriString == "http://opcfoundation.org/UA/" ? null : nodeId.NamespaceUriString;
        var sdkTempExpandedNodeId = MakeSdkExpandedNodeId(nodeId.NamespaceIndex, tempNamespaceUriString, nodeId.Identifier);
        // The SDK yields a null expanded node ID when the identifier could not be used, which is
        // reported as an error with the node ID type.
        if (sdkTempExpandedNodeId.IsNull)
        {
            sdkExpandedNodeId = null;
            return UAEngineException.Create(4529, null, nodeId.NodeIdType);
        }

        sdkExpandedNodeId = sdkTempExpandedNodeId;
        return null;
    }

    /// <summary>
    /// Makes an SDK Variant from the value provided.
    /// </summary>
    /// <param name="value">The value to convert from.</param>
    /// <param name="type">Type to convert to.</param>
    /// <param name="sdkVariant">The SDK variant.</param>
    [CanBeNull]
    public Exception MakeSdkVariant([CanBeNull] object value, [CanBeNull] Type type, out Opc.Ua.Variant sdkVariant)
    {
        object sdkValue;
        List<Exception> warnings;
        // The value is converted without a built-in type hint, so strings never become localized
        // text here.
        var exception = this.ConvertValueToSdk(value, UABuiltInType.Null, out sdkValue, out warnings);
        if (exception != null)
        {
            sdkVariant = default;
            return exception;
        }

        object convertedValue = sdkValue;
        if (type != null)
        {
            // The optional type coerces the converted value before it is wrapped.
            exception = ObjectUtilities.TryChangeType(sdkValue, type, out convertedValue);
            if (exception != null)
            {
                sdkVariant = default;
                return exception;
            }
        }

        // The Variant constructor throws for unsupported value types, so its exception is caught
        // and returned.
        try
        {
            sdkVariant = new Opc.Ua.Variant(convertedValue);
            return null;
        }
        catch (Exception exception2)
        {
            sdkVariant = default;
            return exception2;
        }
    }

    /// <summary>
    /// Resolves the specified <i>EasyUA</i> node ID to the corresponding SDK node ID.
    /// </summary>
    /// <remarks>
    /// Is not able to resolve a node ID with NamespaceUriString if there is no corresponding index in the SDK namespace
    /// table of the session (e.g. with a server with no such node).
    /// </remarks>
    /// <param name="nodeId">The node ID to convert.</param>
    /// <param name="sdkNodeId">The SDK node ID (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UANodeId"/> is null before
    /// you invoke the converting method.</param>
    /// <seealso cref="MakeSdkExpandedNodeId(UANodeId, out Opc.Ua.ExpandedNodeId)"/>
    [CanBeNull]
    public Exception ResolveNodeId([NotNull] UANodeId nodeId, [CanBeNull] out Opc.Ua.NodeId sdkNodeId)
    {
        Always.RequiresNotNull(nodeId);

        if (nodeId.IsNull)
        {
            sdkNodeId = Opc.Ua.NodeId.Null;
            return null;
        }

        sdkNodeId = null;

        object sdkIdentifier = MakeSdkIdentifier(nodeId.Identifier);
        Opc.Ua.NodeId sdkTempNodeId = null;
        Exception exception = null;
        // A namespace URI is resolved through the session's namespace table, and resolution fails
        // if the URI is not in the table. Standard or URI-less node IDs use their stored index
        // directly.
        if (nodeId != null && nodeId.HasNamespaceUriString && !nodeId.IsStandard)
        {
            exception = this.PerformWithSdkNamespaceUris((Opc.Ua.NamespaceTable table) =>
            {
                try
                {
                    sdkTempNodeId = Opc.Ua.NodeId.Create(sdkIdentifier, nodeId.NamespaceUriString, table);
                }
                catch (Exception exception2)
                {
                    return exception2;
                }
                return null;
            });
        }
        else
        {
            sdkTempNodeId = new Opc.Ua.NodeId(sdkIdentifier, (ushort) nodeId.NamespaceIndex);
        }
        if (exception != null)
            return exception;

        sdkNodeId = sdkTempNodeId;
        return null;
    }

    [CanBeNull]
    internal Exception ConvertValueToSdk([CanBeNull] object value, UABuiltInType builtInTypeHint, [CanBeNull] out object sdkValue, [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        warnings = new List<Exception>();
        sdkValue = null;

        // A null value stays null, except that a localized text hint gives a localized text with
        // null text.
        if (value == null)
        {
            if (builtInTypeHint == UABuiltInType.LocalizedText)
                sdkValue = new Opc.Ua.LocalizedText((string)null);
            return null;
        }

        Type type = value.GetType();
        if (type.IsArray)
        {
            var array = (Array)value;
            Type elementType = type.GetElementType() ?? typeof(object);
            TypeCode elementTypeCode = Type.GetTypeCode(elementType);
            Type sdkElementType = ConvertTypeToSdk(elementType) ?? elementType;
            // Arrays of primitive element types that the SDK accepts as they are pass through
            // without copying; all others are converted element by element.
            if (elementTypeCode != TypeCode.Object && sdkElementType == elementType)
            {
                sdkValue = value;
            }
            else
            {
                Exception arrayException;
                Array sdkArray;
                arrayException = array.ConvertAllWithWarnings<object, object>(
                    (object elementInput, out object elementOutput, out List<Exception> elementWarnings) =>
                        this.ConvertAndCheckValueToSdk(elementInput, builtInTypeHint, out elementOutput, out elementWarnings),
                    sdkElementType,
                    (firstWarning, warningCount) => UAEngineException.Create(4510, firstWarning, warningCount),
                    out sdkArray, out warnings);
                if (arrayException != null)
                    return arrayException;

                sdkValue = sdkArray;
            }
            return null;
        }

        Exception exception;
        switch (value)
        {
            case string tempString:
                if (builtInTypeHint == UABuiltInType.LocalizedText)
                {
                    sdkValue = new Opc.Ua.LocalizedText(tempString);
                    return null;
                }
                break;

            // Access levels break to the end of the switch, where sdkValue is reset to the
            // original value; the byte assigned here is not what is returned.
            case UAAccessLevels tempAccessLevels:
                sdkValue = (byte)tempAccessLevels;
                break;

            case UALocalizedText tempLocalizedText:
                sdkValue = MakeSdkLocalizedText(tempLocalizedText.Text);
                return null;

            case UAExtensionObject tempExtensionObject:
                Opc.Ua.ExpandedNodeId sdkDataTypeEncodingId;
                exception = this.MakeSdkExpandedNodeId(tempExtensionObject.DataTypeEncodingId, out sdkDataTypeEncodingId);
                if (exception != null)
                    return exception;
                sdkValue = new Opc.Ua.ExtensionObject(sdkDataTypeEncodingId, tempExtensionObject.Body);
                return null;

            case UANodeClass tempNodeClass:
                sdkValue = (int)tempNodeClass;
                return null;

            case UANodeId tempNodeId:
                if (builtInTypeHint == UABuiltInType.ExpandedNodeId)
                {
                    Opc.Ua.ExpandedNodeId sdkExpandedNodeId;
                    exception = this.MakeSdkExpandedNodeId(tempNodeId, out sdkExpandedNodeId);
                    if (exception != null)
                        return exception;
                    sdkValue = sdkExpandedNodeId;
                    return null;
                }
                Opc.Ua.NodeId sdkNodeId;
                exception = this.ResolveNodeId(tempNodeId, out sdkNodeId);
                if (exception != null)
                    return exception;
                sdkValue = sdkNodeId;
                return null;

            case UAQualifiedName tempQualifiedName:
                Opc.Ua.QualifiedName sdkQualifiedName;
                exception = this.ResolveQualifiedName(tempQualifiedName, out sdkQualifiedName);
                if (exception != null)
                    return exception;
                sdkValue = sdkQualifiedName;
                return null;

            case UAStatusCode tempStatusCode:
                sdkValue = UAStatusCodeUtilities.ToStatusCode(tempStatusCode);
                return null;

            case Guid tempGuid:
                sdkValue = new Opc.Ua.Uuid(tempGuid);
                return null;

            case Gds.UAApplicationRecordDataType tempApplicationRecord:
                Opc.Ua.Gds.ApplicationRecordDataType sdkApplicationRecord;
                exception = this.MakeSdkApplicationRecordDataType(tempApplicationRecord, out sdkApplicationRecord);
                if (exception != null)
                    return exception;
                sdkValue = sdkApplicationRecord;
                return null;

            case DataAccess.UAEUInformation tempEuInformation:
                sdkValue = new Opc.Ua.EUInformation
                {
                    NamespaceUri = tempEuInformation.NamespaceUriString,
                    UnitId = tempEuInformation.UnitId,
                    DisplayName = (Opc.Ua.LocalizedText)tempEuInformation.DisplayName,
                    Description = (Opc.Ua.LocalizedText)tempEuInformation.Description
                };
                return null;

            case DataAccess.UARange tempRange:
                // The SDK Range constructor takes high first, then low.
                sdkValue = new Opc.Ua.Range(tempRange.High, tempRange.Low);
                return null;

            case UARolePermissions tempRolePermissions:
                Opc.Ua.NodeId sdkRoleId;
                exception = this.ResolveNodeId(tempRolePermissions.RoleId, out sdkRoleId);
                if (exception != null)
                    return exception;
                uint sdkPermissions = (uint)tempRolePermissions.Permissions;
                sdkValue = new Opc.Ua.RolePermissionType
                {
                    RoleId = sdkRoleId,
                    Permissions = sdkPermissions
                };
                return null;
        }

        sdkValue = value;
        return null;
    }

    /// <summary>
    /// Resolves the specified <i>EasyUA</i> qualified name to the corresponding SDK qualified name.
    /// </summary>
    /// <remarks>
    /// Is not able to resolve a qualified name with NamespaceUriString if there is no corresponding index in the SDK namespace
    /// table of the session.
    /// </remarks>
    /// <param name="qualifiedName">The qualified name to convert.</param>
    /// <param name="sdkQualifiedName">The SDK qualified name (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UAQualifiedName"/> is null before
    /// you invoke the converting method.</param>
    [CanBeNull]
    internal Exception ResolveQualifiedName([NotNull] UAQualifiedName qualifiedName, [CanBeNull] out Opc.Ua.QualifiedName sdkQualifiedName)
    {
        string namespaceUri;

        if (qualifiedName.IsNull)
        {
            sdkQualifiedName = Opc.Ua.QualifiedName.Null;
            return null;
        }

        sdkQualifiedName = null;

        string name = qualifiedName.Name;
        Opc.Ua.QualifiedName sdkTempQualifiedName = null;
        Exception exception;
        // A namespace URI that is not standard is looked up in the session's namespace table;
        // otherwise the stored namespace index is used directly.
        if (qualifiedName != null && qualifiedName.HasNamespaceUriString && !qualifiedName.IsStandard)
        {
            namespaceUri = qualifiedName.NamespaceUriString;
            exception = this.PerformWithSdkNamespaceUris((Opc.Ua.NamespaceTable table) =>
            {
                try
                {
                    sdkTempQualifiedName = Opc.Ua.QualifiedName.Create(name, namespaceUri, table);
                }
                catch (Exception exception2)
                {
                    return exception2;
                }
                return null;
            });
        }
        else
        {
            sdkTempQualifiedName = new Opc.Ua.QualifiedName(name, (ushort) qualifiedName.NamespaceIndex);
            exception = null;
        }
        if (exception != null)
            return exception;

        sdkQualifiedName = sdkTempQualifiedName;
        return null;
    }

    /// <summary>
    /// Resolves the specified <i>EasyUA</i> qualified name collection to the corresponding SDK qualified name collection.
    /// </summary>
    /// <param name="qualifiedNameCollection">The qualified name collection to convert.</param>
    /// <param name="sdkQualifiedNameCollection">The SDK qualified name collection (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UAQualifiedNameCollection"/> is null before
    /// you invoke the converting method.</param>
    [CanBeNull]
    internal Exception ResolveQualifiedNameCollection([NotNull] [ItemNotNull] UAQualifiedNameCollection qualifiedNameCollection, [CanBeNull] [ItemCanBeNull] out Opc.Ua.QualifiedNameCollection sdkQualifiedNameCollection)
    {
        sdkQualifiedNameCollection = null;
        var sdkTempQualifiedNameCollection = new Opc.Ua.QualifiedNameCollection();
        foreach (UAQualifiedName qualifiedName in qualifiedNameCollection)
        {
            Exception exception;
            Opc.Ua.QualifiedName sdkQualifiedName;
            exception = this.ResolveQualifiedName(qualifiedName, out sdkQualifiedName);
            if (exception != null)
                return exception;

            sdkTempQualifiedNameCollection.Add(sdkQualifiedName);
        }
        sdkQualifiedNameCollection = sdkTempQualifiedNameCollection;
        return null;
    }

    /// <summary>
    /// Resolves the specified <i>EasyUA</i> browse path element collection to the corresponding SDK relative path.
    /// </summary>
    /// <param name="browsePathElementCollection">The browse path element collection to convert.</param>
    /// <param name="sdkRelativePath">The SDK relative path (an output argument). There is no guarantee for it being non-null
    /// even if the method succeeded. To handle such situations, check if the <see cref="UABrowsePathElementCollection"/> is null before
    /// you invoke the converting method.</param>
    [CanBeNull]
    internal Exception ResolveRelativePath([NotNull] [ItemNotNull] UABrowsePathElementCollection browsePathElementCollection, [CanBeNull] out Opc.Ua.RelativePath sdkRelativePath)
    {
        sdkRelativePath = null;
        var sdkTempRelativePath = new Opc.Ua.RelativePath();
        Opc.Ua.RelativePathElementCollection elements = sdkTempRelativePath.Elements;
        foreach (UABrowsePathElement element in browsePathElementCollection)
        {
            var referenceTypeId = element.ReferenceTypeId;
            Exception exception;
            Opc.Ua.NodeId sdkReferenceTypeId;
            exception = this.ResolveNodeId(referenceTypeId, out sdkReferenceTypeId);
            if (exception != null)
                return exception;

            var tempTargetName = element.TargetName;
            Exception exception2;
            Opc.Ua.QualifiedName targetName;
            exception2 = this.ResolveQualifiedName(tempTargetName, out targetName);
            if (exception2 != null)
                return exception2;

            var sdkRelativePathElement = new Opc.Ua.RelativePathElement
            {
                IncludeSubtypes = element.IncludeSubtypes,
                IsInverse = element.ReferenceIsInverse,
                ReferenceTypeId = sdkReferenceTypeId,
                TargetName = targetName
            };
            elements.Add(sdkRelativePathElement);
        }
        sdkRelativePath = sdkTempRelativePath;
        return null;
    }

    #endregion


    #region Private Instance Methods

    [CanBeNull]
    private Exception ConvertAndCheckValueToSdk([CanBeNull] object value, UABuiltInType builtInTypeHint, [CanBeNull] out object sdkValue, [NotNull] [ItemNotNull] out List<Exception> warnings)
    {
        return this.ConvertValueToSdk(value, builtInTypeHint, out sdkValue, out warnings);
    }

    [CanBeNull]
    private Exception MakeSdkApplicationRecordDataType([NotNull] Gds.UAApplicationRecordDataType applicationRecord, [CanBeNull] out Opc.Ua.Gds.ApplicationRecordDataType sdkApplicationRecord)
    {
        sdkApplicationRecord = null;

        Exception exception;
        Opc.Ua.NodeId sdkApplicationId;
        exception = this.ResolveNodeId(applicationRecord.ApplicationId, out sdkApplicationId);
        if (exception != null)
            return exception;

        // The single application name is sent with an empty locale.
        var sdkApplicationNames = new Opc.Ua.LocalizedTextCollection(new[] { MakeSdkLocalizedText(applicationRecord.ApplicationName) });

        sdkApplicationRecord = new Opc.Ua.Gds.ApplicationRecordDataType
        {
            ApplicationId = sdkApplicationId,
            ApplicationNames = sdkApplicationNames,
            ApplicationType = applicationRecord.ApplicationType.ToSdkApplicationType(),
            ApplicationUri = applicationRecord.ApplicationUriString,
            DiscoveryUrls = new Opc.Ua.StringCollection(applicationRecord.DiscoveryUriStrings),
            ProductUri = applicationRecord.ProductUriString,
            ServerCapabilities = new Opc.Ua.StringCollection(applicationRecord.ServerCapabilities)
        };
        return null;
    }

    [CanBeNull]
    private Exception MakeSdkVariant([CanBeNull] object value, UInt32 sdkAttributeId, out Opc.Ua.Variant sdkVariant)
    {
        // The attribute ID supplies a type hint; for value-like attributes, whose built-in type is
        // Variant, no type is forced.
        Opc.Ua.BuiltInType sdkHintBuiltInType = Opc.Ua.Attributes.GetBuiltInType(sdkAttributeId);
        Type type = null;
        if (sdkHintBuiltInType != Opc.Ua.BuiltInType.Variant)
        {
            const int ValueRankArray = 1;
            // ArrayDimensions is the only attribute given a one-dimensional value rank; all others
            // are treated as scalars.
            int sdkHintValueRank = sdkAttributeId == Opc.Ua.Attributes.ArrayDimensions ? ValueRankArray : Opc.Ua.ValueRanks.Scalar;
            type = Opc.Ua.TypeInfo.GetSystemType(sdkHintBuiltInType, sdkHintValueRank);
        }

        return this.MakeSdkVariant(value, type, out sdkVariant);
    }
    #endregion
}
