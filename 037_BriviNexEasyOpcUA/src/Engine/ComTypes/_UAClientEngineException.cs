/*
 * Declares the COM-visible dual interface that exposes an OPC-UA client engine exception to COM
 * clients. It re-declares the members of System.Exception and of object so they can be reached
 * through IDispatch or the vtable. The fixed Guid identifies the interface to COM, so changing it
 * breaks COM clients already built against it. Nullability and description attributes document
 * each member for callers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    [System.CLSCompliant(false), ComVisible(true)]
    [Guid("FB6388F4-EDD4-42E4-9666-ED609791F194")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), InterfaceKind(ComInterfaceKind.CoClass)]
    [Description("An exception that originates in the OPC-UA client engine and not in the OPC service (or OPC-UA SDK).")]
    [MembersFrom(typeof(_Exception2))]
    public interface _UAClientEngineException
    {
        /// <summary>
        /// The new modifier marks that these members deliberately hide the object members of the
        /// same name. That puts ToString, Equals, GetHashCode and GetType on the interface itself
        /// and within reach of COM.
        /// </summary>
        [CanBeNull, Description("Returns a string that represents the current object.")]
        new string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        [CanBeNull, Description("Gets the Type of the current instance.")]
        new Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member in COM, so a client that uses the object
        /// as a plain value gets the ToString text.
        /// </summary>
        [DispId(0), CanBeNull, ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [CanBeNull]
        string Message { [return: CanBeNull, Description("Gets a message that describes the current exception.")]get; }

        [CanBeNull]
        string StackTrace { [return: CanBeNull, Description("Gets a string representation of the immediate frames on the call stack.")]get; }

        /// <summary>
        /// HelpLink and Source have setters here, while HResult and ErrorCode below only have
        /// getters.
        /// </summary>
        [CanBeNull]
        string HelpLink { [return: CanBeNull, Description("Gets or sets a link to the help file associated with this exception.")]get; [param: CanBeNull]set; }

        [CanBeNull]
        string Source { [return: CanBeNull, Description("Gets or sets the name of the application or the object that causes the error.")]get; [param: CanBeNull]set; }

        [CanBeNull]
        Exception InnerException { [return: CanBeNull, Description("Gets the Exception instance that caused the current exception.")]get; }

        [CanBeNull]
        MethodBase TargetSite { [return: CanBeNull, Description("Gets the method that throws the current exception.")]get; }

        [CanBeNull, Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        /// <summary>
        /// Marked as not VBScript-compatible; info must not be null.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        /// <summary>
        /// Data is exposed through the COM dictionary interface _Dictionary rather than
        /// IDictionary, and it is declared never to be null.
        /// </summary>
        [NotNull]
        _Dictionary Data { [return: NotNull, Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]get; }

        int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

        int ErrorCode { [Description("Gets the error code that is associated with this exception.")] get; }
    }
}
