using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Xml.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using JetBrains.Annotations;
using VerifyNotNull = BriviNex.BaseLib.Diagnostics.Always;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.CodeDom;

namespace BriviNex.EasyOpc.UA
{
////----------------------------------------------------------------------
// UA extension object.
////----------------------------------------------------------------------

[Serializable]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(_UAExtensionObject))]
[System.Runtime.InteropServices.ComVisible(true)]
[Description("An object used to wrap OPC UA complex data types.")]
[Designable]
[DisplayName("OPC-UA Extension Object")]
[System.Runtime.InteropServices.Guid("3EB51E10-7A60-4BEF-ADD5-6DAFC053BBBD")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[InheritTesters(false)]
[Instances("BriviNex.EasyOpcFactory.UA.UAExtensionObjectInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UAExtensionObject))]
public sealed class UAExtensionObject : Info, _UAExtensionObject
{
    /// <summary>
    /// The data type encoding node ID for the extension object.
    /// </summary>
    [Description("The data type encoding node ID for the extension object.")]
    [DisplayName("Data Type Encoding ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [IsValueEvidentAttribute(true)]
    [PropertyBehavior(true)]
    public UANodeId DataTypeEncodingId
    {
        get { return _dataTypeEncodingId; }
        set
        {
            VerifyNotNull.RequiresNotNull(value, nameof(value));
            _dataTypeEncodingId = value;
        }
    }

    /// <summary>
    /// The encoding to use when the deserializing/serializing the body.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(UAExtensionObjectType.None)]
    [Description("The encoding to use when the deserializing/serializing the body.")]
    [DisplayName("Extension Object Type")]
    [IsValueEvidentAttribute(true)]
    public UAExtensionObjectType ExtensionObjectType
    {
        get { return _extensionObjectType; }
    }

    /// <summary>
    /// The binary body of the extension object.
    /// </summary>
    [CanBeNull]
    [Description("The binary body of the extension object.")]
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [DisplayName("Binary Body")]
    [PropertyBehavior(true)]
	public byte[] BinaryBody
    {
        get
        {
            // The typed getters only return the body when the recorded type matches, so each of
            // them yields null whenever the body holds a different kind.
            if (_extensionObjectType != UAExtensionObjectType.Binary)
                return null;

            return (byte[]) _body;
        }
        set
        {
            // Assigning null clears the body only if it currently holds this kind. A null assigned
            // to a property of a different kind leaves the other body in place.
            if (value == null)
            {
                if (_extensionObjectType == UAExtensionObjectType.Binary)
                    ResetBody();
                return;
            }

            // The body and its type are always set together, so the type never disagrees with the
            // runtime type of the body.
            _body = value;
            _extensionObjectType = UAExtensionObjectType.Binary;
        }
    }

    /// <summary>
    /// The body (embedded object) of the extension object.
    /// </summary>
    [Description("The body (embedded object) of the extension object.")]
    [DefaultValue(null)]
    [DisplayName("Body")]
    [PropertyBehavior(true)]
    public object Body
    {
        get
        {
            return _body;
        }
        set
        {
            // Every assignment goes through the typed setters so that the body and its type stay
            // in step. Any other runtime type is rejected, and the current body is left unchanged.
            switch (value)
            {
                case null:
                {
                    ResetBody();
                    break;
                }
                case byte[] arrayOfByte:
                {
                    BinaryBody = arrayOfByte;
                    break;
                }
                case XmlElement xmlElement:
                {
                    XmlBody = xmlElement;
                    break;
                }
                case UAEncodable encodableBody:
                {
                    EncodableBody = encodableBody;
                    break;
                }
                default:
                {
                    // Only null, byte[], XmlElement and UAEncodable can be stored.
                    throw new ArgumentException($"The body (of type {value.GetType()})) is not any of the supported extension object types.",
                        nameof(value)).SetErrorId("BriviNex.{65294795}");
                }
            }
        }
    }

    /// <summary>
    /// The encodable body of the extension object.
    /// </summary>
    [CanBeNull]
    [Description("The encodable body of the extension object.")]
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [DisplayName("Encodable Body")]
    [PropertyBehavior(true)]
	public UAEncodable EncodableBody
    {
        get
        {
            if (_extensionObjectType != UAExtensionObjectType.Encodable)
                return null;

            return (UAEncodable) _body;
        }
        set
        {
            if (value == null)
            {
                if (_extensionObjectType == UAExtensionObjectType.Encodable)
                    ResetBody();
                return;
            }

            _body = value;
            _extensionObjectType = UAExtensionObjectType.Encodable;
        }
    }

    /// <summary>
    /// The XML body of the extension object.
    /// </summary>
    [CanBeNull]
    [Description("The XML body of the extension object.")]
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [DisplayName("XML Body")]
    [PropertyBehavior(true)]
	public XmlElement XmlBody
    {
        get
        {
            if (_extensionObjectType != UAExtensionObjectType.Xml)
                return null;

            return (XmlElement) _body;
        }
        set
        {
            if (value == null)
            {
                if (_extensionObjectType == UAExtensionObjectType.Xml)
                    ResetBody();
                return;
            }

            _body = value;
            _extensionObjectType = UAExtensionObjectType.Xml;
        }
    }

    /// <summary>
    /// The XML body text of the extension object.
    /// </summary>
    [Description("The XML body text of the extension object.")]
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(null)]
    [DisplayName("XML Body Text")]
    [PropertyBehavior(true)]
	public string XmlBodyText
    {
        // Null unless the body is XML, because XmlBody already returns null for other kinds.
        get { return XmlBody?.OuterXml; }
        set
        {
            // The text is turned into an element, so changing the returned text afterwards does
            // not affect the body. A null value clears the body only if it is currently XML.
            XmlBody = value == null
                ? null
                : XmlElementUtilities.Create(value);
        }
    }

    /// <summary>
    /// Private field to support the property.
    /// </summary>
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private object _body;

    /// <summary>
    /// Private field to support the property.
    /// </summary>
    [NotNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UANodeId _dataTypeEncodingId;

    /// <summary>
    /// Private field to support the property.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UAExtensionObjectType _extensionObjectType;

    /// <summary>
    /// A null value for the type.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    public static UAExtensionObject Null => new UAExtensionObject();

    /// <summary>
    /// Compares two objects for equality.
    /// </summary>
    /// <param name="first">The first object.</param>
    /// <param name="second">The second object.</param>
    /// <returns>True if the objects are equal; false otherwise.</returns>
    public static bool operator==([CanBeNull] UAExtensionObject first, [CanBeNull] UAExtensionObject second)
    {
        // The same reference, including both null, counts as equal before any null test. Otherwise
        // a single null makes them unequal, and only non-null pairs reach Equals.
        if (ReferenceEquals(first, second))
            return true;

        if (ReferenceEquals(first, null))
            return false;

        if (ReferenceEquals(second, null))
            return false;

        return first.Equals(second);
    }

    /// <summary>
    /// Compares two objects for inequality.
    /// </summary>
    /// <param name="first">The first object.</param>
    /// <param name="second">The second object.</param>
    /// <returns>True if the objects are not equal; false otherwise.</returns>
    public static bool operator!=([CanBeNull] UAExtensionObject first, [CanBeNull] UAExtensionObject second)
    {
        return !(first == second);
    }

    /// <summary>
    /// Clone the buffer object for the body.
    /// </summary>
    /// <param name="body">The original object.</param>
    /// <returns>The cloned object.</returns>
    [CanBeNull]
    private static object CloneBody([CanBeNull] object body)
    {
        return ObjectUtilities.WeakClone(body);
    }

    // Hashes must agree with Equals. Arrays hash by element and XML by its outer text, because
    // Equals compares those by content and not by reference.
    private static int GetBodyHashCode([CanBeNull] object body)
    {
        switch (body)
        {
            case null: return 0;
            case byte[] bytes:
            {
                return bytes.HashCodeOfElements();
            }
            case XmlElement xmlElement:
                return xmlElement.OuterXml.GetHashCode();
            // Encodable bodies fall back to their own GetHashCode, which matches Equals using the
            // body's own Equals.
            default:
                return body.GetHashCode();
        }
    }

    /// <summary>
    /// Initializes the instance with default values.
    /// </summary>
    /// <seealso cref="Null"/>
    public UAExtensionObject()
        : this(UANodeId.Null, null)
    {
    }

    /// <summary>
    /// Initializes the instance with all members passed as parameters.
    /// </summary>
    /// <param name="body">The initial value of <see cref='Body'/>.</param>
    /// <seealso cref="Null"/>
    public UAExtensionObject(
        [CanBeNull] object body)
        : this(UANodeId.Null, body)
    {
    }

    /// <summary>
    /// Initializes the instance copying the properties from a specified instance.
    /// </summary>
    /// <param name="extensionObject">The instance to copy the properties of.</param>
    public UAExtensionObject(
        [NotNull] UAExtensionObject extensionObject)
        : this(
            new UANodeId(VerifyNotNull.PassThroughNonNull(extensionObject, nameof(extensionObject)).DataTypeEncodingId),
            CloneBody(VerifyNotNull.PassThroughNonNull(extensionObject, nameof(extensionObject)).Body))
    {
    }

    /// <summary>
    /// Initializes the instance setting the data type encoding IDs.
    /// </summary>
    /// <param name="dataTypeEncodingId">The initial value of <see cref='DataTypeEncodingId'/>.</param>
    public UAExtensionObject(
        [NotNull] UANodeId dataTypeEncodingId)
        : this(VerifyNotNull.PassThroughNonNull(dataTypeEncodingId, nameof(dataTypeEncodingId)), null)
    {
    }

    /// <summary>
    /// Initializes the instance setting the data type encoding IDs and other members.
    /// </summary>
    /// <param name="dataTypeEncodingId">The initial value of <see cref='DataTypeEncodingId'/>.</param>
    /// <param name="body">The initial value of <see cref='Body'/>.</param>
    /// <seealso cref="Null"/>
    public UAExtensionObject(
        [NotNull] UANodeId dataTypeEncodingId,
        [CanBeNull] object body)
    {
        // The encoding ID must not be null. The default constructors pass UANodeId.Null instead.
        VerifyNotNull.RequiresNotNull(dataTypeEncodingId, nameof(dataTypeEncodingId));

        _dataTypeEncodingId = dataTypeEncodingId;
        // The body is set through the Body property, so an unsupported body type throws here as
        // well.
        Body = body;
    }

    /// <summary>
    /// Initializes the instance from serialized data.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to read the data from.</param>
    /// <param name="context">The source context for the deserialization.</param>
    private UAExtensionObject(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The body is restored through the typed setters so the recorded type is rebuilt with it.
        // The keys read here must match the ones written in GetObjectData.
        switch (info.GetObject<UAExtensionObjectType>("ExtensionObjectType"))
        {
            case UAExtensionObjectType.None:
                break;
            case UAExtensionObjectType.Binary:
                BinaryBody = info.GetObjectNotNull<byte[]>("BinaryBody");
                break;
            case UAExtensionObjectType.Xml:
                // XML is stored as its outer text and parsed back into an element here.
                XmlBody = XmlElementUtilities.Create(info.GetStringNotNull("XmlBodyText"));
                break;
            case UAExtensionObjectType.Encodable:
                throw new NotImplementedException().SetErrorId("BriviNex.{82C3E728}");
            default:
                throw new SerializationException().SetErrorId("BriviNex.{0261BAB3}");
        }

        // This is assigned directly to the field. When this constructor runs normally, the field
        // is non-null afterwards.
        _dataTypeEncodingId = info.GetObjectNotNull<UANodeId>("DataTypeEncodingId");
    }

    /// <summary>
    /// Sets the binary body of the extension object.
    /// </summary>
    /// <param name="binaryBody">The new value for binary body.</param>
    [Browsable(false)]
    [VBScriptCompatible(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void SetBinaryBody(ref byte[] binaryBody)
    {
        BinaryBody = binaryBody;
    }

    /// <summary>
    /// Sets the body (embedded object) of the extension object.
    /// </summary>
    /// <param name="body">The new value for body.</param>
    [Description("Sets the body (embedded object) of the extension object.")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public void SetBody(
        object body)
    {
        Body = body;
    }

    /// <summary>
    /// Compares the value to another object.
    /// </summary>
    /// <param name="obj">The object to compare to.</param>
    /// <returns>True if the values are equal; false otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Only exact runtime types are compared. The class is sealed, so this rules out every
        // other type.
        if (obj.GetType() != GetType())
            return false;

        return Equals((UAExtensionObject) obj);
    }

    /// <summary>
    /// Compares the value to another <see cref="UAExtensionObject"/>.
    /// </summary>
    /// <param name="other">The value to compare to.</param>
    /// <returns>True if the values are equal; false otherwise.</returns>
    public bool Equals(
        [CanBeNull] UAExtensionObject other)
    {
        if (ReferenceEquals(other, null))
            return false;

        // The IDs are compared with the UANodeId inequality operator, so equality of IDs follows
        // that type's rules.
        if (other.DataTypeEncodingId != this.DataTypeEncodingId)
            return false;

        // Once the types match, both sides hold the same kind of body, so the typed getters below
        // return non-null values for Binary and XML.
        if (other.ExtensionObjectType != this.ExtensionObjectType)
            return false;

        switch (ExtensionObjectType)
        {
            case UAExtensionObjectType.None:
                return true;
            case UAExtensionObjectType.Binary:
                // Binary bodies are compared byte by byte.
                return other.BinaryBody.SequenceEqual(BinaryBody);
            case UAExtensionObjectType.Xml:
                // XML bodies are compared by their serialized outer text, so any difference in
                // that text makes them unequal.
                return other.XmlBody.OuterXml == XmlBody.OuterXml;
            case UAExtensionObjectType.Encodable:
                // For encodable bodies, the body's own Equals decides.
                return other.EncodableBody?.Equals((object) EncodableBody) ?? false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>The value of the hash code.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            int result = base.GetHashCode();
            // The base hash is multiplied by 397 and XORed with the body hash, with overflow
            // allowed by unchecked. For example, a base of 5 and a body hash of 7 give 5*397 =
            // 1985, and 1985 ^ 7 = 1990.
            result = (result*397) ^ GetBodyHashCode(_body);
            return result;
        }
    }

    /// <summary>
    /// Creates a debug view of the object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    internal string DebugView
    {
        get
        {
            // Starts from the display text and then adds the full body: bytes in hex, XML as text,
            // or the encodable's text. A None body adds nothing.
            var sb = new System.Text.StringBuilder();

            sb.AppendLine(ToString());
            switch (ExtensionObjectType)
            {
                case UAExtensionObjectType.Binary:
                    // BitConverter renders the bytes as hyphen-separated hex pairs.
                    sb.AppendLine(BitConverter.ToString(BinaryBody));
                    break;
                case UAExtensionObjectType.Xml:
                    sb.AppendLine(XmlBodyText);
                    break;
                case UAExtensionObjectType.Encodable:
                    sb.AppendLine(EncodableBody.ToString());
                    break;
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Returns the display string.
    /// </summary>
    /// <returns>The display string.</returns>
    public override string ToString()
    {
        // The display text is the type name, then a short body summary, then the encoding ID when
        // it is not null. For example, a three-byte binary body gives "Binary Byte[3]; {id}".
        string result = ExtensionObjectType.ToString();

        switch (ExtensionObjectType)
        {
            case UAExtensionObjectType.Binary:
                result += string.Format(CultureInfo.CurrentCulture, " Byte[{0}]", BinaryBody.Length);
                break;
            case UAExtensionObjectType.Xml:
                result += string.Format(CultureInfo.CurrentCulture, " <{0}>", XmlBody.Name);
                break;
            case UAExtensionObjectType.Encodable:
                // The tripled braces produce literal braces around the body text.
                result += string.Format(CultureInfo.CurrentCulture, " {{{0}}}", EncodableBody);
                break;
        }

        if (!DataTypeEncodingId.IsNull)
            result += string.Format(CultureInfo.CurrentCulture, "; {{{0}}}", DataTypeEncodingId);

        return result;
    }

    /// <summary>
    /// Returns a clone of the object.
    /// </summary>
    /// <returns>The clone.</returns>
    public override object Clone()
    {
        // Cloning goes through the copy constructor, so clones get a copied ID and a WeakClone of
        // the body.
        return DeepClone();
    }

    /// <summary>
    /// Sets <see cref="SerializationInfo"/> with information about the object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination context for the serialization.</param>
    public override void GetObjectData(
        SerializationInfo info, StreamingContext context)
    {
        VerifyNotNull.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // The type is written first. The body key depends on it, and the keys must match what the
        // deserialization constructor reads.
        info.AddValue(
            "ExtensionObjectType",
            _extensionObjectType);

        switch (_extensionObjectType)
        {
            case UAExtensionObjectType.Binary:
                info.AddValue("BinaryBody", BinaryBody);
                break;
            case UAExtensionObjectType.Xml:
                // XML is written as text because that is the form the deserialization constructor
                // parses.
                info.AddValue("XmlBodyText", XmlBodyText);
                break;
            case UAExtensionObjectType.Encodable:
                throw new NotImplementedException().SetErrorId("BriviNex.{854E0D2E}");
            case UAExtensionObjectType.None:
                break;
        }

        info.AddValue(
            "DataTypeEncodingId",
            _dataTypeEncodingId);
    }

    /// <summary>
    /// Returns a deep clone of the object.
    /// </summary>
    [NotNull]
    private UAExtensionObject DeepClone()
    {
        return new UAExtensionObject(this);
    }

    /// <summary>
    /// Asserted invariant for the class.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Resets <see cref="Body"/> to its default value.
    /// </summary>
    private void ResetBody()
    {
        // Both fields are cleared together to keep the body and its type consistent.
        _body = null;
        _extensionObjectType = UAExtensionObjectType.None;
    }

    /// <summary>
    /// Determines whether the <see cref="Body"/> property should be persisted.
    /// </summary>
    /// <returns>True if the property should be persisted; false otherwise.</returns>
    private bool ShouldSerializeBody()
    {
        // By the System.ComponentModel naming convention, designers call ShouldSerialize and Reset
        // methods. The body is persisted only when present.
        return _body != null;
    }

   /// <summary>
    /// Resets <see cref="DataTypeEncodingId"/> to its default value.
    /// </summary>
    private void ResetDataTypeEncodingId()
    {
        // This goes through the property setter, which rejects null. UANodeId.Null is accepted.
        DataTypeEncodingId = UANodeId.Null;
    }

    /// <summary>
    /// Determines whether the <see cref="DataTypeEncodingId"/> property should be persisted.
    /// </summary>
    /// <returns>True if the property should be persisted; false otherwise.</returns>
    private bool ShouldSerializeDataTypeEncodingId()
    {
        return DataTypeEncodingId != UANodeId.Null;
    }

    /// <summary>
    /// The name of the XML namespace specific for exact implementation class.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    /// <summary>
    /// Serializes necessary info into the <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
    protected override void WriteXmlElement(
        XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // The type element is written first and omitted when it is None. Reading expects the
        // elements in this order: type, body, encoding ID.
        writer.WriteElementStringAsEnumWithDefault(
            "ExtensionObjectType", XmlNs, ExtensionObjectType, UAExtensionObjectType.None);

        switch (ExtensionObjectType)
        {
            case UAExtensionObjectType.Binary:
                writer.WriteElementStringAsArrayOfByte(
                    "BinaryBody", XmlNs, BinaryBody);
                break;
            case UAExtensionObjectType.Xml:
                throw new NotImplementedException().SetErrorId("BriviNex.{922D1229}");
            case UAExtensionObjectType.Encodable:
                throw new NotImplementedException().SetErrorId("BriviNex.{B0B169A5}");
            case UAExtensionObjectType.None:
                break;
        }

        // The ID is omitted when it equals UANodeId.Null, and reading falls back to that same
        // default.
        writer.SerializeWithDefault(
            "DataTypeEncodingId", XmlNs, DataTypeEncodingId, UANodeId.Null);
    }

    /// <summary>
    /// Deserializes necessary info from the <see cref="XmlReader"/>.
    /// </summary>
    /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
    protected override void ReadXmlElement(
        XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // A missing type element reads as None, which matches the writer skipping the default.
        UAExtensionObjectType extensionObjectType = reader.ReadElementContentAsEnumWithDefault(
            "ExtensionObjectType", XmlNs, UAExtensionObjectType.None);

        switch (extensionObjectType)
        {
            case UAExtensionObjectType.None:
                // This clears any body left from before the read, so a None record never keeps
                // stale content.
                ResetBody();
                break;
            case UAExtensionObjectType.Binary:
                BinaryBody = reader.ReadElementContentAsArrayOfByte(
                    "BinaryBody", XmlNs);
                break;
            case UAExtensionObjectType.Xml:
                throw new NotImplementedException().SetErrorId("BriviNex.{E26A8C22}");
            case UAExtensionObjectType.Encodable:
                throw new NotImplementedException().SetErrorId("BriviNex.{C2B673C8}");
        }

        // This uses the property setter, so a null ID read here throws.
        DataTypeEncodingId = reader.DeserializeWithDefault(
            "DataTypeEncodingId", XmlNs, UANodeId.Null);
    }

    System.Type _UAExtensionObject.GetType()
    {
        return GetType();
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _UAExtensionObject.DisplayString
    {
        get { return ToString(); }
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    object _UAExtensionObject.BinaryBody
    {
        get
        {
            var result = BinaryBody;
            if (result == null)
                return null;
            // COM callers receive the bytes as an array of boxed objects, one element per byte.
            return result.Cast<object>().ToArray();
        }
        [VB6Compatible(false)]
        set
        {
            // The value must be an object array. Any other array type throws InvalidCastException
            // on this cast.
            var items = (object[]) value;
            // Each element goes through Convert.ToByte, so a number outside 0–255 throws
            // OverflowException and the body is left unchanged. A null array clears a binary body.
            BinaryBody = (items == null) ? null : items.Select(System.Convert.ToByte).ToArray();
        }
    }
}
}
