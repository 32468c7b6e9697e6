/*
 * Declares the COM primary interface for a whole PubSub configuration. It exposes the object
 * members and cloning, together with the enabled flag and the security key server list from the
 * configuration element. It adds the connection collection and the published dataset folder, both
 * read-only. The connections lead on to writer groups through the connection interface, so this is
 * the root object COM clients navigate from.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The MembersFrom type's members are repeated here so they sit in this interface's vtable.
    /// Their order and the Guid must stay unchanged for compiled clients.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents the PubSub configuration.")]
    [Guid("00889884-908B-4644-A325-01ED63D49D78")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubConfigurationElement))]
    public interface _UAPubSubConfigurationData
    {
        // Base members.

        [Description("Returns a string that represents the current object.")]
        [NotNull] string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull] Type GetType();

        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull] string DisplayString { [Description("The display string for the current object.")] get; }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull] object Clone();

        // Members from _UAPubSubConfigurationElement.

        bool Enabled
        {
            [Description("The enabled state of the PubSub configuration.")]
            get;
            set;
        }

        /// <summary>
        /// Both the collection and its items are annotated as non-null. Unlike Connections, this
        /// property can be replaced through its setter.
        /// </summary>
        [NotNull, ItemNotNull]
        UADiscoveryElementCollection SecurityKeyServices
        {
            [Description("Defines one or more security key servers (SKS) that manage the security keys for the PubSub configuration.")]
            get;
            set;
        }

        // Members specific to the type.

        [NotNull, ItemNotNull]
        UAPubSubConnectionDataCollection Connections
        {
            // There is no setter, so clients change connections by calling Add, Remove or Clear on
            // the returned collection rather than by assigning a new one.
            [Description("Contains the configured PubSub connections.")]
            get;
        }

        /// <summary>
        /// This property is also read-only and never null. Datasets are edited inside the returned
        /// folder object.
        /// </summary>
        [NotNull]
        UADataSetFolderData PublishedDataSets
        {
            [Description("Contains the configured published datasets.")]
            get;
        }
    }
}
