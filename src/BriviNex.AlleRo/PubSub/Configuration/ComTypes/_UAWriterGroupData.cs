/*
 * Exposes one writer group of a PubSub configuration to COM clients. It covers the group's
 * identity and enabled state, publishing timing and priority, message size limit, security
 * settings and key servers, locale list and custom properties. The dataset writers belong to the
 * group through the DataSetWriters collection. Message and transport settings are held in
 * separately typed parameter objects, each of which may be null. ToUAWriterGroupDescriptor
 * converts the configured group into a descriptor object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;


#region Support for COM Interop
#pragma warning disable 1591

#pragma warning disable IDE1006 // Naming Styles

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents a writer group in the PubSub configuration.")]
[Guid("5DA5F2AF-FFBD-4403-8563-477BD4198356")]
[InterfaceKind(ComInterfaceKind.DualInterfaceWithoutEnumerator)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAWriterGroupElement))]
public interface _UAWriterGroupData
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
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString { [Description("The display string for the current object.")] get; }
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    /// <summary>
    /// The conversion always yields a UAWriterGroupDescriptor, declared never null.
    /// </summary>
    [Description("Converts a dataset writer element from a configuration to a UAWriterGroupDescriptor.")]
    [NotNull]
    UAWriterGroupDescriptor ToUAWriterGroupDescriptor();
    [NotNull]
    UAKeyValueDictionary CustomPropertyValueDictionary { [Description("Specifies additional properties for the configured PubSub object.")] get; set; }
    /// <summary>
    /// No setter is declared, so the set of writers is changed through the returned collection
    /// itself; both the collection and its items are declared non-null.
    /// </summary>
    [ItemNotNull, NotNull]
    UADataSetWriterDataCollection DataSetWriters { [Description("The dataset writers contained in the writer group.")] get; }
    /// <summary>
    /// Name, SecurityGroupId and HeaderLayoutUriString all accept null in their setters, yet are
    /// declared never null when read.
    /// </summary>
    [NotNull]
    string Name { [Description("The name of the PubSub object.")] get; [param: CanBeNull] set; }
    bool Enabled { [Description("The enabled state of the PubSub component.")] get; set; }
    /// <summary>
    /// The long form is flagged unusable from VB6 and VBScript, which use
    /// MaximumNetworkMessageSizeInt32 instead. Unlike the UADP group version, neither form declares
    /// ValueLimits.
    /// </summary>
    [VB6Compatible(false)]
    [VBScriptCompatible(false)]
    long MaximumNetworkMessageSize { [Description("Indicates the maximum size in bytes for network messages created by the writer group.")] get; set; }
    int MaximumNetworkMessageSizeInt32 { [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")] get; set; }
    [NotNull]
    string SecurityGroupId { [Description("The identifier for a security group in the security key server (SKS).")] get; [param: CanBeNull] set; }
    /// <summary>
    /// This holds one or more key server entries for the security group named by SecurityGroupId;
    /// the collection and its items are declared non-null.
    /// </summary>
    [NotNull, ItemNotNull]
    UADiscoveryElementCollection SecurityKeyServices { [Description("Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.")] get; set; }
    UAMessageSecurityModes SecurityMode { [Description("Indicates the level of security applied to the network messages published by a writer group or received by a reader group.")] get; set; }
    /// <summary>
    /// This is read-only and may be null, whereas TransportParameters below is settable; it returns
    /// the transport parameters viewed as broker-specific ones.
    /// </summary>
    [CanBeNull]
    UABrokerWriterGroupTransportParameters BrokerTransportParameters { [Description("Gets the transport parameters as broker-specific writer group transport parameters.")] get; }
    [NotNull]
    string HeaderLayoutUriString { [Description("Defines the selection of a well-defined configuration for a subset of the PubSub communication parameters.")] get; [param: CanBeNull] set; }
    double KeepAliveTime { [Description("Defines the time in milliseconds until the publisher sends a keep alive dataset message in the case where no dataset message was sent in this period by a dataset writer.")] get; set; }
    /// <summary>
    /// Order matters: the locale ids are kept in priority order and apply to all dataset writers of
    /// the group.
    /// </summary>
    [NotNull, ItemNotNull]
    StringCollection LocaleIds { [Description("Defines a list of locale ids in priority order for localized strings for all dataset writers in the writer group.")] get; set; }
    [CanBeNull]
    _UAWriterGroupMessageParameters MessageParameters { [Description("Network message mapping specific writer group parameters.")] get; set; }
    bool NeedsDataSetIndex { [Description("Determines whether the dataset messages need to include a dataset index.")] get; }
    /// <summary>
    /// Declared as a byte, so priorities run from 0 to 255 by type alone.
    /// </summary>
    byte Priority { [Description("Defines the relative priority of the writer group to all other writer groups across all PubSub connections of the publisher.")] get; set; }
    double PublishingInterval { [Description("Defines the interval in milliseconds for publishing network messages and the embedded dataset messages created by the related dataset writers.")] get; set; }
    [CanBeNull]
    _UAWriterGroupTransportParameters TransportParameters { [Description("Transport mapping specific writer group parameters.")] get; set; }
    /// <summary>
    /// Uniqueness across the writer groups of one publisher Id is a rule of the configuration; this
    /// interface declares no check or range for it.
    /// </summary>
    int WriterGroupId { [Description("An identifier for the writer group and shall be unique across all writer groups for a publisher Id.")] get; set; }
}
}
#pragma warning restore IDE1006 // Naming Styles

#pragma warning restore 1591
#endregion
