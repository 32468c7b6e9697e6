using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using System.Xml;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA
{

/// <summary>
/// Defines the local time that may or may not take daylight saving time into account.
/// </summary>
[ComDefaultInterface(typeof (ComTypes._UATimeZoneData))]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), CLSCompliant(true)]
[TypeConverter(typeof (ExpandableObjectConverter)), Serializable]
[Designable]
[DisplayName("OPC-UA Time Zone Data")]
[Description("Defines the local time that may or may not take daylight saving time into account.")]
[Guid("3F4224AD-6683-4067-9270-A3D241544A56")]
[Instances("BriviNex.EasyOpcFactory.UA.UATimeZoneDataInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof (UATimeZoneData))]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class UATimeZoneData : Info, ComTypes._UATimeZoneData
{

    /// <summary>
    /// Default value of the DaylightSavingInOffset property
    /// </summary>
    public const bool DefaultDaylightSavingInOffset = false; // Boolean

    /// <summary>
    /// Default value of the Offset property
    /// </summary>
    public const short DefaultOffset = 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _daylightSavingInOffset;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private short _offset;

    /// <summary>
    /// Initializes an instance of the structure with the default property values.
    /// </summary>
    public UATimeZoneData()
        : this(0)
    {
    }

    /// <summary>
    /// Initializes an instance of the structure with the specified offset.
    /// </summary>
    /// <param name="offset">
    /// The time zone offset from UtcTime in minutes.
    /// </param>
    public UATimeZoneData(short offset)
        : this(offset, DefaultDaylightSavingInOffset)
    {
    }

    /// <summary>
    /// Initializes an instance of the structure with the specified properties.
    /// </summary>
    /// <param name="offset">
    /// The time zone offset from UtcTime in minutes.
    /// </param>
    /// <param name="daylightSavingInOffset">
    /// If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction.
    /// If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.
    /// </param>
    public UATimeZoneData(short offset, bool daylightSavingInOffset)
    {
        // Any short is accepted here. The range of valid values runs from Int16.MinValue to
        // Int16.MaxValue.
        Offset = offset;
        DaylightSavingInOffset = daylightSavingInOffset;
    }

    /// <summary>
    /// A copy constructor: Initializes an instance with properties from the specified structure.
    /// </summary>
    /// <param name="timeZoneData">
    /// The structure or null (<i>Nothing</i> in Visual Basic) to use default property values.
    /// </param>
    public UATimeZoneData([NotNull] UATimeZoneData timeZoneData)
        : this(Always.PassThroughNonNull(timeZoneData, "timeZoneData").Offset,
            Always.PassThroughNonNull(timeZoneData, "timeZoneData").DaylightSavingInOffset)
    {
    }

    // The binary serialization constructor restores the fields that GetObjectData stored.
    UATimeZoneData([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // The key names must match those added in GetObjectData. The values are looked up by key,
        // so the order of these two reads does not matter.
        DaylightSavingInOffset = info.GetBoolean("DaylightSavingInOffset");
        Offset = info.GetInt16("Offset");
    }

    /// <summary>
    /// Returns an indication whether the left object is equal to the right object.
    /// </summary>
    /// <param name="left">
    /// The left object.
    /// </param>
    /// <param name="right">
    /// The lright object.
    /// </param>
    /// <returns>
    /// TRUE if the structures are equal, otherwise FALSE.
    /// </returns>
    public static bool operator ==([CanBeNull] UATimeZoneData left, [CanBeNull] UATimeZoneData right)
    {
        // This also returns true when both sides are null, so the null test below only sees one
        // null side.
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        if (left is null || right is null)
        {
            return false;
        }
        return left.Equals(right);
    }

    /// <summary>
    /// Returns an indication whether the left object is not equal to the right object.
    /// </summary>
    /// <param name="left">
    /// The left object.
    /// </param>
    /// <param name="right">
    /// The lright object.
    /// </param>
    /// <returns>
    /// TRUE if the structures are not equal, otherwise FALSE.
    /// </returns>
    public static bool operator !=([CanBeNull] UATimeZoneData left, [CanBeNull] UATimeZoneData right)
    {
        // Defined through == so the two operators can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction.
    /// If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultDaylightSavingInOffset)]
    [Description("If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction. If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.")]
    [DisplayName("Daylight Saving In Offset")]
    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool DaylightSavingInOffset
    {
        get { return _daylightSavingInOffset; }
        set { _daylightSavingInOffset = value; }
    }

    /// <summary>
    /// The offset in minutes from UtcTime.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultOffset)]
    [Description("The offset in minutes from UtcTime.")]
    [DisplayName("Offset")]
    [PropertyBehavior(true)]
    [ValidValue(Int16.MinValue)] // (Int16)0x8000
    [ValidValue((short)-1380)] // UTC-23
    [ValidValue((short)-60)] // UTC-1
    [ValidValue((short)-1)]
    [ValidValue((short)0)]
    [ValidValue((short)1)]
    [ValidValue((short)60)] // UTC+1
    [ValidValue((short)1380)] // UTC+23
    [ValidValue(Int16.MaxValue)] // 0x7FFF
    public short Offset
    {
        get { return _offset; }
        set { _offset = value; }
    }

    /// <summary>
    /// Returns an indication whether the specified object is equal to the current one.
    /// </summary>
    /// <param name="obj">
    /// The object to compare.
    /// </param>
    /// <returns>
    /// TRUE if the objects are equal, otherwise FALSE.
    /// </returns>
    public override bool Equals(object obj)
    {
        // The exact type is compared, so an object of any other type is never equal, even one
        // holding the same values.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }
        UATimeZoneData other = (UATimeZoneData)obj;
        return Equals(other);
    }

    /// <summary>
    /// Returns an indication whether the specified object is equal to the current one.
    /// </summary>
    /// <param name="other">
    /// The object to compare.
    /// </param>
    /// <returns>
    /// TRUE if the objects are equal, otherwise FALSE.
    /// </returns>
    public bool Equals([CanBeNull] UATimeZoneData other)
    {
        if (other is null)
        {
            return false;
        }

        // Only these two fields define equality, and GetHashCode must use the same ones.
        return (other.DaylightSavingInOffset == DaylightSavingInOffset) &&
                    (other.Offset == Offset);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>
    /// Hash code.
    /// </returns>
    public override int GetHashCode()
    {
        // Equal values must give equal hashes, so only the two fields that Equals compares are
        // used. The bool hashes to 1 or 0, so Offset 1 with DST gives 1 ^ 397 = 396.
        return DaylightSavingInOffset.GetHashCode() ^
            Offset*397;
    }

    /// <summary>
    /// Returns a string representation of the value.
    /// </summary>
    /// <returns>
    /// String representation of the value.
    /// </returns>
    public override string ToString()
    {
        // TimeSpan custom formats never print a sign, so the sign is added as a literal and "hh"
        // shows only the hours part of the magnitude. With DST, -90 gives "-01:30, DST", 0 gives
        // "00:00, DST" and 1500 gives "+01:00, DST" because the day is dropped. Without DST the
        // standard TimeSpan text is used, so -90 gives "-01:30:00".
        TimeSpan timeSpan = TimeSpan.FromMinutes(Offset);
        string offsetFormat =
            (timeSpan < TimeSpan.Zero ? @"\-" : (timeSpan == TimeSpan.Zero ? "" : @"\+")) + @"hh\:mm";
        string format = DaylightSavingInOffset ? "{0:" + offsetFormat + "}, DST" : "{0}";
        // The invariant culture keeps the text the same on every machine. The COM DisplayString
        // returns this same text.
        return String.Format(CultureInfo.InvariantCulture, format, timeSpan);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);
        // These keys are read back by the deserialization constructor, so renaming one breaks
        // reading data written before the rename.
        info.AddValue("DaylightSavingInOffset", DaylightSavingInOffset);
        info.AddValue("Offset", Offset);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._UATimeZoneData.DisplayString
    {
        get { return ToString(); }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // Elements are read in the order WriteXmlElement writes them, after the base content. The
        // names, namespace and default constants must stay the same on both sides for a value to
        // read back unchanged.
        DaylightSavingInOffset = reader.ReadElementContentAsBooleanWithDefault("DaylightSavingInOffset", XmlNs,
            DefaultDaylightSavingInOffset);
        Offset = reader.ReadElementContentAsShortWithDefault("Offset", XmlNs, DefaultOffset);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // This order, base first, then DaylightSavingInOffset, then Offset, must match
        // ReadXmlElement.
        writer.WriteElementStringAsBooleanWithDefault("DaylightSavingInOffset", XmlNs, DaylightSavingInOffset,
            DefaultDaylightSavingInOffset);
        writer.WriteElementStringAsShortWithDefault("Offset", XmlNs, Offset, DefaultOffset);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The XML namespace comes from the data contract of this type, so XML reading and writing
        // use the same namespace.
        get { return ObjectUtilities.DataContractStaticNamespace<UATimeZoneData>(this); }
    }

    [NotNull]
    UATimeZoneData DeepClone()
    {
        // Both fields are value types, so the copy constructor makes a full independent copy.
        return new UATimeZoneData(this);
    }

    Type ComTypes._UATimeZoneData.GetType()
    {
        return GetType();
    }
}

}
