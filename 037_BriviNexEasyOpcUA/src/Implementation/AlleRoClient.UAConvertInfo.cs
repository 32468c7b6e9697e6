using System;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel.Toolkit;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Implementation
{


#region Part "UAConvertInfo"

/// <summary>
/// Data structure describing the result of conversion information from a structured to a native al structure.
/// </summary>
internal sealed class UAConvertInfo<TDataValue>: UAConvertInfoBase
    where TDataValue: UADataValue
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="attributeId">Attribute identifier.</param>
    /// <param name="dataValue">Data value.</param>
    public UAConvertInfo([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] TDataValue dataValue):
        base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            attributeId)
    {
        // The constructor does not check dataValue for null. The invariant below requires it, and
        // the delegating constructor checks it before getting here.
        _dataValue = dataValue;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataValue">Data value.</param>
    public UAConvertInfo([NotNull] TDataValue dataValue):
        this(UAEndpointDescriptor.Null, UANodeDescriptor.Null, UAAttributeId.None, Check.PassThroughNonNull(dataValue, nameof(dataValue)))
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Converted value.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public TDataValue DataValue
    {
        // The property is marked NotNull, but the setter does not check its value.
        get
        {
            return _dataValue;
        }
        set
        {
            _dataValue = value;
        }
    }

    /// <summary>
    /// Cloning is unsupported, and calling it always throws.
    /// </summary>
    public override object Clone()
    {
        throw new NotSupportedException().SetErrorId("BriviNex.{88437F2F}");
    }

    #endregion

    #region Class invariant

    /// <summary>
    /// Class invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Checked by the invariant infrastructure, which calls this method implicitly.
        Invariant.Require(_dataValue != null);
    }

    #endregion

    #region Fields

    /// <summary>
    /// Hidden from the debugger; its value is shown through the DataValue property instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    TDataValue _dataValue;

    #endregion
}

#endregion // UAConvertInfo


#region Part "UAConvertInfoBase"

/// <summary>
/// Base class for data structures describing the result of conversion information from a structured to a native al structure.
/// </summary>
[Designable(false)] // as it has constructor parameter(s) that cannot be managed from a visual designer
[InheritTesters(false)]
internal abstract class UAConvertInfoBase: UAModelNodeDescriptor
{
    /// <summary>
    /// Redeclared as abstract so that every concrete convert info must decide its own cloning; both
    /// subclasses shown throw.
    /// </summary>
    public abstract override object Clone();

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="attributeId">Attribute identifier.</param>
    protected UAConvertInfoBase([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId):
        base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // The attribute id is not validated. The short constructors of the subclasses pass
        // UAAttributeId.None, together with the Null endpoint and node descriptors.
        AttributeId = attributeId;
    }

    /// <summary>
    /// Attribute identifier.
    /// </summary>
    [PropertyBehavior(true)]
    public UAAttributeId AttributeId { get; set; }
}

#endregion // UAConvertInfoBase


#region Part "UAConvertValueInfo"

/// <summary>
/// Data structure describing the result of conversion information from a structured to a native al value.
/// </summary>
internal sealed class UAConvertValueInfo: UAConvertInfoBase
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor.</param>
    /// <param name="nodeDescriptor">Node descriptor.</param>
    /// <param name="attributeId">Attribute identifier.</param>
    /// <param name="value">Value.</param>
    public UAConvertValueInfo([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [CanBeNull] object value):
        base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId)
    {
        // Null is a legal converted value, unlike DataValue in the generic variant.
        Value = value;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">Value.</param>
    public UAConvertValueInfo([CanBeNull] object value): this(UAEndpointDescriptor.Null, UANodeDescriptor.Null, UAAttributeId.None, value)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Converted value.
    /// </summary>
    [CanBeNull]
    [PropertyBehavior(true)]
    public object Value { get; set; }

    #endregion

    /// <summary>
    /// Cloning is unsupported, and calling it always throws.
    /// </summary>
    public override object Clone()
    {
        throw new NotSupportedException().SetErrorId("BriviNex.{9BC9B1E5}");
    }
}

