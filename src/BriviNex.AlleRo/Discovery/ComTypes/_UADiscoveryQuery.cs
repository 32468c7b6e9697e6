/*
 * Declares the COM-visible, vtable-only base contract for OPC UA discovery queries, carrying only
 * the Object members, a default DisplayString and Clone. Query interfaces such as
 * _UALocalEndpointDiscoveryQuery name it in MembersFrom and restate these six members, in the same
 * order, at the top of their own declarations.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// The member order and the Guid form the binary contract for COM clients, so changing either
    /// breaks clients that are already built.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Specifies a discovery query in OPC Unified Architecture.")]
    [Guid("EB136E88-AED0-4506-B447-FF6CFFDCF4AD")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UADiscoveryQuery
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId(0) marks the COM default member, and ImplementedThrough ties its value to
        /// Object.ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
    }
}
