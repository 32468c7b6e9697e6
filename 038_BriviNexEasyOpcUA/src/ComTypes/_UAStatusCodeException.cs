using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// An exception generated when the OPC-UA status code is not as expected.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("3F285DEA-2A11-408B-9C9B-8304F9A675F5")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Exception))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [ContractClass(typeof(_UAStatusCodeExceptionContract))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _UAStatusCodeException
    {
        /// <summary>
        /// A status code that describes the result of a service or operation.
        /// </summary>
        [NotNull]
        UAStatusCode StatusCode { get; }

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
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        [VBScriptCompatible(false)]
        [SecurityCritical]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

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
