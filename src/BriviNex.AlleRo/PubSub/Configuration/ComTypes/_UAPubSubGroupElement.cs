/*
 * Declares the COM primary interface for a PubSub group element. It repeats the object members,
 * cloning, and the name, custom properties and enabled flag of the component element. It then adds
 * a maximum network message size in two integer widths, a security group id, a list of security
 * key servers and a message security mode. Clients bind through the IUnknown vtable, so the member
 * order stays fixed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The component element members named by MembersFrom are declared again in the same order so
    /// that they occupy the first slots of this interface.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents a PubSub group element in the PubSub configuration.")]
    [Guid("D2FBAB9F-C7F0-410A-A0BB-2422C681298C")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubComponentElement))]
    public interface _UAPubSubGroupElement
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

        // Members from _UAPubSubObjectElement.

        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        [NotNull]
        string Name
        {
            [Description("The name of the PubSub object.")]
            get;
            [param: CanBeNull]
            set;
        }

        // Properties.

        bool Enabled
        {
            [Description("The enabled state of the PubSub component.")]
            get;
            set;
        }

        /// <summary>
        /// The limits run from 0 to uint.MaxValue (4294967295), held in a long. The property is
        /// marked as not compatible with VB6 or VBScript, and the setter is declared to throw
        /// ArgumentOutOfRangeException for values outside these limits.
        /// </summary>
        [ValueLimits(0L, uint.MaxValue)]
        [VB6Compatible(false), VBScriptCompatible(false)]
        long MaximumNetworkMessageSize
        {
            [Description("Indicates the maximum size in bytes for network messages created by the writer group.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// The 32-bit variant is limited to 0 through int.MaxValue (2147483647) and, unlike the
        /// long property, carries no VB6 or VBScript restriction. For example, 3000000000 fits the
        /// long property's range but not this one.
        /// </summary>
        [ValueLimits(0, int.MaxValue)]
        int MaximumNetworkMessageSizeInt32
        {
            [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// SecurityGroupId never returns null, although its setter accepts null.
        /// </summary>
        [NotNull]
        string SecurityGroupId
        {
            [Description("The identifier for a security group in the security key server (SKS).")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// This is a separate list of security key servers from the one on the configuration
        /// element. Neither the collection nor its items are null.
        /// </summary>
        [NotNull, ItemNotNull]
        UADiscoveryElementCollection SecurityKeyServices
        {
            [Description("Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.")]
            get;
            set;
        }

        /// <summary>
        /// SecurityMode uses the UAMessageSecurityModes type and can be both read and set.
        /// </summary>
        UAMessageSecurityModes SecurityMode
        {
            [Description("Indicates the level of security applied to the network messages published by a writer group or received by a reader group.")]
            get;
            set;
        }
    }
}
