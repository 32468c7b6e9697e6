using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Network.ComTypes;

#nullable disable

/// <summary>
/// BriviNex.BaseLib.Network.HostElement -- COM Interface _HostElement
/// </summary>

#region COM GUIDs
[Guid("AA9578B4-91AA-4486-8DF2-66A87FFF31AD")]
#endregion
[ComVisible(true)]
[Description("Contains information gathered about a host (computer).")]
[MembersFrom(typeof(BaseLib.ComTypes._Info))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _HostElement
{
    #region Information About the Instance of the Object
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>The exact runtime type of the current instance.</returns>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    /// <remarks>The display string is useful for customer presentation as well as for debugging.</remarks>
    [CanBeNull]
    [DispId(0), ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    #endregion
    #region Public methods
    /// <summary>
    /// Gets a copy of this object.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    #endregion
    #region Public properties
    #region Public properties - accessors
    /// <summary>
    /// The name of the host.
    /// </summary>
    [NotNull]
    [ValueDomain(typeof(BaseLib.Networking.ValueDomains.DnsComputerNameValueDomain))]
    string HostName { [Description("The name of the host.")] get; [CanBeNull] set; }

    /// <summary>
    /// Determines whether the host name is a local host.
    /// </summary>
    bool IsLocal { [Description("Determines whether the host name is a local host.")] get; }
    #endregion
    #endregion
}
