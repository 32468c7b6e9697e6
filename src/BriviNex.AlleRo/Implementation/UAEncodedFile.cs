/*
 * Holds an OPC UA binary encoded file: the header data type schema inherited from
 * UAHeaderDataTypeSchema, a key/value file header, a schema location string and a body of type
 * TBody. ReadFromStream decodes an ExtensionObject through the engine and requires its body to be
 * a UABinaryFileDataType. It then converts the file header and body variant with a
 * UAMemoryConverter, checks that the body is a TBody and builds the result with CreateFrom. Equals
 * and == compare the base schema plus all three added members, GetHashCode mixes only the base
 * hash and Body, and Clone goes through the copy constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

/// <summary>
/// OPC-UA Encoded File.
/// </summary>
[DisplayName("OPC-UA Encoded File")]
internal class UAEncodedFile<TBody>: UAHeaderDataTypeSchema
    where TBody: class
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public UAEncodedFile()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAEncodedFile([NotNull]
                         [ItemNotNull]
                         string[] namespaceArray, TBody? body)
        : base(Check.PassThroughAllNonNull(namespaceArray, nameof(namespaceArray)))
    {
        // The file header and schema location keep their field defaults, an empty dictionary and
        // an empty string.
        Body = body;
    }

    /// <summary>
    /// Constructor from another object.
    /// </summary>
    /// <param name="uaEncodedFile">Object to copy from.</param>
    public UAEncodedFile([NotNull] UAEncodedFile<TBody> uaEncodedFile)
        : base(Check.PassThroughNonNull(uaEncodedFile, nameof(uaEncodedFile)))
    {
        // The body goes through ObjectUtilities.WeakClone and the header into a new dictionary
        // built from the source's, so the copy does not hold the source's header instance; the
        // string is immutable and can be shared.
        Body = ObjectUtilities.WeakClone(uaEncodedFile.Body);
        _fileHeader = new UAKeyValueDictionary(uaEncodedFile.FileHeader);
        _schemaLocationUriString = uaEncodedFile.SchemaLocationUriString;
    }

    /// <summary>
    /// Constructor that accepts a data type schema header object.
    /// </summary>
    /// <param name="headerDataTypeSchema"></param>
    /// <param name="body"></param>
    public UAEncodedFile([NotNull]UAHeaderDataTypeSchema headerDataTypeSchema, TBody? body)
        : base(Check.PassThroughNonNull(headerDataTypeSchema, nameof(headerDataTypeSchema)))
    {
        // Only the schema header comes from the argument; file header and schema location keep
        // their defaults.
        Body = body;
    }

    /// <summary>
    /// The static object.Equals returns true for the same reference or two nulls, false when only
    /// one side is null, and otherwise calls the Equals override below.
    /// </summary>
    public static bool operator ==(UAEncodedFile<TBody>? left, UAEncodedFile<TBody>? right)
    {
        return Equals(left, right);
    }

    public static bool operator !=(UAEncodedFile<TBody>? left, UAEncodedFile<TBody>? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Body of the file.
    /// </summary>
    [Description("The body of the file.")]
    [DefaultValue(null)]
    [DisplayName("Body")]
    [PropertyBehavior(true)]
    public TBody? Body { get; set; }

    /// <summary>
    /// The setter rejects null, so together with the field initializer the header is never null.
    /// </summary>
    [Description("The file specific header.")]
    [DisplayName("File Header")]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public UAKeyValueDictionary FileHeader
    {
        get
        {
            return _fileHeader;
        }
        set
        {
            _fileHeader = Check.PassThroughNonNull(value, nameof(value));
        }
    }

    [Description("Reference to a file that contains the data type schema header for the content of the file.")]
    [DefaultValue("")]
    [DisplayName("Schema Location URI String")]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public string SchemaLocationUriString
    {
        get
        {
            return _schemaLocationUriString;
        }
        set
        {
            _schemaLocationUriString = Check.PassThroughNonNull(value, nameof(value));
        }
    }

    /// <summary>
    /// The runtime types must match exactly, so instances of different types are never equal even
    /// with equal members.
    /// </summary>
    public override bool Equals(object obj)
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
    /// Because * binds tighter than ^, this is (base hash * 397) XOR body hash, with 0 for a null
    /// body; header and schema location are left out, which still keeps equal objects at equal
    /// hashes.
    /// </summary>
    [SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
    public override int GetHashCode()
    {
        // ReSharper disable NonReadonlyMemberInGetHashCode
        return base.GetHashCode() * 397 ^ (Body != null ? EqualityComparer<TBody>.Default.GetHashCode(Body) : 0);
        // ReSharper restore NonReadonlyMemberInGetHashCode
    }

    /// <summary>
    /// Returns a new instance built by the copy constructor.
    /// </summary>
    [NotNull]
    public override object Clone()
    {
        return DeepClone();
    }

    [SuppressMessage("Maintainability", "AV1536:Avoid excessive locals")]
    [SuppressMessage("Maintainability", "AV1561:Signature contains too many parameters"), ]
    [SuppressMessage("Style", "AV1564: Parameter is of object type")]
    [NotNull]
    public static ValueResult<UAEncodedFile<TBody>> ReadFromStream([NotNull] UAEngine engine, [NotNull] Stream stream)
    {
        // A decoding failure from the engine is returned unchanged as the result's failure.
        var failure = engine.BinaryReadSdkExtensionObject(stream,
            out ExtensionObject extensionObject);
        if (failure != null)
            return ValueResult.Failure<UAEncodedFile<TBody>>(failure);
        // The type pattern also fails on a null body, so a missing structure and one of another
        // type both give this error.
        if (!(extensionObject.Body is UABinaryFileDataType uaBinaryFileData))
            return ValueResult.Failure<UAEncodedFile<TBody>>(new CustomException("The OPC-UA Binary encoded file structure is null.").
                SetErrorId("BriviNex.{FE19E960}"));

        var memoryConverter = new UAMemoryConverter(uaBinaryFileData);
        var namespaceTable = uaBinaryFileData.GetNamespaceTable();
        var fileHeader = new UAKeyValueDictionary();
        // Header pairs are resolved against the file's own namespace table and added to the new
        // dictionary.
        memoryConverter.ConvertSdkKeyValuePairCollectionRelaxed(uaBinaryFileData.FileHeader, namespaceTable, fileHeader);
        // Any conversion failure of the body variant ends the read before the type check.
        failure = memoryConverter.MakeValueFromSdkVariant(uaBinaryFileData.Body, UAAttributeId.Invalid, out object? newBody,
            out List<System.Exception> exceptions);
        if (failure != null)
            return ValueResult.Failure<UAEncodedFile<TBody>>(failure);

        // A null converted body is accepted and gives a null Body; only a non-null value of
        // another type fails, e.g. TBody string with a converted Int32 value 5 names both types in
        // the message.
        var typedNewBody = newBody as TBody;
        if (newBody != null && typedNewBody == null)
            return ValueResult.Failure<UAEncodedFile<TBody>>(new CustomException(
                $"The OPC-UA Binary encoded file converted body is not a \"{typeof(TBody)}\", but rather a \"{newBody.GetType()}\": {newBody}.").
                SetErrorId("BriviNex.{A2380B46}"));
        
        return ValueResult.Success(CreateFrom(uaBinaryFileData, fileHeader, typedNewBody));
    }

    [NotNull]
    internal static UAEncodedFile<TBody> CreateFrom([NotNull] UABinaryFileDataType sdkBinaryFileData, [NotNull] UAKeyValueDictionary fileHeader,
        TBody? body)
    {
        // Starts from a default instance, copies the schema header fields from the SDK structure,
        // then sets the rest; a null SchemaLocation becomes an empty string because the setter
        // rejects null.
        var self = new UAEncodedFile<TBody>();
        UAHeaderDataTypeSchemaUtilities.AssignFrom(self, sdkBinaryFileData);
        self.FileHeader = fileHeader;
        self.Body = body;
        self.SchemaLocationUriString = sdkBinaryFileData.SchemaLocation ?? string.Empty;
        return self;
    }

    /// <summary>
    /// The header uses its own Equals, the schema location an ordinal string compare, and Body the
    /// default comparer for TBody, which treats two nulls as equal.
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

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Follows the component model Reset/ShouldSerialize naming pattern for the FileHeader
    /// property; the header counts as set only when it holds at least one pair.
    /// </summary>
    private void ResetFileHeader()
    {
        FileHeader.Clear();
    }

    private bool ShouldSerializeFileHeader()
    {
        return FileHeader.Count > 0;
    }

    /// <summary>
    /// These initializers give the default constructor an empty header and an empty schema
    /// location.
    /// </summary>
    [NotNull]
    private UAKeyValueDictionary _fileHeader = new UAKeyValueDictionary();
    [NotNull]
    private string _schemaLocationUriString = "";
}

#endregion
}
