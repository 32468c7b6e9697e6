using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains parameters for OPC-UA read operations, such as the maximum age of the value.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("F50E67FF-583F-4666-956F-79A6E8992B9D")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Parameters))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_UAReadParametersContract))]
    public interface _UAReadParameters
    {
        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName { get; [param: CanBeNull] set; }
        /// <summary>
        /// Maximum age of the value to be read (in milliseconds).
        /// </summary>
        double MaximumAge { get; set; }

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
