/*
 * Declares the COM-visible interface through which COM clients inspect the exception raised when
 * an OPC Classic result was not expected for the requested operation. It repeats the System.Object
 * members and the standard System.Exception members: message, stack trace, help link, source,
 * inner and base exception, target site, serialization, Data and HResult. This makes all of them
 * callable through this one IUnknown-based interface, whose vtable follows declaration order.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.EasyOpc.ComTypes;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.ComTypes
{
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("The exception that is thrown when an OPC Classic result (return value or an argument) was not expected for the requested operation.")]
    [Guid("70F5B05A-7A90-4609-9E3B-854CCF5016D4")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Exception2))]
    public interface _OpcResultException
    {
        #region Selected members of System.Object
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 makes DisplayString the default member COM clients read as the exception's
        /// value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.ComTypes._Exception2
        /// <summary>
        /// Message, StackTrace, InnerException and TargetSite are get-only here, while HelpLink and
        /// Source can also be set, as on System.Exception.
        /// </summary>
        [CanBeNull]
        String Message { [Description("Gets a message that describes the current exception.")] get; }

        [CanBeNull]
        String StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        [CanBeNull]
        String HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        [CanBeNull]
        String Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        /// <summary>
        /// As on System.Exception, GetBaseException follows InnerException links to the innermost
        /// cause, and returns the exception itself when it has no inner exception.
        /// </summary>
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [CanBeNull]
        Exception GetBaseException();

        /// <summary>
        /// Its parameters are .NET serialization types, and info is declared NotNull.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

        /// <summary>
        /// Data is exposed through the COM dictionary interface; the dictionary itself is never
        /// null, but its entries may be.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        _Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

        /// <summary>
        /// HResult is a signed 32-bit code; failure codes have the high bit set, so they read as
        /// negative Int32 values.
        /// </summary>
        Int32 HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }
        #endregion
    }
}
