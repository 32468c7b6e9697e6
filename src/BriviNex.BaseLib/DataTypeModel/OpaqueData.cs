using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using CheckNs = BriviNex.BaseLib.Diagnostics.Check;
using ObjectExtension = BriviNex.BaseLib.Extensions.Internal.ObjectExtension;

namespace BriviNex.BaseLib.DataTypeModel
{
// ----------------------------------------------------------------------------
// CLASS: OpaqueData
// ----------------------------------------------------------------------------

/// <summary>
/// A data of opaque data type.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(BriviNex.BaseLib.DataTypeModel.ComTypes._OpaqueData))]
[ComVisible(true)]
[Description("A data of opaque data type.")]
[DisplayName("Opaque Data")]
[Guid("0C600BCD-AC9D-4816-8E54-2C54B8A05B4E")]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.OpaqueDataInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeDescriptionProvider(typeof(TypeDescriptionProvider<OpaqueData, Internal.OpaqueDataTypeDescriptor>))]
public sealed class OpaqueData : GenericData, ComTypes._OpaqueData
{
    #region Instance Fields

    /// <summary>
    /// This is one of two forms of the value. It is either set directly or cached from _value. When
    /// _value is non-null, _value is the authoritative form.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private byte[] _byteArray;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private BitArray _value;

    /// <summary>
    /// This holds the bit count only for the byte array form. -1 means no size is recorded for it.
    /// It must be at most 8 times the byte array length.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _sizeInBitsWithByteArrayOnly = -1;

    #endregion

    #region Construction

