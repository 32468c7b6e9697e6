using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// Specifies an OPC UA discovery query performed using a FindServers service.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("8CE2967D-7D3A-4C2C-8E6C-6D575B94A924")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UAFindServersDiscoveryQueryContract))]
    [MembersFrom(typeof(_UADiscoveryQuery))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_FindServers",
        Justification = "Service name from UA specification.")]
    public interface _UAFindServersDiscoveryQuery
    {
        /// <summary>
        /// Application types to be discovered.
        /// </summary>
        UAApplicationTypes ApplicationTypes { get; set; }
    }
}
