/*
 * Declares to COM clients the members of a writer group in a PubSub configuration: its name and
 * enabled state, network message size limits, security group and key servers, timing, priority and
 * identifier, and the nested message and transport parameter objects. ToUAWriterGroupDescriptor
 * converts the element to a descriptor. The interface is IUnknown-based, so COM clients bind to
 * its members by slot order. The member order and the Guid must therefore stay fixed once clients
 * are built against them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

/// <summary>
/// Represents the 'UAWriterGroupElement' type as seen by COM.
/// </summary>
[Description("Represents a writer group element in the PubSub configuration.")]
[Guid("79FAE3C0-5B78-4A99-963C-6148E2583C97")]
[CLSCompliant(false)]
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Methods)]
[MembersFrom(typeof(_UAPubSubGroupElement))]
public interface _UAWriterGroupElement
{
    /// <summary>
    /// The standard object members are restated so COM clients, which see only this interface, can
    /// call them. The annotations record that ToString never yields null and that GetType is not
    /// expected to throw.
    /// </summary>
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
    /// DispId 0 makes this property the default value of the object for automation clients.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    
    /// <summary>
    /// Clone returns a plain object, so callers must cast the copy back to the element type.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();
    
    [NotNull]
    UAKeyValueDictionary CustomPropertyValueDictionary { [Description("Specifies additional properties for the configured PubSub object.")] get; set; }
    
    /// <summary>
    /// The getter is declared never to return null, while the setter accepts null, so reading back
    /// after setting null need not give null. SecurityGroupId and HeaderLayoutUriString follow the
    /// same rule.
    /// </summary>
    [NotNull]
    string Name { [Description("The name of the PubSub object.")] get; [CanBeNull] set; }
    
    bool Enabled { [Description("The enabled state of the PubSub component.")] get; set; }
    
    /// <summary>
    /// Marked unusable from VB6 and VBScript, which have no 64-bit integer type. The 32-bit
    /// property below gives those clients a way to read and set the size.
    /// </summary>
    [VB6Compatible(false), VBScriptCompatible(false)]
    long MaximumNetworkMessageSize { [Description("Indicates the maximum size in bytes for network messages created by the writer group.")] get; set; }

    int MaximumNetworkMessageSizeInt32 { [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")] get; set; }
    
    [NotNull]
    string SecurityGroupId { [Description("The identifier for a security group in the security key server (SKS).")] get; [CanBeNull] set; }
    
    /// <summary>
    /// Per the annotations, neither the collection nor any of its items is null.
    /// </summary>
    [NotNull, ItemNotNull]
    UADiscoveryElementCollection SecurityKeyServices { [Description("Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.")] get; set; }
    
    EasyOpc.UA.Engine.UAMessageSecurityModes SecurityMode { [Description("Indicates the level of security applied to the network messages published by a writer group or received by a reader group.")] get; set; }
    
    /// <summary>
    /// Only a getter is exposed and the result may be null, so check it before use.
    /// </summary>
    [CanBeNull]
    UABrokerWriterGroupTransportParameters BrokerTransportParameters { [Description("Gets the transport parameters as broker-specific writer group transport parameters.")] get; }
    
    [NotNull]
    string HeaderLayoutUriString { [Description("Defines the selection of a well-defined configuration for a subset of the PubSub communication parameters. A URI string.")] get; [CanBeNull] set; }

    /// <summary>
    /// The declared range is 0 to double.MaxValue milliseconds. A value such as -1 falls outside
    /// it, and the setter is declared to throw ArgumentOutOfRangeException. PublishingInterval
    /// below has the same rule.
    /// </summary>
    [ValueLimits(0, double.MaxValue)]
    double KeepAliveTime { [Description("Defines the time in milliseconds until the publisher sends a keep alive dataset message in the case where no dataset message was sent in this period by a dataset writer.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    
    [NotNull, ItemNotNull]
    BaseLib.Collections.Specialized.StringCollection LocaleIds { [Description("Defines a list of locale ids in priority order for localized strings for all dataset writers in the writer group.")] get; set; }
    
    [CanBeNull]
    _UAWriterGroupMessageParameters MessageParameters { [Description("Network message mapping specific writer group parameters.")] get; set; }

    /// <summary>
    /// There is no setter, so COM clients can only read this value.
    /// </summary>
    bool NeedsDataSetIndex { [Description("Determines whether the dataset messages need to include a dataset index.")] get; }

    /// <summary>
    /// A byte, so priorities run from 0 to 255.
    /// </summary>
    byte Priority { [Description("Defines the relative priority of the writer group to all other writer groups across all PubSub connections of the publisher.")] get; set; }

    [ValueLimits(0, double.MaxValue)]
    double PublishingInterval { [Description("Defines the interval in milliseconds for publishing network messages and the embedded dataset messages created by the related dataset writers.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    
    [CanBeNull]
    _UAWriterGroupTransportParameters TransportParameters { [Description("Transport mapping specific writer group parameters.")] get; set; }

    /// <summary>
    /// Exposed as int but limited to the ushort range 0 to 65535. A value of 70000 or -1 is outside
    /// that range, and the setter is declared to throw ArgumentOutOfRangeException.
    /// </summary>
    [ValueLimits(ushort.MinValue, ushort.MaxValue)]
    int WriterGroupId { [Description("An identifier for the writer group and shall be unique across all writer groups for a publisher Id.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    
    /// <summary>
    /// Converts a dataset writer element from a configuration to a UAWriterGroupDescriptor.
    /// </summary>
    /// <returns>UAWriterGroupDescriptor class equivalent.</returns>
    [NotNull]
    [Description("Converts a dataset writer element from a configuration to a UAWriterGroupDescriptor.")]
    UAWriterGroupDescriptor ToUAWriterGroupDescriptor();
}
