/*
 * Declares three COM-visible dispatch interfaces that expose two discovery queries and a server
 * filter to COM clients, each with its own fixed interface Guid. All three repeat the same
 * System.Object members, a default DisplayString property and Clone, then add their own query or
 * filter properties. The string and collection properties carry nullability annotations that state
 * what an implementation must accept and return.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
#region ================= Interfaces =================================

/// <summary>
/// The Guid identifies this interface to COM clients, so changing it breaks any client bound to the
/// old identifier.
/// </summary>
[Description("An OPC UA discovery query for applications on a network.")]
[CLSCompliant(false), ComVisible(true), InterfaceKind(ComInterfaceKind.Dispatch), MembersFrom(typeof(_UADiscoveryQuery))]
[Guid("CD4B741D-9B6B-42AD-9274-0FDB53DA6CB7")]
public interface _UANetworkDiscoveryQuery
{
    /// <summary>
    /// Redeclaring the System.Object members puts them on the interface itself so that COM callers
    /// can reach them through dispatch.
    /// </summary>
    [CanBeNull][Description("Returns a string that represents the current object.")] String ToString();
    [Description("Determines whether the specified object is equal to the current object.")] bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")] int GetHashCode();
    [CanBeNull][Description("Gets the Type of the current instance.")] Type GetType();

    /// <summary>
    /// DispId 0 makes DisplayString the default member, so a COM client that reads the object as a
    /// plain value gets this string.
    /// </summary>
    [DispId(0)][CanBeNull] String DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")][NotNull] object Clone();

    /// <summary>
    /// The getter is annotated never null while the setter accepts null, so an implementation has
    /// to turn a null assignment into some non-null string.
    /// </summary>
    [NotNull] String DiscoveryHost { [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")] get; [param: CanBeNull] set; }

    /// <summary>
    /// The InvalidValue attribute pairs a null value with ArgumentNullException, so unlike the
    /// string properties a null collection is declared invalid rather than accepted.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))][NotNull] StringCollection ServerCapabilityFilter { [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")] get; set; }
}


/// <summary>
/// This interface has the same shape as the network query, but with ApplicationTypes in place of
/// the capability filter.
/// </summary>
[Description("An OPC UA discovery query for applications local to a specified host.")]
[CLSCompliant(false), ComVisible(true), InterfaceKind(ComInterfaceKind.Dispatch), MembersFrom(typeof(_UAFindServersDiscoveryQuery))]
[Guid("92F2028A-D199-400B-89C8-6D9FACD5CC3B")]
public interface _UALocalDiscoveryQuery
{
    [CanBeNull][Description("Returns a string that represents the current object.")] String ToString();
    [Description("Determines whether the specified object is equal to the current object.")] bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")] int GetHashCode();
    [CanBeNull][Description("Gets the Type of the current instance.")] Type GetType();

    [DispId(0)][CanBeNull] String DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")][NotNull] object Clone();

    UAApplicationTypes ApplicationTypes { [Description("Application types to be discovered.")] get; set; }
    [NotNull] String DiscoveryHost { [Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")] get; [param: CanBeNull] set; }
}


/// <summary>
/// MembersFrom here points at a base-library info interface rather than at a discovery-query
/// interface as in the two queries above.
/// </summary>
[Description("A filter used to find servers that meet the specified criteria.")]
[CLSCompliant(false), ComVisible(true), InterfaceKind(ComInterfaceKind.Dispatch), MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[Guid("9C92CE87-FCB5-44C7-8AF2-6A0404806E2A")]
public interface _UAQueryServersFilter
{
    [CanBeNull][Description("Returns a string that represents the current object.")] String ToString();
    [Description("Determines whether the specified object is equal to the current object.")] bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")] int GetHashCode();
    [CanBeNull][Description("Gets the Type of the current instance.")] Type GetType();

    [DispId(0)][CanBeNull] String DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")][NotNull] object Clone();

    /// <summary>
    /// Like DiscoveryHost, these three string setters take null while their getters promise a
    /// non-null value.
    /// </summary>
    [NotNull] String ApplicationName { [Description("The ApplicationName of the Applications to return.")] get; [param: CanBeNull] set; }
    [NotNull] String ApplicationUriString { [Description("The ApplicationUri of the Servers to return.")] get; [param: CanBeNull] set; }
    [NotNull] String ProductUriString { [Description("The ProductUri of the Servers to return.")] get; [param: CanBeNull] set; }
    /// <summary>
    /// This property is declared the same way as ServerCapabilityFilter: the getter promises a
    /// non-null collection and null is declared invalid.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))][NotNull] StringCollection ServerCapabilities { [Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")] get; set; }
}

#endregion

} // namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
