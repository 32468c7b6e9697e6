using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// An exception thrown when a UA defined error occurs.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("24E865DB-0521-4A10-A995-42B21CB201FF")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Exception))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAServiceException
    {
        /// <summary>
        /// The internal numerical code of the service exception.
        /// </summary>
        int InternalCode { get; }

        /// <summary>
        /// The service result (combines the status code and diagnostic information) associated with the exception.
        /// </summary>
        [NotNull]
        UAServiceResult ServiceResult { get; }

        /// <summary>
        /// Gets the method that throws the originating exception.
        /// </summary>
        [CanBeNull]
        MethodBase ServiceTargetSite { get; }

        #region Inherited from Exception

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        [CanBeNull]
        string Message { get; }

        /// <summary>
        /// Gets a string representation of the immediate frames on the call stack.
        /// </summary>
        [CanBeNull]
        string StackTrace { get; }

        /// <summary>
        /// Gets or sets a link to the help file associated with this exception.
        /// </summary>
        [CanBeNull]
        string HelpLink { get; set; }

        /// <summary>
        /// Gets or sets the name of the application or the object that causes the error.
        /// </summary>
        [CanBeNull]
        string Source { get; set; }

        /// <summary>
        /// Gets the Exception instance that caused the current exception.
        /// </summary>
        [CanBeNull]
        Exception InnerException { get; }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        [CanBeNull]
        MethodBase TargetSite { get; }

        /// <summary>
        /// Returns the Exception that is the root cause of one or more subsequent exceptions.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Exception GetBaseException();

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [VBScriptCompatible(false)]
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        int GetHashCode();

        #endregion

        #region Object

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { get; }

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        #endregion
    }
}
