using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Network.ComTypes;

#nullable disable

/// <summary>
/// BriviNex.BaseLib.Network.ComputerElement -- COM Interface _ComputerElement
/// </summary>

#region COM GUIDs
[Guid("53D65B90-D8C7-46D6-9988-766A54843133")]
#endregion
[ComVisible(true)]
[Description("Contains information gathered about a computer (machine).")]
[MembersFrom(typeof(BaseLib.ComTypes._Info))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _ComputerElement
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
    /// The name of the computer.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The computer name is written in the UNC (Universal naming convention) notation, and simple DNS name is also accepted. For local computer, the UNC name is <c>\\.</c> (backslash, backslash, "dot").
    /// Therefore, the following values indicate the localhost computer:
    /// </para>
    /// <list type="bullet">
    /// <item><c>null</c> (null name is interpreted as localhost).</item>
    /// <item><c>\\.</c> ("backslash" "backslash" "dot" is the UNC representation of localhost computer).</item>
    /// </list>
    /// <para>
    /// The '<c>localhost</c>' name is interpreted as the DNS name of the localhost. Therefore,
    /// if the DNS name of the localhost is '<c>localhost</c>', it refers to the local computer.
    /// </para>
    /// </remarks>
    [NotNull]
    [ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))]
    string MachineName { [Description("The name of the computer.")] get; [CanBeNull] set; }

    /// <summary>
    /// Determines whether the machine name is empty.
    /// </summary>
    bool IsLocal { [Description("Determines whether the machine name is empty.")] get; }
    #endregion
    #endregion
}
