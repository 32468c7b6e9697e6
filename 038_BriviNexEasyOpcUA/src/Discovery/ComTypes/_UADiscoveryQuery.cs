using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// Specifies a discovery query in OPC Unified Architecture.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("EB136E88-AED0-4506-B447-FF6CFFDCF4AD")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UADiscoveryQueryContract))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UADiscoveryQuery
    {
    }
}
