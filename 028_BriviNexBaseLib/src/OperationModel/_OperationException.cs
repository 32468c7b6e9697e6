#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.OperationModel
{
    #region Interface _OperationException

    /// <summary>
    /// Exceptions arising from performing operations.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Description("Exceptions arising from performing operations.")]
    [Guid("33B3C6E9-784C-41DA-BDCF-A05A45CA274E")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [MembersFrom(typeof(System.Runtime.InteropServices._Exception))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OperationException
    {
        #region Common COM members

        #region ToString

        /// <summary>
        /// A dual interface exposing the members of System.Runtime.InteropServices._Exception to
        /// COM and script clients. The object members are redeclared with "new" so they appear in
        /// the COM view.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        #endregion

        #region Equals

        /// <summary>
        /// This compares the exception objects. It is not an equality on error codes.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        #endregion

        #region GetType

        /// <summary>
        /// This returns the concrete exception type, which lets COM callers tell failure kinds
        /// apart.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        #endregion

        #endregion

        #region DisplayString

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member for late-bound access on the dual interface.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region Message

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string Message
        {
            // This may be null.
            [Description("Gets a message that describes the current exception.")]
            get;
        }

        #endregion

        #region StackTrace

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [CanBeNull]
        string StackTrace
        {
            // This may be null, for example for an exception that was never thrown.
            [Description("Gets a string representation of the immediate frames on the call stack.")]
            get;
        }

        #endregion

        #region HelpLink

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [CanBeNull]
        string HelpLink
        {
            // Settable by callers. Null means there is no help link.
            [Description("Gets or sets a link to the help file associated with this exception.")]
            get;
            set;
        }

        #endregion

        #region Source

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [CanBeNull]
        string Source
        {
            // Settable, so the origin can be overridden after the exception is created.
            [Description("Gets or sets the name of the application or the object that causes the error.")]
            get;
            set;
        }

        #endregion

        #region InnerException

        /// <summary>
        /// Gets the Exception instance that caused the current exception.
        /// </summary>
        [CanBeNull]
        Exception InnerException
        {
            // This is the next link in the chain that summaries walk. A null value ends the chain.
            [Description("Gets the Exception instance that caused the current exception.")]
            get;
        }

        #endregion

        #region TargetSite

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        [CanBeNull]
        MethodBase TargetSite
        {
            // This may be null when the throwing method is not known.
            [Description("Gets the method that throws the current exception.")]
            get;
        }

        #endregion

        #region GetBaseException

        /// <summary>
        /// Returns the Exception that is the root cause of one or more subsequent exceptions.
        /// </summary>
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();

        #endregion

        #region GetObjectData

        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion

        #region ErrorCode

        /// <summary>
        /// The code of the error, if available.
        /// </summary>
        int ErrorCode
        {
            // This is read-only here. The meaning of 0 is not defined by this interface.
            [Description("The code of the error, if available.")]
            get;
        }

        #endregion
    }

    #endregion
}
