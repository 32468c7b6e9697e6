/*
 * Declares the COM-visible, IUnknown-based interface through which COM clients read and edit a
 * discovered server record. The record holds a discovery URL, a record id, a list of capabilities
 * and a server name, along with members that behave like Object's (text, equality, hash, type and
 * copy). Because the interface is IUnknown-based, clients bind to members by vtable slot in
 * declaration order, so members must not be reordered or inserted. The Guid fixes the interface
 * identity for existing clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    #region Private Interface _UAServerOnNetwork
    /// <summary>
    /// Private interface to UAServerOnNetwork.
    /// </summary>
    /// <seealso cref="UAServerOnNetwork"/>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A DNS service record for OPC Unified Architecture (OPC UA).")]
    [Guid("83972BED-14E7-42F7-83A4-E226960B73DF")]
    [InterfaceKind(ComInterfaceKind.Private)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UAServerOnNetwork
    {
        #region Predictable Object Methods
        /// <summary>
        /// The new modifier hides the Object member of the same name, which puts these methods into
        /// the COM interface where clients can call them.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        new string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Predictable Object Properties
        /// <summary>
        /// DispId(0) makes this the default member in the COM type information, and its attribute
        /// routes it to Object.ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(Object.ToString))]
        string DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Predictable Extra Methods

        /// <summary>
        /// Returns plain object, so a COM caller gets an untyped reference and must query it for
        /// this interface before use.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
        #endregion

        #region Properties - Public Methods - Actual
        [CanBeNull]
        string DiscoveryUrlString { [Description("The URL string of the discovery endpoint.")] get; set; }

        int RecordId { [Description("A unique identifier for the record.")] get; set; }

        /// <summary>
        /// The annotations promise a non-null collection with non-null items, so a record without
        /// capabilities reads as an empty collection rather than null.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        StringCollection ServerCapabilities { [Description("The Server capabilities supported by the Server.")] get; set; }

        [CanBeNull]
        string ServerName { [Description("The name of the server specified in the mDNS announcement.")] get; set; }
        #endregion
    }
    #endregion
}
