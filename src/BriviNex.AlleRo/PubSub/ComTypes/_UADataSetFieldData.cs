#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UADataSetFieldData Interface

    /// <summary>
    /// Contains data about the received dataset field.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("9E9EC982-3335-41D9-9A51-808C63C865EB")]
    [InterfaceKind(ComInterfaceKind.ClassLike)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADataValue))]
    [Description("Contains data about the received dataset field.")]
    public interface _UADataSetFieldData
    {
        //// Methods from Object -------------------------------------------------

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equality for COM callers goes through this member; it compares the field data contents,
        /// including value, status and timestamps.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// The hash code should stay consistent with Equals, so that field data that compares equal
        /// also hashes equal.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Declared again on the COM interface so that script clients can query the runtime type;
        /// the contract marks it as throwing nothing.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        //// Properties ----------------------------------------------------------

        #region Property DisplayString

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method Clone

        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        //// ---------------------------------------------------------------------

        #region Method ToString (2 overloads)

        [NotNull]
        [Description("Formats the value of the current instance using the specified format.")]
        [VBScriptCompatible(false)]
        string ToString([CanBeNull]string format, [CanBeNull]System.IFormatProvider formatProvider);

        /// <summary>
        /// This overload is exposed because the two-argument overload is marked as not compatible
        /// with VBScript; script callers use this one, with the current culture's formatting.
        /// </summary>
        [NotNull]
        [Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
        string ToString([CanBeNull]string format);

        #endregion

        #region Property HasBadStatus

        /// <summary>
        /// Determines whether the status code is bad (assuming it is not <c>null</c>).
        /// </summary>
        bool HasBadStatus { [Description("Determines whether the status code is bad.")] get; }

        #endregion

        #region Property HasGoodStatus

        /// <summary>
        /// Determines whether the status code is good (assuming it is not <c>null</c>).
        /// </summary>
        bool HasGoodStatus { [Description("Determines whether the status code is good.")] get; }

        #endregion

        #region Property HasServerTimestamp

        /// <summary>
        /// Determines whether there is a (non-default) server timestamp in the data value.
        /// </summary>
        bool HasServerTimestamp { [Description("Determines whether there is a (non-default) server timestamp in the data value.")] get; }

        #endregion

        #region Property HasSourceTimestamp

        /// <summary>
        /// Determines whether there is a (non-default) source timestamp in the data value.
        /// </summary>
        bool HasSourceTimestamp { [Description("Determines whether there is a (non-default) source timestamp in the data value.")] get; }

        #endregion

        #region Property HasUncertainStatus

        /// <summary>
        /// Determines whether the status code is uncertain (assuming it is not <c>null</c>).
        /// </summary>
        bool HasUncertainStatus { [Description("Determines whether the status code is uncertain.")] get; }

        #endregion

        #region Property HasValue

        /// <summary>
        /// Determines whether there is a valid value in the data value (depends on the status code).
        /// If there is, the <seealso cref="Value"/> property gives the value, accounting for whether it is
        /// <c>null</c> or nill value.
        /// </summary>
        bool HasValue { [Description("Determines whether there is a valid value in the data value (depends on the status code).")] get; }

        #endregion

        #region Property ServerPicoseconds

        /// <summary>
        /// Specifies the number of picoseconds intervals which shall be added to
        /// the server timestamp.
        /// </summary>
        int ServerPicoseconds { [Description("Specifies the number of picoseconds intervals which shall be added to the server timestamp.")] get; set; }

        #endregion

        #region Property ServerTimestamp (Read/Write)

        /// <summary>
        /// The server timestamp associated with the value. In UTC.
        /// </summary>
        System.DateTime ServerTimestamp { [Description("The server timestamp associated with the value. In UTC.")] get; set; }

        #endregion

        #region Property ServerTimestampDouble (Read/Write)

        /// <summary>
        /// The server timestamp associated with the value.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double ServerTimestampDouble
        {
            // This is ServerTimestamp in UTC expressed as an OLE Automation date, a count of days
            // since 30 December 1899; for example, 6:00 on 31 December 1899 is 1.25.
            [Description("The server timestamp associated with the value. In UTC, as double-precision floating-point number " +
                "that contains an OLE Automation date.")]
            get;
            // Setting this value changes ServerTimestamp and its local variants with it, because
            // they all present one instant.
            set;
        }

        #endregion

        #region Property ServerTimestampLocal (Read/Write)

        /// <summary>
        /// The server timestamp associated with the value.
        /// In local time.
        /// </summary>
        System.DateTime ServerTimestampLocal { [Description("The server timestamp associated with the value. In local time.")] get; set; }

        #endregion

        #region Property ServerTimestampLocalDouble

        /// <summary>
        /// The server timestamp associated with the value.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double ServerTimestampLocalDouble
        {
            // This differs from ServerTimestampDouble by the local UTC offset in days, for example
            // −5/24 ≈ −0.2083 for UTC−5.
            [Description("The server timestamp associated with the value. In local time, as double-precision floating-point number " +
                "that contains an OLE Automation date.")]
            get;
            // Because the conversion goes through local time, values set during a daylight-saving
            // change can be ambiguous.
            set;
        }

        #endregion

        #region Property SourcePicoseconds

        /// <summary>
        /// Specifies the number of picoseconds intervals which shall be added to
        /// the source timestamp.
        /// </summary>
        int SourcePicoseconds { [Description("Specifies the number of picoseconds intervals which shall be added to the source timestamp.")] get; set; }

        #endregion

        #region Property SourceTimestamp (Read/Write)

        /// <summary>
        /// The source timestamp associated with the value. In UTC.
        /// </summary>
        System.DateTime SourceTimestamp { [Description("The source timestamp associated with the value. In UTC.")] get; set; }

        #endregion

        #region Property SourceTimestampDouble (Read/Write)

        /// <summary>
        /// The source timestamp associated with the value.
        /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double SourceTimestampDouble
        {
            // This is SourceTimestamp in UTC expressed as an OLE Automation date; a whole number
            // means midnight, and 0.5 adds twelve hours.
            [Description("The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains " +
                "an OLE Automation date.")]
            get;
            // Setting this value changes SourceTimestamp and its local variants with it, because
            // they all present one instant.
            set;
        }

        #endregion

        #region Property SourceTimestampLocal (Read/Write)

        /// <summary>
        /// The source timestamp associated with the value.
        /// In local time.
        /// </summary>
        System.DateTime SourceTimestampLocal { [Description("The source timestamp associated with the value. In local time.")] get; set; }

        #endregion

        #region Property SourceTimestampLocalDouble (Read/Write)

        /// <summary>
        /// The source timestamp associated with the value.
        /// In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        double SourceTimestampLocalDouble
        {
            // This differs from SourceTimestampDouble by the local UTC offset in days, for example
            // 1/24 ≈ 0.0417 for UTC+1.
            [Description("The source timestamp associated with the value. In local time, as double-precision floating-point number that " +
                "contains an OLE Automation date.")]
            get;
            // Because the conversion goes through local time, values set during a daylight-saving
            // change can be ambiguous.
            set;
        }

        #endregion

        #region Property StatusCode (Read/Write/Modify)

        /// <summary>
        /// The status code associated with the value (default value is "Good").
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAStatusCode StatusCode { [Description("The status code associated with the value (default value is \"Good\").")] get; set; }

        #endregion

        #region Property StatusInfo

        /// <summary>
        /// Status information.
        /// </summary>
        StatusInfo StatusInfo { [Description("Status information.")] get; }

        #endregion

        #region Property Value (Read/Write)

        /// <summary>
        /// The value of the data value.
        /// </summary>
        [CanBeNull]
        object Value { [Description("The value of the data value.")] get; set; }

        #endregion

        #region Property ValueType

        /// <summary>
        /// Returns the type of the <see cref="Value"/>, or <c>null</c> if there is no value.
        /// </summary>
        [CanBeNull]
        Type ValueType { [Description("Returns the type of the Value, or null if there is no value.")] get; }

        #endregion

        #region Property ValueTypeName

        /// <summary>
        /// Returns the type name of the <see cref="Value"/>, or an empty string if there is no value.
        /// </summary>
        [NotNull]
        string ValueTypeName { [Description("Returns the type name of the Value, or an empty string if there is no value.")] get; }

        #endregion

        //// Methods -------------------------------------------------------------

        #region Method DisplayValue

        /// <summary>
        /// Returns a value of the data value, formatted for display purposes.
        /// </summary>
        [NotNull]
        [Description("Returns a value of the data value, formatted for display purposes.")]
        string DisplayValue();

        #endregion

        #region Method SetValue

        /// <summary>
        /// Sets the value of data value.
        /// </summary>
        [Description("Sets the value of data value.")]
        void SetValue([CanBeNull]object value);

        #endregion
    }

    #endregion
}
