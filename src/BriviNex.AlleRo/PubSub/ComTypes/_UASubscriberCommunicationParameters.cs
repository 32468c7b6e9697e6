using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{

/// <summary>
/// Interface <see cref="_UASubscriberCommunicationParameters"/> represents the Automation (COM) interface that an
/// instance of the coclass <see cref="UASubscriberCommunicationParameters"/> shows to the outside world. It is only used
/// when the class <see cref="UASubscriberCommunicationParameters"/> is seen from Automation (or Automation-compatible)
/// clients, such as <i>VB6</i>, <i>VBA</i>, <i>JScript</i>, etc.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Represents communication parameters for an OPC UA subscriber.")]
[Guid("5D65321B-169C-4DFE-B039-2F25C3D0BDA4")]
[InterfaceKind(ComInterfaceKind.Class)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAPubSubCommunicationParameters))]
public interface _UASubscriberCommunicationParameters
{
    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    [CanBeNull]
    string DisplayString
    {
        // The DispId of 0 makes this the default member for Automation clients. The value comes
        // from ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    [NotNull]
    string StandardName
    {
        // An empty string, never null, means the current parameter combination has no standard
        // name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Assigning null is allowed. A name that is not recognized is declared to raise
        // ArgumentException.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>
    /// Indicates the fields of a DataValue included in the dataset messages.
    /// </summary>
    UADataSetFieldContentMask DataSetFieldContentMask
    {
        // These are flags that can be combined. RawData overrides the other field flags.
        [Description("Indicates the fields of a DataValue included in the dataset messages.")]
        get;
        // Values combine bitwise. For example, StatusCode plus SourceTimestamp is 1 | 2 = 3.
        set;
    }

    /// <summary>
    /// Parameters of managed security groups used to retrieve security keys.
    /// </summary>
    [CanBeNull]
    ManagedSecurityGroupParameters ManagedSecurityGroupParameters
    {
        // This can be null.
        [Description("Parameters of managed security groups used to retrieve security keys.")]
        get;
        // Assigning null is allowed.
        set;
    }

    /// <summary>
    /// Indicates the maximum size in bytes for network messages.
    /// </summary>
    [VBScriptCompatible(false)]
    [VB6Compatible(false)]
    long MaximumNetworkMessageSize
    {
        // The 64-bit form is hidden from VB6 and VBScript. Those clients use
        // MaximumNetworkMessageSizeInt32 instead.
        [Description("Indicates the maximum size in bytes for network messages.")]
        get;
        // This setter and the Int32 form both write the same limit, in bytes.
        set;
    }

    /// <summary>
    /// Indicates the maximum size in bytes for network messages, as 32-bit signed integer.
    /// </summary>
    int MaximumNetworkMessageSizeInt32
    {
        // This is the same limit as MaximumNetworkMessageSize, exposed as a 32-bit signed integer
        // for clients without 64-bit integer support.
        [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
        get;
        // Writing here changes MaximumNetworkMessageSize as well.
        set;
    }

    /// <summary>
    /// The identifier for a security group in the security key server (SKS).
    /// </summary>
    [NotNull]
    string SecurityGroupId
    {
        // This property is never null when read, even after null is assigned.
        [Description("The identifier for a security group in the security key server (SKS).")]
        get;
        // Assigning null is allowed.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Defines one or more security key servers (SKS) that manage the security keys.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    UAEndpointDescriptorCollection SecurityKeyServices
    {
        // This collection is never null and its items are never null.
        [Description("Defines one or more security key servers (SKS) that manage the security keys.")]
        get;
        // Assigning replaces the whole collection of servers.
        set;
    }

    /// <summary>
    /// The template used to fill in information missing from <see cref="SecurityKeyServices"/>.
    /// </summary>
    [NotNull]
    UAEndpointDescriptor SecurityKeyServiceTemplate
    {
        // Values in this template only fill in details missing from the entries in
        // SecurityKeyServices.
        [Description("The template used to fill in information missing from SecurityKeyServices.")]
        get;
        // This property is never null.
        set;
    }

    /// <summary>
    /// Indicates the level of security applied to the network messages (or None for the level to be inferred).
    /// </summary>
    UAMessageSecurityModes SecurityMode
    {
        // None does not turn security off here. It means the level is inferred.
        [Description("Indicates the level of security applied to the network messages (or None for the level to be inferred).")]
        get;
        // Assigning None asks for the security level to be inferred rather than setting no
        // security.
        set;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the <see cref="System.Type"/> of the current instance.
    /// </summary>
    [ThrowsNothing]
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    new Type GetType();

    /// <summary>
    /// Defines the broker specific transport mapping parameters for dataset writers.
    /// </summary>
    [CanBeNull]
    UABrokerDataSetReaderTransportParameters BrokerDataSetReaderTransportParameters
    {
        // This can be null.
        [Description("Defines the broker specific transport mapping parameters for dataset writers.")]
        get;
        // Assigning null is allowed.
        set;
    }

    /// <summary>
    /// Defines JSON message mapping specific dataset reader parameters.
    /// </summary>
    [CanBeNull]
    UAJsonDataSetReaderMessageParameters JsonDataSetReaderMessageParameters
    {
        // This can be null. These parameters apply only to the JSON message mapping.
        [Description("Defines JSON message mapping specific dataset reader parameters.")]
        get;
        // Assigning null is allowed.
        set;
    }

    /// <summary>
    /// The maximum acceptable time before a new dataset message is received. In milliseconds.
    /// </summary>
    double MessageReceiveTimeout
    {
        // The unit is milliseconds, held as a double so fractional values are allowed.
        [Description("The maximum acceptable time before a new dataset message is received. In milliseconds.")]
        get;
        // The value is in milliseconds.
        set;
    }

    /// <summary>
    /// Defines UADP message mapping specific dataset reader parameters.
    /// </summary>
    [CanBeNull]
    UAUadpDataSetReaderMessageParameters UadpDataSetReaderMessageParameters
    {
        // This can be null. These parameters apply only to the UADP message mapping.
        [Description("Defines UADP message mapping specific dataset reader parameters.")]
        get;
        // Assigning null is allowed.
        set;
    }
}

}
