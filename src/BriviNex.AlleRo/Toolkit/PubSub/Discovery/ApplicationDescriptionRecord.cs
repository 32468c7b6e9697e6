/*
 * Holds one received application description in a read-only struct. It stores the time of receipt
 * both as a tick count and as a DateTimeOffset, plus a separate Timestamp. The description and its
 * capabilities are stored too, and either may be null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;

/// <summary>
/// Implements a record in <see cref="ApplicationDescriptionReceivedTable"/>.
/// </summary>
internal struct ApplicationDescriptionRecord
{
    /// <summary></summary>
    public ApplicationDescriptionRecord(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        DateTime timestamp,
        [CanBeNull] ApplicationDescription applicationDescription,
        [CanBeNull, ItemCanBeNull] StringCollection applicationCapabilities)
    {
        this.ApplicationCapabilities = applicationCapabilities;
        this.ApplicationDescription = applicationDescription;
        this.DateTimeOffsetReceived = dateTimeOffsetReceived;
        this.TickReceived = tickReceived;
        this.Timestamp = timestamp;
    }

    /// <summary>
    /// The record stores the given collection reference without copying it, so later changes to
    /// that collection show through.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    public StringCollection ApplicationCapabilities { get; }
    [CanBeNull]
    public ApplicationDescription ApplicationDescription { get; }
    public DateTimeOffset DateTimeOffsetReceived { get; }
    public long TickReceived { get; }
    public DateTime Timestamp { get; }
}