#endregion // UAConvertValueInfo


#region Part "UAEncodedFile"

/// <summary>
/// Data type for OPC-UA encoded file.
/// </summary>
[DisplayName("OPC-UA Encoded File")]
internal class UAEncodedFile<TBody>: UAHeaderDataTypeSchema
    where TBody: class
{
    // Constructors
    public UAEncodedFile()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="namespaceArray">Array of namespaces.</param>
    /// <param name="body">Body.</param>
    public UAEncodedFile([ItemNotNull] [NotNull] string[] namespaceArray, [CanBeNull] TBody body): base(
        Check.PassThroughAllNonNull(namespaceArray, nameof(namespaceArray))
    )
    {
        // The file header and the schema location keep their field initializers: an empty
        // dictionary and an empty string.
        Body = body;
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public UAEncodedFile([NotNull] UAEncodedFile<TBody> uaEncodedFile): base(
        Check.PassThroughNonNull(uaEncodedFile, nameof(uaEncodedFile))
    )
    {
        // The body is cloned with WeakClone and the header is copied into a new dictionary, so
        // changes to the copy's header do not reach the source.
        Body = ObjectUtilities.WeakClone(uaEncodedFile.Body);
        _fileHeader = new UAKeyValueDictionary(uaEncodedFile.FileHeader);
        _schemaLocationUriString = uaEncodedFile.SchemaLocationUriString;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="headerDataTypeSchema">Data type schema header upon which to construct.</param>
    /// <param name="body">Body.</param>
    public UAEncodedFile([NotNull] UAHeaderDataTypeSchema headerDataTypeSchema, [CanBeNull] TBody body): base(
        Check.PassThroughNonNull(headerDataTypeSchema, nameof(headerDataTypeSchema)))
    {
        // This constructor copies only the schema header part; the file header and the schema
        // location stay at their defaults.
        Body = body;
    }

    /// <summary>
    /// Constructor that makes a copy of the SDK binary file data passed to it.
    /// </summary>
    public UAEncodedFile([NotNull] Opc.Ua.UABinaryFileDataType sdkBinaryFileData, [NotNull] UAKeyValueDictionary fileHeader, [CanBeNull] TBody body): base(
        Check.PassThroughNonNull(sdkBinaryFileData, nameof(sdkBinaryFileData)))
    {
        // The header dictionary is stored by reference, not copied.
        _fileHeader = fileHeader;
        Body = body;
        // A null SchemaLocation from the SDK is normalized to an empty string to keep the non-null
        // invariant.
        _schemaLocationUriString = sdkBinaryFileData.SchemaLocation ?? string.Empty;
    }

    /// <summary>
    /// Compares two instances for equality.
    /// </summary>
    public static bool operator ==([CanBeNull] UAEncodedFile<TBody> left, [CanBeNull] UAEncodedFile<TBody> right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two instances for inequality.
    /// </summary>
    public static bool operator !=([CanBeNull] UAEncodedFile<TBody> left, [CanBeNull] UAEncodedFile<TBody> right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Read order: decode the extension object, check that it holds binary file data, convert the
    /// header, convert the body, then type-check the body. Each failure returns a failed result
    /// instead of throwing.
    /// </summary>
    [NotNull]
    public static ValueResult<UAEncodedFile<TBody>> ReadFromStream([NotNull] UAEngine engine, [NotNull] System.IO.Stream stream)
    {
        // Deserialize fully to SDK "binary file" data type
        var anException1 = engine.BinaryReadSdkExtensionObject(stream, out var extensionObject);
        if (anException1 != null)
            return ValueResult.Failure<UAEncodedFile<TBody>>(anException1);

        // This also rejects a null body or a body of another SDK type, not only a null structure.
        if (extensionObject.Body is not Opc.Ua.UABinaryFileDataType aUABinaryFileDataType)
        {
            return ValueResult.Failure<UAEncodedFile<TBody>>(new CustomException("The OPC-UA Binary encoded file structure is null.")
                .SetErrorId("BriviNex.{FE19E960}"));
        }

        // Convert the namespace table of the schema into an EasyOPC namespace table
        var aMemoryConverter = new UAMemoryConverter(aUABinaryFileDataType);

        // Get the file header
        var aNamespaceTable = aUABinaryFileDataType.GetNamespaceTable();
        // The header conversion is relaxed and returns no error, so header problems do not fail
        // the read.
        var aFileHeader = new UAKeyValueDictionary();
        aMemoryConverter.ConvertSdkKeyValuePairCollectionRelaxed(aUABinaryFileDataType.FileHeader, aNamespaceTable, aFileHeader);

        // Convert the body
        var anException2 = aMemoryConverter.MakeValueFromSdkVariant(aUABinaryFileDataType.Body, UAAttributeId.None,
            out var aDataValue, out var exceptionList);
        // The exceptionList output is not examined; only the returned exception fails the read.
        if (anException2 != null)
            return ValueResult.Failure<UAEncodedFile<TBody>>(anException2);

        // Perform the cast
        var body = aDataValue as TBody;
        // A null converted body is accepted and gives a file with a null Body; only a non-null
        // value of the wrong type is rejected.
        if (aDataValue != null && body == null)
        {
            return ValueResult.Failure<UAEncodedFile<TBody>>(new CustomException("The OPC-UA Binary encoded file converted body is not a \"" + typeof(TBody) + "\", but rather a \"" + aDataValue.GetType() + "\": " + aDataValue + ".")
                .SetErrorId("BriviNex.{A2380B46}"));
        }

        // Done, create the final encoded file object
        return ValueResult.Success(new UAEncodedFile<TBody>(aUABinaryFileDataType, aFileHeader, body));
    }

    #region Properties

    /// <summary>
    /// The body of the file.
    /// </summary>
    [DefaultValue(null)]
    [Description("The body of the file.")]
    [DisplayName("Body")]
    [CanBeNull]
    [PropertyBehavior(true)]
    public TBody Body { get; set; }

    /// <summary>
    /// The file specific header.
    /// </summary>
    [Description("The file specific header.")]
    [DisplayName("File Header")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public UAKeyValueDictionary FileHeader
    {
        // The setter rejects null, so the field always holds a dictionary.
        get
        {
            return _fileHeader;
        }
        set
        {
            _fileHeader = Check.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Reference to a file that contains the data type schema header for the content of the file.
    /// </summary>
    /// <value>
    /// The default value is the empty string.
    /// </value>
    [DefaultValue("")]
    [Description("Reference to a file that contains the data type schema header for the content of the file.")]
    [DisplayName("Schema Location URI String")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string SchemaLocationUriString
    {
        // Never null; the setter rejects null and every constructor assigns a non-null string or
        // leaves the empty-string default.
        get
        {
            return _schemaLocationUriString;
        }

        set
        {
            _schemaLocationUriString = Check.PassThroughNonNull(value, nameof(value));
        }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Instances of different concrete types are never equal, even when one derives from the other.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != this.GetType())
            return false;

        return Equals((UAEncodedFile<TBody>) obj);
    }

    /// <summary>
    /// Mixes the base hash with the body hash; for example, with a null body the result is base
    /// hash times 397. The header and the schema location are left out, which is allowed because
    /// equal objects still hash equally.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return (base.GetHashCode() * 397) ^ (Body == null ? 0 : EqualityComparer<TBody>.Default.GetHashCode(Body));
        }
    }

    /// <summary>
    /// Clone goes through the copy constructor, so it is only as deep as WeakClone makes the body.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    /// <summary>
    /// Compares the schema header (through base), the file header, the schema location and the
    /// body. The body uses the default equality of TBody.
    /// </summary>
    protected bool Equals([NotNull] UAEncodedFile<TBody> other)
    {
        return base.Equals(other) && _fileHeader.Equals(other._fileHeader) && string.Equals(_schemaLocationUriString, other._schemaLocationUriString) && EqualityComparer<TBody>.Default.Equals(Body, other.Body);
    }

    [NotNull]
    private UAEncodedFile<TBody> DeepClone()
    {
        return new UAEncodedFile<TBody>(this);
    }

    #region Helpers for the designer

    /// <summary>
    /// Found by name by the designer to reset the header; it clears the existing dictionary instead
    /// of replacing it.
    /// </summary>
    private void ResetFileHeader()
    {
        FileHeader.Clear();
    }

    /// <summary>
    /// Found by name by the designer: an empty header is not serialized.
    /// </summary>
    private bool ShouldSerializeFileHeader()
    {
        return FileHeader.Count != 0;
    }

    #endregion

    #region Class invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Invariant.Require(_schemaLocationUriString != null);
        Invariant.Require(_fileHeader != null);
    }

    #endregion

    #region Fields

    /// File specific header.
    [NotNull]
    UAKeyValueDictionary _fileHeader = new();

    /// <summary>
    /// Reference to a file that contains the data type schema header for the content of the file.
    /// </summary>
    [NotNull]
    string _schemaLocationUriString = "";

    #endregion
}

#endregion // UAEncodedFile


#region Part "UACertificateAcceptancePolicyConverter"

/// Type converter for the 'UACertificateAcceptancePolicy' class.
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UACertificateAcceptancePolicyConverter: ExpandableObjectConverter
{
    /// <summary>
    /// Declaring InstanceDescriptor support lets designer code generation ask ConvertTo for a
    /// constructor call.
    /// </summary>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // An empty string is converted to a default policy; any other input goes to the base
        // converter.
        if (value is string aString)
        {
            if (aString == "")
                return new UACertificateAcceptancePolicy();
        }

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Null is allowed here; any non-null value of another type throws ArgumentException.
    /// </summary>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        // Discriminate type
        if (value != null && value is not UACertificateAcceptancePolicy)
            throw new ArgumentException("The value passed to a type converter is not a " + nameof(UACertificateAcceptancePolicy) + ", but a '" + value.GetType() + "'.", nameof(value)).SetErrorId("BriviNex.{536F5F3C}");

        // For "instance descriptor", only way how to generate code with a parameter-less constructor is to use an empty-constructor wrapper and call the getter on the "designer level"...
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            // For a null value an empty string is returned, not an InstanceDescriptor.
            if (value == null)
                return string.Empty;
            // ReSharper disable once AssignNullToNotNullAttribute
            return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UACertificateAcceptancePolicy).GetConstructor(Type.EmptyTypes), null, false);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}

#endregion


#region Part "UADataChangeFilterConverter"

/// Type converter for the `UADataChangeFilter` class.
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UADataChangeFilterConverter: ExpandableObjectConverter
{
    /// <summary>
    /// Declaring InstanceDescriptor support lets designer code generation ask ConvertTo for a
    /// constructor call.
    /// </summary>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // An empty string is converted to a default filter; any other input goes to the base
        // converter.
        if (value is string aString)
        {
            if (aString == "")
                return new UADataChangeFilter();
        }

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Null is allowed here; any non-null value of another type throws ArgumentException.
    /// </summary>
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        // Discriminate type
        if (value != null && value is not UADataChangeFilter)
            throw new ArgumentException("The value passed to a type converter is not a " + nameof(UADataChangeFilter) + ", but a '" + value.GetType() + "'.", nameof(value)).SetErrorId("BriviNex.{832C5AAC}");

        // For "instance descriptor", only way how to generate code with a parameter-less constructor is to use an empty-constructor wrapper and call the getter on the "designer level"...
        if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        {
            // For a null value an empty string is returned, not an InstanceDescriptor.
            if (value == null)
                return string.Empty;
            // The descriptor names only the parameterless constructor and is marked incomplete, so
            // the designer must still emit the property settings.
            return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(UADataChangeFilter).GetConstructor(Type.EmptyTypes), null, false);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}

#endregion

}
