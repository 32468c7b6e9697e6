using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// An OPC UA discovery query on the specified endpoints.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("96493275-7EEE-4214-8BF8-3E410B306E4F")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UAEndpointDiscoveryQueryContract))]
    [MembersFrom(typeof(_UAFindServersDiscoveryQuery))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UAEndpointDiscoveryQuery
    {
        /// <summary>
        /// Discovery URI strings.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        StringCollection DiscoveryUriStrings { [return: NotNull] get; [param: NotNull] set; }
    }
}