    public OpaqueData()
    {
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="value">
    /// The value of the opaque data, expressed as a bit array.
    /// </param>
    public OpaqueData([NotNull] BitArray value)
        : this(null, value.PassThroughNonNull("value"))
    {
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="byteArray">
    /// The value of the opaque data, expressed as an array of bytes.
    /// </param>
    /// <remarks>
    /// The size in bits of the opaque data is derived
    /// from the size of the legacy <paramref name="byteArray"/> (8 bits per byte).
    /// </remarks>
    public OpaqueData([NotNull] byte[] byteArray)
        : this(null, byteArray.PassThroughNonNull("byteArray"))
    {
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="byteArray">
    /// The value of the opaque data, expressed as an array of bytes.
    /// </param>
    /// <param name="sizeInBits">
    /// The size of the opaque data in bits (needed to distinguish between 0 and 1 bits in the byte array value).
    /// </param>
    public OpaqueData([NotNull] byte[] byteArray, int sizeInBits)
        : this(null, byteArray.PassThroughNonNull("byteArray"), sizeInBits)
    {
    }

    /// <summary>
    /// The copy constructor.
    /// </summary>
    /// <param name="opaqueData">
    /// The <b>OpaqueData</b> object to be copied to the new instance.
    /// </param>
    public OpaqueData([NotNull] OpaqueData opaqueData)
        : base(opaqueData.PassThroughNonNull("opaqueData"))
    {
        // Arrays are cloned so the copy shares no storage with the source. The byte form keeps its
        // exact size in bits instead of a derived one.
        if (opaqueData._value == null)
        {
            // It uses a byte array representation
            if (opaqueData._byteArray != null)
                SetByteArrayValue((byte[]) opaqueData._byteArray.Clone(), opaqueData._sizeInBitsWithByteArrayOnly);
        }
        else
        {
            // It uses a bit array representation
            Value = (BitArray) opaqueData.Value.Clone();
        }
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="dataType">
    /// The opaque data type.
    /// The size in bits of <paramref name="value"/>
    /// must correspond with the <see cref="OpaqueDataType.SizeInBits"/> property
    /// of the <paramref name="dataType"/>.
    /// </param>
    /// <param name="value">
    /// The opaque data value, expressed as a bit array.
    /// </param>
    public OpaqueData([CanBeNull] OpaqueDataType dataType, [NotNull] BitArray value)
        : base(dataType)
    {
        // The bit array is stored by reference. Its length becomes SizeInBits.
        value.RequiresNotNull(nameof(value));

        this._value = value;
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="dataType">
    /// The opaque data type.
    /// Can be <b>null</b> if unknown.
    /// </param>
    /// <param name="byteArray">
    /// The opaque data value, expressed as an array of bytes.
    /// </param>
    /// <param name="sizeInBits">
    /// The size of the opaque data in bits (needed to distinguish between 0 and 1 bits in the byte array value).
    /// </param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public OpaqueData([CanBeNull] OpaqueDataType dataType, [NotNull] byte[] byteArray, [ValueLimits(0, int.MaxValue)] int sizeInBits)
        : base(dataType)
    {
        byteArray.RequiresNotNull(nameof(byteArray));
        Always.Requires<ArgumentOutOfRangeException>(sizeInBits >= 0, nameof(sizeInBits));
        (sizeInBits <= byteArray.Length * 8).Requires();

        // The array is stored without copying, and _value stays null until Value is first read.
        this._byteArray = byteArray;
        this._sizeInBitsWithByteArrayOnly = sizeInBits;
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="dataType">
    /// The opaque data type.
    /// Can be <b>null</b> if unknown.
    /// </param>
    /// <param name="byteArray">
    /// The opaque data value, expressed as an array of bytes.
    /// The size in bits of the opaque data is derived
    /// from the size of <paramref name="byteArray"/> (8 bits per byte).
    /// </param>
    public OpaqueData([CanBeNull] OpaqueDataType dataType, [NotNull] byte[] byteArray)
        : this(dataType, byteArray.PassThroughNonNull("byteArray"), byteArray.PassThroughNonNull("byteArray").Length * 8)
    {
    }

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    private OpaqueData([NotNull] SerializationInfo info, StreamingContext context)
        : base(CheckNs.PassThroughNonNull(info, "info"), context)
    {
        // Binary deserialization always restores the bit array form, matching GetObjectData, which
        // writes Value.
        this._value = info.GetObjectNotNull<BitArray>("Value");
    }

    #endregion

    #region Static Predicate Methods

    public static bool operator ==([CanBeNull] OpaqueData left, [CanBeNull] OpaqueData right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] OpaqueData left, [CanBeNull] OpaqueData right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The current opaque value, expressed as an array of bytes.
    /// </summary>
    /// <remarks>
    /// Any conversion of opaque data bit array value
    /// to byte array value produces a new array of bytes.
    /// </remarks>
    // This one is needed for compatibility with COM Automation, see XML serialization routines.
    [Description("The current opaque value, expressed as an array of bytes.")]
    [DisplayName("Byte Array")]
    [NotNull]
    public byte[] ByteArray
    {
        get
        {
            // While the bit array form is set, the byte form is produced again from it on every
            // read, so changes made to that bit array are always reflected here.
            if (this._value != null)
            {
                // This stores the byte form of the bit array. _sizeInBitsWithByteArrayOnly
                // stays -1 here, which is harmless because SizeInBits reads _value first while
                // it is set.
                this._byteArray = this._value.ToArrayOfBytes();
            }
            else if (this._byteArray == null)
            {
                // Capture to a local variable to avoid potential problems when "this" escapes anywhere
                byte[] byteArray = Array.Empty<byte>();
                // An empty value gets an empty byte array and a size of 0, so SizeInBits stays
                // 0 and the two forms agree.
                this._byteArray = byteArray;
                this._sizeInBitsWithByteArrayOnly = 0;
            }
            return this._byteArray;
        }
    }

    /// <summary>
    /// The associated opaque data type.
    /// Can be <b>null</b> if the type is not known.
    /// </summary>
    [Description("The associated opaque data type.")]
    [DisplayName("Data Type")]
    [DefaultValue(null)]
    [PropertyBehavior(true)]
    [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)] // Too verbose
    public new OpaqueDataType DataType // Must not be virtual
    {
        // The cast assumes that TryCheckDataType admitted only OpaqueDataType or null.
        get => (OpaqueDataType) base.DataType;
        set => base.DataType = value;
    }

    /// <summary>
    /// The current opaque value (a bit array).
    /// </summary>
    /// <remarks>
    /// Beware that setting this property can cause lost of information
    /// if the new opaque data value resides only in the byte array form
    /// (see its constructor) and its size in bits does not correspond
    /// with the size in bits given by the <paramref name="value"/>.
    /// It is therefore recommended that when using this property,
    /// you use only the bit array form of this class.
    /// </remarks>
    [Description("The current opaque value (a bit array).")]
    [DisplayName("Value")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public BitArray Value
    {
        get
        {
            // The bit array is built lazily from the byte array form. After this, both forms are
            // cached, and _value takes precedence everywhere.
            if (this._value == null)
            {
                // Capture the value of "this" to a local variable
                // to avoid problem when "this" escapes anywhere
                // in the following statement.
                OpaqueData thisValue = this;
                // Initialize _value with null or legacy byte array
                BitArray newValue;
                // With neither form set, the value is an empty bit array, which matches SizeInBits
                // returning 0.
                if (this._byteArray == null)
                    newValue = new BitArray(0); // Empty value
                else
                {
                    // BitArray(byte[]) yields 8 bits per byte, so the length is cut back to the
                    // recorded size; for example, 2 bytes with a size of 12 give 16 bits, trimmed
                    // to 12.
                    newValue = new BitArray(this._byteArray);
                    newValue.Length = this._sizeInBitsWithByteArrayOnly;
                } 
                thisValue._value = newValue;
            }
            return this._value;
        }
        set
        {
            value.RequiresNotNull(nameof(value));

            // No change if the value is set to the current value
            if (ReferenceEquals(value, this._value))
                return;

            // The caller's BitArray is kept by reference, so later changes made by the caller to
            // that array show through in this instance.
            this._value = value;

            // Discard byte array representation (if any was cached) in order to save space
            this._byteArray = null;
            // Resetting the size to -1 keeps SizeInBits from reporting the size of a byte array
            // that was discarded.
            this._sizeInBitsWithByteArrayOnly = -1;
        }
    }

    /// <summary>
    /// The size of the current data, in bits.
    /// </summary>
    [Description("The size of the current data, in bits.")]
    [DisplayName("Size In Bits")]
    [DefaultValue(0)]
    public int SizeInBits
    {
        [Pure]
        get
        {
            // Get data from the current structure of instance variables
            if (this._value != null)
                return this._value.Length;
            if (this._byteArray != null)
                return this._sizeInBitsWithByteArrayOnly;
            return 0;
        }
    }

    #endregion

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj is OpaqueData other
            && Equals(other);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = base.GetHashCode();

            // Hashing uses the same members as Equals (ByteArray and SizeInBits), so equal
            // instances hash alike. Reading ByteArray may fill the cache.
            hashCode = (hashCode * 397) ^ ByteArray.HashCodeOfElements();
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            hashCode = (hashCode * 397) ^ SizeInBits;
            return hashCode;
        }
    }

    /// <summary>
    /// Sets the value of the opaque data to value contained in a byte array.
    /// </summary>
    /// <param name="byteArray">Array of bytes.</param>
    /// <remarks>
    /// Consider using <see cref="SetByteArrayValue(byte[], int)"/> instead.
    /// It gives you an opportunity to specify size in bits, thus ensuring
    /// the invariant that each bit index within the byte array corresponds with the same bit index in the bit array
    /// that you can use along with the byte array.
    /// This method, on the other hand, reconfigures your bit array
    /// if the size in bits is different from 8 times the length of your byte array.
    /// </remarks>
    public void SetByteArrayValue([NotNull] byte[] byteArray)
    {
        byteArray.RequiresNotNull(nameof(byteArray));

        // Set the array of bytes, this will override any prior value of "_value".
        // This also configures the size in bits.
        SetByteArrayValue(byteArray, byteArray.Length * 8);
    }

    /// <summary>
    /// Sets the value of the opaque data to value contained in a byte array.
    /// </summary>
    /// <param name="byteArray">Array of bytes.</param>
    /// <param name="sizeInBits">Size in bits of opaque data.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public void SetByteArrayValue([NotNull] byte[] byteArray, [ValueLimits(0, int.MaxValue)] int sizeInBits)
    {
        byteArray.RequiresNotNull(nameof(byteArray));
        Always.Requires<ArgumentOutOfRangeException>(sizeInBits >= 0, nameof(sizeInBits));
        (sizeInBits <= byteArray.Length * 8).Requires();

        // No change if the value and size do not change
        if (ReferenceEquals(byteArray, this._byteArray) && (sizeInBits == this._sizeInBitsWithByteArrayOnly))
            return;

        // The caller's array is kept by reference, not copied. Clearing _value afterwards makes
        // the new bytes authoritative.
        this._byteArray = byteArray;
        this._sizeInBitsWithByteArrayOnly = sizeInBits;

        // Discard the bit array representation (if any was cached)
        this._value = null;
    }

    /// <summary>
    /// Returns the value of the instance, converted to the form of human-readable string.
    /// </summary>
    /// <returns>
    /// The string form of the value.
    /// </returns>
    public override string ToString()
    {
        return ToString(null, null);
    }

    public override Exception? TryValidate()
    {
        // The base implementation can catch some errors
        Exception? exception = base.TryValidate();
        if (exception != null)
            return exception;
        if (DataType == null)
            return null; // Nothing else to do
        var dataTypeSizeInBits = DataType.SizeInBits;
        // A negative size on the data type means no particular size is required, so any size
        // passes.
        if (dataTypeSizeInBits < 0)
            return null; // Nothing else to do
        // Does the opaque data size in bits correspond to the size given by the opaque data type?
        if (SizeInBits != dataTypeSizeInBits)
        {
            // This reports a mismatch in size only. The content of the bits is not checked against
            // the type.
            exception = new CustomException(string.Format(CultureInfo.CurrentCulture,
                "The size in bits ({0}) of the opaque data value does not correspond to the size given by its data type, \"{1}\".", SizeInBits, DataType))
                .SetErrorId("BriviNex.{DEF2A72B}");
            return exception;
        }
        // It is all correct
        return null;
    }

    #region "Bureaucracy"

    // *** ICloneable ***

    public override object Clone()
    {
        return DeepClone();
    }

    // *** ISerializable ***

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull(nameof(info));

        base.GetObjectData(info, context);

        // Reading Value may build the bit array from the byte form, so the stream always carries a
        // BitArray whose length is the size in bits.
        info.AddValue("Value", Value);
    }

    #endregion

    #region ComTypes._OpaqueData Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._OpaqueData.DisplayString => ToString();

    EnumerationData ComTypes._OpaqueData.AsEnumerationData() => ((ComTypes._GenericData)this).AsEnumerationData();
    OpaqueData ComTypes._OpaqueData.AsOpaqueData() => ((ComTypes._GenericData)this).AsOpaqueData();
    PrimitiveData ComTypes._OpaqueData.AsPrimitiveData() => ((ComTypes._GenericData)this).AsPrimitiveData();
    SequenceData ComTypes._OpaqueData.AsSequenceData() => ((ComTypes._GenericData)this).AsSequenceData();
    StructuredData ComTypes._OpaqueData.AsStructuredData() => ((ComTypes._GenericData)this).AsStructuredData();
    UnionData ComTypes._OpaqueData.AsUnionData() => ((ComTypes._GenericData)this).AsUnionData();
    string ComTypes._OpaqueData.ToString(string format)
    {
        // A null format from COM is turned into an empty string before the call.
        return this.ToString(format ?? "");
    }

    Type ComTypes._OpaqueData.GetType() => GetType();

    #endregion

    #region Internal Properties

    /// <summary>
    /// COM Wrapper: The current opaque value, expressed as an array of bytes.
    /// </summary>
    /// <remarks>
    /// We cannot serialize data of "byte" type in COM environments.
    /// This is an almost a duplicate of the <see cref="ByteArray"/> property for the sake of COM visibility. 
    /// </remarks>
    // This one is needed for compatibility with COM Automation, see XML serialization routines.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object[] ComTypes._OpaqueData.ByteArray => ByteArray.Cast<object>().ToArray();

    #endregion

    /// <summary>
    /// COM Wrapper: Sets the value of the opaque data to value contained in a byte array.
    /// </summary>
    /// <param name="byteArray">Array of bytes.</param>
    /// <param name="sizeInBits">Size in bits of opaque data.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    void ComTypes._OpaqueData.SetByteArrayValue(object byteArray, [ValueLimits(0, int.MaxValue)] int sizeInBits)
    {
        byteArray.RequiresNotNull(nameof(byteArray));
        Always.Requires<ArgumentOutOfRangeException>(sizeInBits >= 0, nameof(sizeInBits));
        (sizeInBits <= ((object[])byteArray).Length * 8).Requires();
        // ReSharper disable once CoVariantArrayConversion
        SetByteArrayValue(((object[])byteArray).Select(Convert.ToByte).ToArray(), sizeInBits);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Byte by byte, this is much more efficient than
        // byte[] byteArray = DataExtension.DeSerialize<byte[]>(reader, "ByteArray", XmlNs);
        var byteArray = reader.ReadElementContentAsArrayOfByte("ByteArray", XmlNs);
        // Read data type
        DataType = reader.DeserializeIfPresent<OpaqueDataType>("DataType", XmlNs);
        // SizeInBits is omitted from the XML when it is 0, so a missing element means 0. The
        // elements are read in the order ByteArray, DataType, SizeInBits, which is the order
        // WriteXmlElement writes them.
        int sizeInBits = reader.ReadElementContentAsIntWithDefault("SizeInBits", XmlNs, 0);
        // Instance members
        SetByteArrayValue(byteArray, sizeInBits);
    }

    // COMPATIBILITY(V4)/CORE: Overridden in GenericData - would not be needed here if the logic of base class was different
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        // At most 10 bytes are shown. For example, 12 bytes give the first 10 in hex followed by
        // ",...".
        string byteArrayValueString = ByteArray.Length <= 10
            ? ConvertUtilities.ToHexString(ByteArray, ",")
            : ConvertUtilities.ToHexString(ByteArray.Take(10).ToArray(), ",") + ",...";
        string valueString = base.ToString(format, formatProvider) +
            $"opaque({SizeInBits}); " + "0x{" + byteArrayValueString + "}";
        // The "V" format only adds a trailing line break to the normal text.
        if (format == "V")
        {
            return valueString + Environment.NewLine;
        }
        return valueString;
    }

    #region Private Methods

    /// <summary>
    /// Tests whether the data type given is acceptable for the data instance.
    /// </summary>
    /// <param name="dataType">
    /// The data type being tested.
    /// </param>
    /// <returns>
    /// Exception to be thrown, or <b>null</b> if the data type is acceptable.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    protected override ArgumentException? TryCheckDataType(DataType? dataType)
    {
        // Base class behavior first:
        var exception = base.TryCheckDataType(dataType);
        if (exception != null)
            return exception;

        // Null is accepted as an unknown type. Any non-null type must be an OpaqueDataType.
        if (dataType != null)
        {
            // Is it an opaque data type? (do not check for null as it was checked before)
            if (!(dataType is OpaqueDataType))
                return new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    "The data type \"{0}\" is not compatible with {1}.", dataType.GetType(), GetType().Name), nameof(dataType))
                    .SetErrorId("BriviNex.{BFBB1259}");
        }
        return null;
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer); // Current version

