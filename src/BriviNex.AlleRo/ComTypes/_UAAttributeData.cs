using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA.ComTypes
{


/// <summary>
/// A class that stores the value of an attribute, together with status code and timestamps.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A class that stores the value of an attribute, together with status code and timestamps.")]
[Guid("BD5F0FD1-2C0A-4735-9A4C-3321ED35C123")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UADataValue))]
public interface _UAAttributeData // interface is generated for COM exposure
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers. It returns the same text as
        // ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Formats the value of the current instance using the specified format.
    /// </summary>
    /// <param name="formatProvider">
    /// Ignored by this implementation. 
    /// </param>
    /// <returns>
    /// Returns the value of the current instance in the specified format. 
    /// </returns>
    [NotNull]
    [Description("Formats the value of the current instance using the specified format.")]
    [VBScriptCompatible(false)]
    string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    /// <summary>
    /// Converts the value of the current object to its equivalent string representation using the specified format.
    /// </summary>
    /// <param name="format">
    /// A string that contains format specifications, or null to use default format.
    /// <para />
    /// Format Specifier "OW" means "original Wire" - i.e. output the value exactly as it was received.
    /// </param>
    /// <returns>
    /// A string with the value of the current instance represented in the specified format. 
    /// </returns>
    [NotNull]
    [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
    string ToString([CanBeNull] string format);

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Determines whether the status code is bad.
    /// </summary>
    bool HasBadStatus
    {
        // HasBadStatus, HasGoodStatus and HasUncertainStatus are each derived from StatusCode and
        // reflect any change made to it.
        [Description("Determines whether the status code is bad.")]
        get;
    }

    /// <summary>
    /// Determines whether the status code is good.
    /// </summary>
    bool HasGoodStatus
    {
        [Description("Determines whether the status code is good.")]
        get;
    }

    /// <summary>
    /// Determines whether there is a (non-default) server timestamp in the data value.
    /// </summary>
    bool HasServerTimestamp
    {
        // A timestamp left at its default value counts as absent.
        [Description("Determines whether there is a (non-default) server timestamp in the data value.")]
        get;
    }

    /// <summary>
    /// Determines whether there is a (non-default) source timestamp in the data value.
    /// </summary>
    bool HasSourceTimestamp
    {
        // A timestamp left at its default value counts as absent.
        [Description("Determines whether there is a (non-default) source timestamp in the data value.")]
        get;
    }

    /// <summary>
    /// Determines whether the status code is uncertain.
    /// </summary>
    bool HasUncertainStatus
    {
        [Description("Determines whether the status code is uncertain.")]
        get;
    }

    /// <summary>
    /// Determines whether there is a valid value in the data value (depends on the status code).
    /// </summary>
    bool HasValue
    {
        // This depends on the status code, not on whether Value is null, so a value can be present
        // but not valid.
        [Description("Determines whether there is a valid value in the data value (depends on the status code).")]
        get;
    }

    /// <summary>
    /// Specifies the number of picoseconds intervals which shall be added to the server timestamp.
    /// </summary>
    [ValueLimits(0, 99999)]
    int ServerPicoseconds
    {
        // Valid range is 0 to 99999 inclusive. Example: 5000 means 5000 picosecond intervals added
        // to ServerTimestamp.
        [Description("Specifies the number of picoseconds intervals which shall be added to the server timestamp.")]
        get;
        // A value outside 0 to 99999 throws ArgumentOutOfRangeException.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// The server timestamp associated with the value. In UTC.
    /// </summary>
    DateTime ServerTimestamp
    {
        // The four ServerTimestamp properties show one timestamp in different forms, so setting
        // any of them changes the others.
        [Description("The server timestamp associated with the value. In UTC.")]
        get;
        set;
    }

    /// <summary>
    /// The server timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date. 
    /// </summary>
    double ServerTimestampDouble
    {
        // This is an OLE Automation date, counted in days as a double. Example: 1.5 is noon on 31
        // December 1899.
        [Description("The server timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        get;
        set;
    }

    /// <summary>
    /// The server timestamp associated with the value. In local time.
    /// </summary>
    DateTime ServerTimestampLocal
    {
        // The local-time form is converted from UTC, so the result depends on the time zone of the
        // machine.
        [Description("The server timestamp associated with the value. In local time.")]
        get;
        set;
    }

    /// <summary>
    /// The server timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date. 
    /// </summary>
    double ServerTimestampLocalDouble
    {
        [Description("The server timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        get;
        set;
    }

    /// <summary>
    /// Specifies the number of picoseconds intervals which shall be added to the source timestamp.
    /// </summary>
    [ValueLimits(0, 99999)]
    int SourcePicoseconds
    {
        // Valid range is 0 to 99999 inclusive, and this is added to SourceTimestamp.
        [Description("Specifies the number of picoseconds intervals which shall be added to the source timestamp.")]
        get;
        // A value outside 0 to 99999 throws ArgumentOutOfRangeException.
        [Throws(typeof(ArgumentOutOfRangeException))]
        set;
    }

    /// <summary>
    /// The source timestamp associated with the value. In UTC.
    /// </summary>
    DateTime SourceTimestamp
    {
        // The four SourceTimestamp properties show one timestamp in different forms, so setting
        // any of them changes the others.
        [Description("The source timestamp associated with the value. In UTC.")]
        get;
        set;
    }

    /// <summary>
    /// The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date. 
    /// </summary>
    double SourceTimestampDouble
    {
        // This is an OLE Automation date counted in days. Example: 1.5 is noon on 31 December
        // 1899.
        [Description("The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        get;
        set;
    }

    /// <summary>
    /// The source timestamp associated with the value. In local time.
    /// </summary>
    DateTime SourceTimestampLocal
    {
        // The local-time form is converted from UTC using the time zone of the machine.
        [Description("The source timestamp associated with the value. In local time.")]
        get;
        set;
    }

    /// <summary>
    /// The source timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date. 
    /// </summary>
    double SourceTimestampLocalDouble
    {
        [Description("The source timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        get;
        set;
    }

    /// <summary>
    /// The status code associated with the value (default value is "Good").
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UAStatusCode StatusCode
    {
        // Null is rejected with ArgumentNullException, so this is never null. The HasXxxStatus
        // flags and HasValue are derived from it.
        [Description("The status code associated with the value (default value is \"Good\").")]
        get;
        set;
    }

    /// <summary>
    /// Status information.
    /// </summary>
    StatusInfo StatusInfo
    {
        // Derived from the status data and read-only; change StatusCode instead.
        [Description("Status information.")]
        get;
    }

    /// <summary>
    /// The value of the data value.
    /// </summary>
    [CanBeNull]
    object Value
    {
        // Null here does not by itself mean there is no valid value; HasValue depends on the
        // status code.
        [Description("The value of the data value.")]
        get;
        set;
    }

    /// <summary>
    /// Returns the type of the Value, or null if there is no value.
    /// </summary>
    [CanBeNull]
    Type ValueType
    {
        // Null when there is no value.
        [Description("Returns the type of the Value, or null if there is no value.")]
        get;
    }

    /// <summary>
    /// Returns the type name of the Value, or an empty string if there is no value.
    /// </summary>
    [NotNull]
    string ValueTypeName
    {
        // Never null; it returns an empty string when there is no value, unlike ValueType, which
        // returns null.
        [Description("Returns the type name of the Value, or an empty string if there is no value.")]
        get;
    }

    /// <summary>
    /// Returns a value of the data value, formatted for display purposes.
    /// </summary>
    /// <returns>
    /// See remarks for detailed description of the formatting.
    /// </returns>
    [NotNull]
    [Description("Returns a value of the data value, formatted for display purposes.")]
    string DisplayValue();

    /// <summary>
    /// Sets the value of data value.
    /// </summary>
    /// <param name="value">The value to be stored in the DataValue object.</param>
    [Description("Sets the value of data value.")]
    void SetValue([CanBeNull] object value);
}


} // namespace BriviNex.EasyOpc.UA.ComTypes
