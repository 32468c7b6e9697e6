using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents information about configuration changes in the information published for a dataset.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Indicates configuration changes in the information published for a dataset.")]
    [Guid("0514BCB9-150D-4D3B-9498-E068EEA87043")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    public interface _UAConfigurationVersion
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
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            // DispId 0 makes this the default member for late-bound clients, and its text comes
            // from Object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Determines whether this configuration version is a null configuration version.
        /// </summary>
        bool IsNull
        {
            // A null configuration version is only reported here; this interface offers no setter
            // for it.
            [Description("Determines whether this configuration version is a null configuration version.")]
            get;
        }

        /// <summary>
        /// Gets or sets the time of the last major change of the dataset content, expressed as date/time.
        /// </summary>
        DateTime MajorVersionDateTime
        {
            // This property is the UTC view of the major version, and MajorVersionDateTimeLocal is
            // the local time view of the same moment.
            [Description("Reflects the time of the last major change of the dataset content, expressed as date/time. In UTC.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time of the last major change of the dataset content, expressed as date/time.
        /// </summary>
        DateTime MajorVersionDateTimeLocal
        {
            // This is the local time counterpart of MajorVersionDateTime, not a separate stored
            // value.
            [Description("Reflects the time of the last major change of the dataset content, expressed as date/time. In local time.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time of the last major change of the dataset content.
        /// </summary>
        [VBScriptCompatible(false)]
        [ValueLimits(0L, UInt32.MaxValue)]
        [VB6Compatible(false)]
        long MajorVersionTime
        {
            // The value is a long so that the whole unsigned 32-bit range from 0 to 4294967295
            // fits; for the same reason the property is marked as not usable from VB6 or VBScript.
            [Description("Reflects the time of the last major change of the dataset content.")]
            get;
            // A value outside 0 to UInt32.MaxValue raises ArgumentOutOfRangeException; for
            // example, -1 and 4294967296 are both rejected.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// Gets or sets the time of the last change, expressed as date/time.
        /// </summary>
        DateTime MinorVersionDateTime
        {
            // This property is the UTC view of the minor version, and MinorVersionDateTimeLocal is
            // the local time view of the same moment.
            [Description("Reflects the time of the last change, expressed as date/time. In UTC.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time of the last change, expressed as date/time.
        /// </summary>
        DateTime MinorVersionDateTimeLocal
        {
            [Description("Reflects the time of the last change, expressed as date/time. In local time.")]
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the time of the last change.
        /// </summary>
        [VBScriptCompatible(false)]
        [ValueLimits(0L, UInt32.MaxValue)]
        [VB6Compatible(false)]
        long MinorVersionTime
        {
            // The value is a long so that the unsigned 32-bit range fits, and for that reason it
            // is hidden from VB6 and VBScript clients.
            [Description("Reflects the time of the last change.")]
            get;
            // A value below 0 or above 4294967295 raises ArgumentOutOfRangeException.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
    }
}