        // Byte by byte this is much more efficient than
        // ByteArray.Serialize(writer, "ByteArray", XmlNs);
        writer.WriteElementStringAsArrayOfByte("ByteArray", XmlNs, ByteArray);
        // Write data type
        writer.SerializeIfNotNull("DataType", XmlNs, DataType);
        // The default of 0 here must match the default used by ReadXmlElement. Otherwise an empty
        // value would not round-trip.
        writer.WriteElementStringAsIntWithDefault("SizeInBits", XmlNs, SizeInBits, 0);
    }

    /// <summary>
    /// XML namespace.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<OpaqueData>(this);

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private OpaqueData DeepClone()
    {
        // The copy constructor clones the underlying arrays, which makes this a deep copy.
        return new OpaqueData(this);
    }

    /// <summary>
    /// Comparison goes through ByteArray, so it may fill the byte cache of both instances.
    /// </summary>
    private bool Equals([NotNull] OpaqueData other)
    {
        if (!base.Equals(other))
            return false;
        // Byte arrays alone cannot tell sizes apart, because trailing bits are padded. 8 zero bits
        // and 1 zero bit both give one zero byte, so the sizes are compared next.
        if (!ByteArray.SequenceEqual(other.ByteArray))
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(ByteArray));
        // 2020-01-07: Needed for the case opaque data contains 8 "zero" bits
        //   and the byte array representation only contains none or 1 "zero" bytes because of XML serialization
        if (SizeInBits != other.SizeInBits)
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(SizeInBits));
        return true;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// ByteArray is serialized together with Value, so both are skipped for an empty value.
    /// </summary>
    private bool ShouldSerializeByteArray()
    {
        return ShouldSerializeValue();
    }

    private void ResetValue()
    {
        // Setting Value also discards any byte array form, so the reset leaves an empty value of
        // size 0.
        Value = new BitArray(0);
    }

    private bool ShouldSerializeValue()
    {
        // Do not serialize if it is an empty array
        return Value.Count != 0;
    }

    #endregion

}

} // namespace BriviNex.BaseLib.DataTypeModel
