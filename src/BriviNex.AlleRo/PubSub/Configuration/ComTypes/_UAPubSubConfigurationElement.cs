/*
 * Declares the COM primary interface for the configuration element. It carries the object members,
 * a default display string and cloning, plus an enabled flag and a list of security key servers.
 * The configuration data interface repeats these members before adding connections and published
 * datasets. Callers bind through the IUnknown vtable.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The members of the MembersFrom type are redeclared rather than inherited so that they appear
    /// in the vtable. The member order is fixed by compiled clients.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("An element that represents the PubSub configuration.")]
    [Guid("F0A172D0-986C-4A8A-9FF5-60EAC4409764")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _UAPubSubConfigurationElement
    {
        // Base members.

        [Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull]
        Type GetType();

        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        // Properties.

        bool Enabled
        {
            [Description("The enabled state of the PubSub configuration.")]
            get;
            set;
        }

        /// <summary>
        /// Neither the collection nor its items can be null, and the setter replaces the whole
        /// collection. The group element interface declares its own security key server list as
        /// well.
        /// </summary>
        [NotNull, ItemNotNull]
        UADiscoveryElementCollection SecurityKeyServices
        {
            [Description("Defines one or more security key servers (SKS) that manage the security keys for the PubSub configuration.")]
            get;
            set;
        }
    }
}
