using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComTypes
{
    #region System namespace types

    /// <summary>Represents a generic error.</summary>
    [ComVisible(true)]
    [Guid("20842DED-34A1-47E9-95AC-AF81445FD242")]
    [Description("Represents a generic error.")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _GenericError
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 makes this the default member for COM and scripting clients. It is
            // declared to be implemented through object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Code, CodeType

        /// <summary>The code of the current error.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        Enum Code
        {
            // Code is typed as the base Enum, so clients get a boxed value of whatever enum the
            // error uses. CodeType tells which enum that is.
            [Description("The code of the current error.")]
            get;
        }

        /// <summary>The type of the error code.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        Type CodeType
        {
            // CodeType is never null. It is the type of Code, so the two are expected to agree.
            [Description("The type of the error code.")]
            get;
        }

        #endregion

        #region InnerException

        /// <summary>The exception instance that caused the current error.</summary>
        [CanBeNull]
        Exception InnerException
        {
            // This is null when the error has no underlying exception.
            [Description("The exception instance that caused the current error.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>A message that describes the current error.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [LocalizationRequired(true)]
        [NotNull]
        string Message
        {
            // Message is never null and is marked as requiring localization, so it should hold
            // user-facing text rather than fixed identifiers.
            [Description("A message that describes the current error.")]
            get;
        }

        #endregion
    }

    /// <summary>An exception thrown when the member with the specified name has not been found.</summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("F373D74C-F9BD-4349-AEED-970EBFA23D5F")]
    [Description("An exception thrown when the member with the specified name has not been found.")]
    [MembersFrom(typeof(_Exception2))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _MemberNotFoundException
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The members are declared in a fixed order on an IUnknown-only interface, which sets
            // the vtable layout that COM clients bind to. Reordering, inserting or removing
            // members breaks existing clients unless the GUID changes too.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>Gets a message that describes the current exception.</summary>
        [CanBeNull]
        string Message
        {
            // Message may be null here, unlike the Message of a generic error, which is declared
            // never null.
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        #endregion

        #region StackTrace

        /// <summary>Gets a string representation of the immediate frames on the call stack.</summary>
        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        #endregion

        #region HelpLink

        /// <summary>Gets or sets a link to the help file associated with this exception.</summary>
        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            // HelpLink and Source are the only settable members of the exception interfaces.
            set;
        }

        #endregion

        #region Source

        /// <summary>Gets or sets the name of the application or the object that causes the error.</summary>
        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        #endregion

        #region InnerException

        /// <summary>Gets the Exception instance that caused the current exception.</summary>
        [CanBeNull]
        Exception InnerException
        {
            // The inner exception is returned as a managed Exception, not as one of the portable
            // interfaces.
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        #endregion

        #region TargetSite

        /// <summary>Gets the method that throws the current exception.</summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            // TargetSite may be null, for example when the exception was never thrown.
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        #endregion

        #region GetBaseException

        /// <summary>Returns the Exception that is the root cause of one or more subsequent exceptions.</summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        #endregion

        #region GetObjectData

        /// <summary>Sets the SerializationInfo with information about the exception.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> parameter is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="SerializationException">The class name is null or HResult is zero (0).</exception>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion

        #region Data

        /// <summary>Gets a collection of key/value pairs that provide additional user-defined information about the exception.</summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            // The returned dictionary is never null. Its values may be null.
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        #endregion

        #region HResult

        /// <summary>Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.</summary>
        int HResult
        {
            // Only a getter is declared, so COM clients cannot change HResult through this
            // interface.
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }

        #endregion

        #region MemberName

        /// <summary>The name of the member that has not been found.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string MemberName
        {
            // MemberName is never null. It names the member that the failed lookup was looking
            // for.
            [Description("The name of the member that has not been found.")]
            get;
        }

        #endregion
    }

    /// <summary>
    /// A portable replacement for System.Exception
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("45305271-B85F-42B7-8F35-F22EC9FEF8F2")]
    [Description("A portable replacement for System.Exception.")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _Exception2
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 makes DisplayString the default value that scripting clients see.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>Gets a message that describes the current exception.</summary>
        [CanBeNull]
        string Message
        {
            // The member order of this interface fixes the vtable layout of every interface that
            // mirrors it. Keep those interfaces in step with it.
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        #endregion

        #region StackTrace

        /// <summary>Gets a string representation of the immediate frames on the call stack.</summary>
        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        #endregion

        #region HelpLink

        /// <summary>Gets or sets a link to the help file associated with this exception.</summary>
        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        #endregion

        #region Source

        /// <summary>Gets or sets the name of the application or the object that causes the error.</summary>
        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        #endregion

        #region InnerException

        /// <summary>Gets the Exception instance that caused the current exception.</summary>
        [CanBeNull]
        Exception InnerException
        {
            // This may be null when there is no inner exception.
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        #endregion

        #region TargetSite

        /// <summary>Gets the method that throws the current exception.</summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        #endregion

        #region GetBaseException

        /// <summary>Returns the Exception that is the root cause of one or more subsequent exceptions.</summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        #endregion

        #region GetObjectData

        /// <summary>Sets the SerializationInfo with information about the exception.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> parameter is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="SerializationException">The class name is null or HResult is zero (0).</exception>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData(
            [NotNull]
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context);

        #endregion

        #region Data

        /// <summary>Gets a collection of key/value pairs that provide additional user-defined information about the exception.</summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            // The dictionary itself is never null. Its elements may be null.
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        #endregion

        #region HResult

        /// <summary>Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.</summary>
        int HResult
        {
            // This property is read-only on this interface.
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }

        #endregion
    }

    /// <summary>
    /// A portable replacement for <c>System.FormatException</c>.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("DCDB33DC-9C30-496B-A680-2E447908D864")]
    [Description("A portable replacement for System.FormatException.")]
    [MembersFrom(typeof(_Exception2))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _FormatException2
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 makes this the default member for scripting clients.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>Gets a message that describes the current exception.</summary>
        [CanBeNull]
        string Message
        {
            // The member list copies the one on the portable exception interface in the same
            // order. Any change there needs the same change here.
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        #endregion

        #region StackTrace

        /// <summary>Gets a string representation of the immediate frames on the call stack.</summary>
        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        #endregion

        #region HelpLink

        /// <summary>Gets or sets a link to the help file associated with this exception.</summary>
        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        #endregion

        #region Source

        /// <summary>Gets or sets the name of the application or the object that causes the error.</summary>
        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        #endregion

        #region InnerException

        /// <summary>Gets the Exception instance that caused the current exception.</summary>
        [CanBeNull]
        Exception InnerException
        {
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        #endregion

        #region TargetSite

        /// <summary>Gets the method that throws the current exception.</summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        #endregion

        #region GetBaseException

        /// <summary>Returns the Exception that is the root cause of one or more subsequent exceptions.</summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        #endregion

        #region GetObjectData

        /// <summary>Sets the SerializationInfo with information about the exception.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> parameter is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="SerializationException">The class name is null or HResult is zero (0).</exception>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData(
            [NotNull]
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context);

        #endregion

        #region Data

        /// <summary>Gets a collection of key/value pairs that provide additional user-defined information about the exception.</summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            // The dictionary is never null. Its values may be null.
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        #endregion

        #region HResult

        /// <summary>Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.</summary>
        int HResult
        {
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }

        #endregion
    }

    /// <summary>
    /// An object that holds information.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("B9103DFD-BACE-4392-AFB0-FF2BFC9C7AB7")]
    [Description("An object that holds information.")]
    [MembersFrom(typeof(_Object2))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _Info
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        [ThrowsNothing]
        string DisplayString
        {
            // Unlike the other interfaces, this one declares that DisplayString throws nothing, so
            // scripts can read the default member without error handling.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Clone

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion
    }

    #endregion

    #region BriviNex.BaseLib namespace types

    /// <summary>
    /// A normalized object of System.Exception.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("55E17BB5-C01B-4B85-B9F7-EFE5DAF1B7FA")]
    [Description("A normalized exception.")]
    [MembersFrom(typeof(_Exception2))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _NormalizedException
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 makes this the default member for scripting clients.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>Gets a message that describes the current exception.</summary>
        [CanBeNull]
        string Message
        {
            // The members up to HResult mirror the portable exception interface in order. The
            // normalization members follow after them so that the shared vtable slots stay
            // aligned.
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        #endregion

        #region StackTrace

        /// <summary>Gets a string representation of the immediate frames on the call stack.</summary>
        [CanBeNull]
        string StackTrace
        {
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        #endregion

        #region HelpLink

        /// <summary>Gets or sets a link to the help file associated with this exception.</summary>
        [CanBeNull]
        string HelpLink
        {
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        #endregion

        #region Source

        /// <summary>Gets or sets the name of the application or the object that causes the error.</summary>
        [CanBeNull]
        string Source
        {
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        #endregion

        #region InnerException

        /// <summary>Gets the Exception instance that caused the current exception.</summary>
        [CanBeNull]
        Exception InnerException
        {
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        #endregion

        #region TargetSite

        /// <summary>Gets the method that throws the current exception.</summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        #endregion

        #region GetBaseException

        /// <summary>Returns the Exception that is the root cause of one or more subsequent exceptions.</summary>
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        #endregion

        #region GetObjectData

        /// <summary>Sets the SerializationInfo with information about the exception.</summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> parameter is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        /// <exception cref="SerializationException">The class name is null or HResult is zero (0).</exception>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion

        #region Data

        /// <summary>Gets a collection of key/value pairs that provide additional user-defined information about the exception.</summary>
        [ElementsCanBeNull]
        [NotNull]
        _Dictionary Data
        {
            [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
            get;
        }

        #endregion

        #region HResult

        /// <summary>Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.</summary>
        int HResult
        {
            [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
            get;
        }

        #endregion

        #region NormalizedData

        /// <summary>Normalized data.</summary>
        [ElementsCanBeNull]
        [NotNull]
        StringStringDictionary NormalizedData
        {
            // The normalized data maps strings to strings and is never null. Its values may be
            // null.
            [Description("Normalized data.")]
            get;
        }

        #endregion

        #region NormalizedInnerException

        /// <summary>Normalized inner exception.</summary>
        [CanBeNull]
        NormalizedException NormalizedInnerException
        {
            // This is null when there is no inner exception. Otherwise it holds the inner
            // exception in normalized form.
            [Description("Normalized inner exception.")]
            get;
        }

        #endregion

        #region OriginalType

        /// <summary>Type of the exception before normalization.</summary>
        [CanBeNull]
        Type OriginalType
        {
            // OriginalType may be null, for example when the type cannot be resolved.
            // OriginalTypeName is always available.
            [Description("Type of the exception before normalization.")]
            get;
        }

        #endregion

        #region OriginalTypeName

        /// <summary>Exception type name before normalization.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        string OriginalTypeName
        {
            // The name is never null, so it identifies the source exception even when OriginalType
            // is null.
            [Description("Exception type name before normalization.")]
            get;
        }

        #endregion
    }

    /// <summary>Contains information about an exception for an event.</summary>
    [ComVisible(true)]
    [Guid("11D2784C-114A-44DD-BD1B-40BE064F7C45")]
    [Description("Contains information about an exception for an event.")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _ExceptionEventArgs
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // The DispId of 0 makes this the default member for scripting clients.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Exception

        /// <summary>Contains the Exception carried by the event arguments.</summary>
        [CanBeNull]
        Exception Exception
        {
            // Exception may be null here. The failure variant of these event arguments declares it
            // never null.
            [Description("Contains the Exception carried by the event arguments.")]
            get;
        }

        #endregion

        #region Clone

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion
    }

    /// <summary>Contains information about a failure for an event.</summary>
    [ComVisible(true)]
    [Guid("2EC5B913-FB3B-4ADF-A41E-E7B13D6B234B")]
    [Description("Contains information about a failure for an event.")]
    [MembersFrom(typeof(_ExceptionEventArgs))]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _FailureEventArgs
    {
        #region ToString

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        #endregion

        #region Equals

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        /// <summary>Returns a hash code for the current object.</summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        #endregion

        #region GetType

        /// <summary>Gets the Type of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        #endregion

        #region DisplayString

        /// <summary>The display string for the current object.</summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(object.ToString))]
        string DisplayString
        {
            // Clone comes before Exception on this interface, which is the reverse of the order on
            // the exception event arguments interface. The two vtables therefore differ, and
            // neither interface can stand in for the other.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Clone

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region Exception

        /// <summary>Contains the Exception carried by the event arguments.</summary>
        [NotNull]
        Exception Exception
        {
            // Unlike on the exception event arguments interface, Exception is declared never null,
            // so a failure always carries the exception behind it.
            [Description("Contains the Exception carried by the event arguments.")]
            get;
        }

        #endregion
    }

    #endregion
}
