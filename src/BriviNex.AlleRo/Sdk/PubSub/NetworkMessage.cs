using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

#pragma warning disable CA1716 // by-design - Sdk containes its own semantic about "black/white list".

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// UA network message.
/// </summary>
[ComVisible(false)]
public class NetworkMessage
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructor.
	/// </summary>
	public NetworkMessage(long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated,
		[NotNull] object origin, [CanBeNull] object? publisherId, [CanBeNull] string? writerGroupName,
		Guid dataSetClassId, bool signed, bool encrypted, [CanBeNull] byte[]? payload,
		bool retain, bool compressed)
	{
		// Sanity check
		Always.RequiresNotNull(origin);

		// Setup state
		this.Compressed = compressed;
		// Only the origin is required. The publisher ID, writer group name and payload may all be
		// null.
		this.DataSetClassId = dataSetClassId;
		this.DateTimeOffsetReceivedOrGenerated = dateTimeOffsetReceivedOrGenerated;
		this.Encrypted = encrypted;
		this.Origin = origin;
		// The payload array is stored by reference. When Compressed is true, it holds the
		// compressed bytes.
		this.Payload = payload;
		this.publisherId = publisherId;
		this.Retain = retain;
		this.Signed = signed;
		// The tick and date/time refer to the receipt time for incoming messages, or to the
		// generation time for messages built before sending.
		this.TickReceivedOrGenerated = tickReceivedOrGenerated;
		this.writerGroupName = writerGroupName;
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Indicates that network message payload is compressed with GZip and needs to be decompressed before other operations.
	/// </summary>
	public bool Compressed { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Data set class ID.
	/// </summary>
	public Guid DataSetClassId { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Date/time the message was received, or was generated before sending (in <see cref="DateTimeOffset"/> format,
	/// on platforms that support this kind of resolution; otherwise <see cref="DateTime"/>).
	/// </summary>
	public DateTimeOffset DateTimeOffsetReceivedOrGenerated { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Indicates that network message is encrypted.
	/// Client can decrypt it using received keys.
	/// </summary>
	public bool Encrypted { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Origin.
	/// </summary>
	[NotNull]
	public object Origin { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Payload.
	/// </summary>
	[CanBeNull]
	public byte[]? Payload { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Publisher ID.
	/// </summary>
	[CanBeNull]
	public object? PublisherId
	{
		[Pure]
		get => this.publisherId;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Indicates whether the DataSetMessages are retained in the message (metadataMessages are always retained).
	/// </summary>
	public bool Retain { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Indicates whether network message is signed.
	/// </summary>
	public bool Signed { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Timestamp when the UA network message was received, or was generated before sending (in <see cref="TickCount"/>s).
	/// </summary>
	public long TickReceivedOrGenerated { get; }

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Writer group name.
	/// </summary>
	[CanBeNull]
	public string? WriterGroupName
	{
		[Pure]
		get => this.writerGroupName;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>A string that represents the current object.</returns>
	[MustUseReturnValue]
	public override string ToString()
	{
		// A null publisher ID is passed through to the formatter, so the formatter must accept
		// null.
		return "publisher=" + UAPubSubUtilities.FormatInternalPublisherId(PublisherId);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Identifier of the publisher.
	/// </summary>
	[CanBeNull]
	private readonly object? publisherId;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Identifier of the group, within the publisher.
	/// </summary>
	[CanBeNull]
	private readonly string? writerGroupName;
}
