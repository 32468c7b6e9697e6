using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
#pragma warning disable 1591

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// Provides a way to create of a message channel that amounts to no-op.
/// </summary>
/// <typeparam name="TReceiveTopicDescriptor">Information needed to open the receiving topic.</typeparam>
/// <typeparam name="TSendTopicDescriptor">Information needed to open the sending topic.</typeparam>
/// <exclude/>
[ExceptionContractAnnotation(throws: true)]
[ExceptionContractVerification(verified: true)]
internal class NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> : IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>
{
	/// <summary>
	/// Provides access to a common instance.
	/// </summary>
	[NotNull]
	public static readonly NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> Instance =
		new NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>();

	/// <summary>
	/// Indicates whether the channel supports the receiving endpoint.
	/// </summary>
	/// <value><c>true</c> if the channel supports the receiving endpoint, otherwise <c>false</c>.</value>
	[ThrowsNothing]
	public bool CanReceive => true;

	/// <summary>
	/// Indicates whether the channel supports the sending endpoint.
	/// </summary>
	/// <value><c>true</c> if the channel supports the sending endpoint, otherwise <c>false</c>.</value>
	[ThrowsNothing]
	public bool CanSend => true;

	/// <summary>
	/// Occurs when the receive topic status changes.
	/// </summary>
	[field: NonSerialized]
	public event ValueEventHandler? ReceiveTopicStatusChanged;

	/// <summary>
	/// Occurs when the send topic status changes.
	/// </summary>
	[field: NonSerialized]
	public event ValueEventHandler? SendTopicStatusChanged;

	/// <summary>
	/// Closes the receiving topic.
	/// </summary>
	[ThrowsNothing]
	public void CloseReceiveTopic([CanBeNull] object? receiveTopicHandle)
	{
		// Don't care
	}

	/// <summary>
	/// Closes the sending topic.
	/// </summary>
	[ThrowsNothing]
	public void CloseSendTopic([CanBeNull] object? sendTopicHandle)
	{
		// Don't care
	}

	/// <summary>
	/// Opens the receiving topic given the receiving topic descriptor.
	/// </summary>
	/// <param name="receiveTopicDescriptor">Information needed to open the receiving topic.</param>
	/// <param name="state">User-supplied state, used when reporting back the status of topic as it progresses to completion.</param>
	/// <returns>Information identifying the open topic.</returns>
	[ThrowsNothing]
	[SuppressMessage("Style", "CA1801:Review unused parameters", Justification = PrecedentJustification.Interface)]
	public object OpenReceiveTopic(TReceiveTopicDescriptor receiveTopicDescriptor, [CanBeNull] object? state)
	{
		// A fresh object is returned on every call, so each handle is distinct. The Close methods
		// ignore handles, so any value, including null, is accepted. The status events are never
		// raised.
		return new object();
	}

	/// <summary>
	/// Opens the sending topic given the sending topic descriptor.
	/// </summary>
	/// <param name="sendTopicDescriptor">Information needed to open the sending topic.</param>
	/// <param name="state">User-supplied state, used when reporting back the status of topic as it progresses to completion.</param>
	/// <returns>Information identifying the open topic.</returns>
	[ThrowsNothing]
	[SuppressMessage("Style", "CA1801:Review unused parameters", Justification = PrecedentJustification.Interface)]
	public object OpenSendTopic(TSendTopicDescriptor sendTopicDescriptor, [CanBeNull] object? state)
	{
		// Same rule as OpenReceiveTopic: a new handle per call, never tracked afterwards.
		return new object();
	}
}

} // namespace BriviNex.BaseLib.Communication.Internal
