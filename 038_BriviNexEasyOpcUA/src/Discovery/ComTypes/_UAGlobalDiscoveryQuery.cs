using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// An OPC UA discovery query for searching the applications globally in the administrative domain.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("8455D571-9EE7-4315-A534-AECDEA511114")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UAGlobalDiscoveryQueryContract))]
    [MembersFrom(typeof(_UADiscoveryQuery))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UAGlobalDiscoveryQuery
    {
        /// <summary>
        /// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Gds")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor GdsEndpointDescriptor { get; set; }

        /// <summary>
        /// A filter used to find servers that meet the specified criteria.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAQueryServersFilter QueryServersFilter { get; set; }
    }
}
