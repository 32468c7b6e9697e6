/*
 * Declares the COM-visible interface of the exception raised when an OPC UA return value or
 * argument does not fit the requested operation. Its members mirror System.Exception, so COM
 * callers can inspect message, stack, inner cause, data and HRESULT without a managed exception
 * type. _Exception2 is named as a further member source, and the interface adds no members or
 * logic beyond these.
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
    [Description("The exception that is thrown when an OPC UA result (return value or an argument) was not expected for the requested operation.")]
    [Guid("DCB10B57-CD3F-46ED-8BB8-43D6F12F624B")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Exception2))]
    public interface _UAResultException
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

        /// <summary>
        /// HelpLink and Source are the only members this interface lets a caller assign.
        /// </summary>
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

        /// <summary>
        /// Following InnerException, or calling GetBaseException, reaches the underlying failure.
        /// Both are CanBeNull.
        /// </summary>
        [CanBeNull]
        Exception InnerException
        {
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        /// <summary>
        /// VBScriptCompatible(false) flags this method for VBScript callers, whose parameters are
        /// .NET serialization types. The Throws attributes list ArgumentNullException for a null
        /// info and SerializationException.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        /// <summary>
        /// This is exposed through the _Dictionary interface. The collection itself is NotNull,
        /// while ElementsCanBeNull allows null entries.
        /// </summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        /// <summary>
        /// Only a getter is declared, although the description mentions setting, so COM callers can
        /// read but not change the HRESULT through this interface.
        /// </summary>
        int HResult
        {
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }
    }
}
