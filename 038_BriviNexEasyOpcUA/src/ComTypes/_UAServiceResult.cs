using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// The service result combines the status code and diagnostic information.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("4FC070CC-3154-410D-8C6C-102D49B9E192")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_UAServiceResultContract))]
    public interface _UAServiceResult
    {
        /// <summary>
        /// Additional diagnostic/debugging information associated with the operation.
        /// </summary>
        [NotNull]
        string AdditionalInfo { get; [param: CanBeNull] set; }

        /// <summary>
        /// The localized description for the status code.
        /// </summary>
        [CanBeNull]
        string Description { get; set; }

        /// <summary>
        /// Nested error information.
        /// </summary>
        [CanBeNull]
        UAServiceResult InnerResult { get; set; }

        /// <summary>
        /// The qualified name of the symbolic identifier associated with the status code.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAQualifiedName QualifiedSymbolicId { get; set; }

        /// <summary>
        /// Returns a formatted string with the contents of the service result.
        /// </summary>
        [NotNull]
        string Text { get; }

        /// <summary>
        /// The status code associated with the service result.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAStatusCode StatusCode { get; set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();
    }
}
