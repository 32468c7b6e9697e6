/*
 * Declares the COM-visible interface of the exception raised for an OPC UA-defined error. Besides
 * the System.Exception members, it carries the UA-side detail: a service result that combines
 * status code and diagnostics, an error ID, an internal numeric code, and the method of the
 * originating exception. ServiceTargetSite, HelpLink and Source are settable, and SetStackTrace
 * replaces the reported trace. _Exception2 is named as a further member source.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Runtime;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Navigation;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantEmptyNamespaceBody

namespace BriviNex.EasyOpc.UA.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An exception thrown when a UA defined error occurs.")]
    [Guid("24E865DB-0521-4A10-A995-42B21CB201FF")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Exception2))]
    public interface _UAServiceException
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId(0) makes this the default member for late-bound callers, and ImplementedThrough
        /// names object's ToString as its source.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [CanBeNull]
        string Message
        {
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        [CanBeNull]
        Exception InnerException
        {
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        /// <summary>
        /// TargetSite reports the method that threw this exception. ServiceTargetSite, further
        /// below, reports the originating exception's method and can be assigned.
        /// </summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        /// <summary>
        /// This is exposed through the _Dictionary interface. The collection is NotNull, while
        /// ElementsCanBeNull allows null entries.
        /// </summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        /// <summary>
        /// Only a getter is declared, so the HRESULT is read-only through this interface despite
        /// the wording of the description.
        /// </summary>
        int HResult
        {
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }

        /// <summary>
        /// This is an empty string rather than null when there is no error, in line with the
        /// NotNull annotation, so callers test for empty.
        /// </summary>
        [NotNull]
        string ErrorId
        {
            [Description("The error Id. Empty string when no error.")]
            get;
        }

        int InternalCode
        {
            [Description("The internal numerical code of the service exception.")]
            get;
        }

        /// <summary>
        /// The result is annotated NotNull. Its status code, description and nested results are
        /// reached through the members of _UAServiceResult.
        /// </summary>
        [NotNull]
        UAServiceResult ServiceResult
        {
            [Description("The service result (combines the status code and diagnostic information) associated with the exception.")]
            get;
        }

        /// <summary>
        /// This differs from TargetSite in naming the originating method, and it is CanBeNull on
        /// both get and set.
        /// </summary>
        [CanBeNull]
        MethodBase ServiceTargetSite
        {
            [Description("Gets the method that throws the originating exception.")]
            get;
            set;
        }

        /// <summary>
        /// StackTrace has no setter here, so this method is the interface's only way to change the
        /// reported trace. It accepts null.
        /// </summary>
        [Description("Sets the stack trace for this exception.")]
        void SetStackTrace([CanBeNull] string value);
    }
}
