using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation.ComTypes
{
#pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"

#if (BRIVINEX_UNITTESTLIB)
#else
    [ComVisible(true)]
    [Guid("41B99F03-76BE-4F86-98C1-3C9CD5350E78")]
    [Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("Provides data for the log entry event handlers.")]
    public interface _LogEntryEventArgs
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        Int32 GetHashCode();

        [CanBeNull]
        [Annotations.ThrowsNothing]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        [DispId(0), CanBeNull]
        [Annotations.ImplementedThrough(typeof(Object), nameof(ToString))]
        String DisplayString { [Description("The display string for the current object.")] get; }

        Int16 Category { [Description(@"The application-specific subcategory associated with the message.")] get; set; }

        Int32 EntryType { [Description(@"Specifies the event type of an event log entry.")] get; set; }

        Int32 EventId { [Description(@"The application-specific identifier for the event.")] get; set; }

        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        String Message { [Description(@"The message text.")] get; [CanBeNull] set; }

        [CanBeNull]
        Object RawData
        {
            [Description(@"An array of bytes that holds the binary data associated with the entry.")]
            get;
            [Annotations.VB6Compatible(false)]
            set;
        }

        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        String Source { [Description(@"The name of the event source.")] get; [CanBeNull] set; }

        DateTime Timestamp { [Description("Date and time of the log entry message. In UTC.")] get; set; }

        Double TimestampDouble
        {
            [Description("Date and time of the log entry message. In UTC," + " as double-precision floating-point number that contains an OLE Automation date.")]
            get;
            set;
        }

        DateTime TimestampLocal { [Description("Date and time of the log entry message. In local time.")] get; set; }

        Double TimestampLocalDouble
        {
            [Description("Date and time of the log entry message. In local time," + " as double-precision floating-point number that contains an OLE Automation date.")]
            get;
            set;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();

        /// <summary>
        /// Sets an array of bytes that holds the binary data associated with the entry.
        /// </summary>
        /// <param name="rawData">An array of bytes that holds the binary data associated with the entry.
        /// </param>
        /// <remarks>
        /// There is an ambiguity error when using Visual Basic for Applications when
        /// the <c>RawData</c> property is written to with an array of an element type
        /// other than <c>Byte</c>. Therefore, the property should be declared as of type <c>Object</c>
        /// to make it acceptable for Visual Basic for Applications;
        /// but, because the full type information would be lost, we offer a substitute method
        /// parameterized by <c>Object</c> and having the correct semantics.
        /// </remarks>
        [Description("Sets an array of bytes that holds the binary data associated with the entry.")]
        void SetRawData([CanBeNull] Object rawData);
    }

#endif
}
