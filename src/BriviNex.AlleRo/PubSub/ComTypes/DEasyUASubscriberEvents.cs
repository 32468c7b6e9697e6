using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes;

/// <summary>
/// The events supported by <see cref="EasyUASubscriber"/> object.
/// </summary>
[ComVisible(true)]
[Guid("AB25F585-7859-40FC-9181-E255E8AFD7B6")]
[Description("The EasyUASubscriber object is the main object that allows simple access to OPC-UA PubSub publishers.")]
[InterfaceKind(ComInterfaceKind.Events)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[VBScriptCompatible(false)]
public interface DEasyUASubscriberEvents
{
    /// <summary>
    /// Raised for every OPC UA PubSub dataset message received.
    /// </summary>
    [DispId(1001)]
    [Description("Raised for every OPC UA PubSub dataset message received.")]
    void DataSetMessage([NotNull] object sender0, [NotNull] EasyUADataSetMessageEventArgs eventArgs);

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [DispId(1002)]
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    void EventingFailure([NotNull] object sender0, [NotNull] FailureEventArgs eventArgs);

    /// <summary>
    /// Raised when the OPC UA PubSub resolver accesses its target.
    /// </summary>
    [DispId(1003)]
    [Description("Raised when the OPC UA PubSub resolver accesses its target.")]
    void ResolverAccess([NotNull] object sender0, [NotNull] EasyUAResolverAccessEventArgs eventArgs);

    /// <summary>
    /// Raised when the OPC UA PubSub has resolved the dataset subscription.
    /// </summary>
    [DispId(1004)]
    [Description("Raised when the OPC UA PubSub has resolved the dataset subscription.")]
    void SubscriptionResolved([NotNull] object sender0, [NotNull] EasyUASubscriptionResolvedEventArgs eventArgs);
}
