/*
 * Emulates an MQTT client over a directory tree, where each topic is a subdirectory and each
 * message is a payload file. Publishing writes the payload to a file whose name carries a
 * process-wide start time, a sequence number, the QoS and the retain flag. For a receiving
 * channel, the constructor scans the tree once into a sorted list of message files. Each
 * subscription then schedules a timer that, after the replay delay, reads the matching payload
 * files from that list and passes them to the owning message channel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Mqtt
{
/// <exclude/>
/// <summary>
/// File emulation of MQTT client.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[BriviNex.BaseLib.Annotations.Designable(false)]
public class FileMqttExecutionState: MqttExecutionState
{
    /// <summary>
    /// Set once per process and shared by all instances. Together with the counter below, it makes
    /// published file names distinct within a process.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime _startDateTime = DateTime.UtcNow;

    /// <summary>
    /// Shared by all instances and incremented atomically, so concurrent publishes never get the
    /// same sequence number.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static long _publishMessageCounter;

    /// <summary>
    /// Its CanReceive flag decides whether the message tree is loaded and whether Subscribe is
    /// allowed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly MqttMessageChannelDescriptor _channelDescriptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _replayInitialDelay = 1000;

    /// <summary>
    /// Built once in the constructor. A failure is not thrown; each later publish or subscribe
    /// returns or reports the stored exception instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ValueResult<IFileProvider> _fileProviderResult;

    /// <summary>
    /// Supplies the file provider and the per-directory limit, and receives subscribe completions
    /// and replayed messages.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly FileMqttMessageChannel _messageChannel;

    /// <summary>
    /// The dictionary of messages currently in the root directory and subdirectories, with its preimage
    /// of message topic levels and local file name.
    /// Key is the full message local file name. It is sorted so that when using it to reply messages,
    /// older messages precede newer.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SortedList<string, (IReadOnlyList<string> MessageTopicLevels, string LocalFileName)>? _messageInfoSortedList;

    /// <summary>
    /// Used only to create the delayed replay timers in InternalSubscribe.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ITiming _timing;

    /// <summary>
    /// Provides a new instance of the <see cref="FileMqttExecutionState"/> class.
    /// Prepares file MQTT execution.
    /// </summary>
    /// <param name="messageChannel">Message channel to use.</param>
    /// <param name="timing">Timing service to use.</param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when <paramref name="messageChannel"/> or <paramref name="timing"/> is <c>null</c>.
    /// </exception>
    public FileMqttExecutionState([NotNull] FileMqttMessageChannel messageChannel, [NotNull] ITiming timing)
    {
        Always.RequiresNotNull(messageChannel);
        Always.RequiresNotNull(timing);

        this._channelDescriptor = messageChannel.ChannelDescriptor;
        this._messageChannel = messageChannel;
        this._timing = timing;

        // Creating the provider may create the root directory and, for a sending channel with
        // ClearRootDirectory set, clear it. The clear therefore runs before the tree below is
        // loaded.
        this._fileProviderResult = messageChannel.CreateFileProvider();

        // The list stays null unless the channel receives and the provider exists. The CanReceive
        // check in Subscribe and the provider check in InternalSubscribe keep the null-forgiving
        // access there from meeting a null list.
        if (this._channelDescriptor.CanReceive && this._fileProviderResult.Succeeded)
        {
            this._messageInfoSortedList = new SortedList<string, (IReadOnlyList<string> MessageTopicLevels, string LocalFileName)>();
            // An empty sub path means the provider root, from which the whole tree is scanned
            // recursively.
            this.LoadMessageTree(this._messageInfoSortedList, this._fileProviderResult.Value, "");
        }
    }

    /// <summary>
    /// Gets or sets the initial delay (in milliseconds) before the messages are replayed to the subscriber.
    /// </summary>
    /// <value>
    /// The delay in milliseconds. Must be non-negative.
    /// </value>
    /// <remarks>
    /// Default value is 1000 milliseconds.
    /// </remarks>
    public int ReplayInitialDelay
    {
        get => this._replayInitialDelay;
        set
        {
            // A negative value throws, so the timer delay is always zero or more.
            Always.Requires(value >= 0);
            this._replayInitialDelay = value;
        }
    }

    /// <exclude/>
    public override Exception? Publish(string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        Always.RequiresNotNull(topicName);
        Always.RequiresNotNull(mqttMessage);
        // Only QoS values 0, 1 and 2 are accepted.
        Always.Requires<ArgumentOutOfRangeException>(publishQoS < 0x3);
        return this.DisposeGuard(() => this.InternalPublish(topicName, mqttMessage, publishQoS));
    }

    /// <exclude/>
    public override void Subscribe(string topicNameOrFilter, byte subscribeQoS)
    {
        Always.RequiresNotNull(topicNameOrFilter);
        Always.Requires(subscribeQoS < 0x3);
        // Subscribing on a channel that cannot receive fails this state check before anything is
        // scheduled.
        Always.RequiresState(this._channelDescriptor.CanReceive);
        this.DisposeGuard(() => { this.InternalSubscribe(topicNameOrFilter, subscribeQoS); });
    }

    /// <exclude/>
    public override void Unsubscribe(string topicNameOrFilter)
    {
        Always.RequiresNotNull(topicNameOrFilter);
        this.DisposeGuard(() => { this.InternalUnsubscribe(topicNameOrFilter); });
    }

    /// <summary>
    /// Runs on the timer thread and walks the list in key order, which is file-name order. Any file
    /// whose name fails to parse or whose read fails is skipped silently, and the remaining files
    /// are still emitted.
    /// </summary>
    private void EmitMessages([NotNull, ItemNotNull] SortedList<string, (IReadOnlyList<string> MessageTopicLevels, string LocalFileName)> messageInfoSortedList,
        [NotNull, ItemNotNull] IReadOnlyList<string> topicFilterLevels, [NotNull] IFileProvider fileProvider)
    {
        foreach (var kvp in messageInfoSortedList)
        {
            // Key, value
            var fileName = kvp.Key;
            (var messageTopicLevels, var localFileName) = kvp.Value;

            if (!MqttUtilities.MatchTopicFilter(messageTopicLevels, topicFilterLevels))
                continue;   // Filter "does not mach the message"

            // The ticks and counter are parsed only to validate the name; emission order comes
            // from the list.
            if (FileMqttUtilities.TryParseMessageFileName(fileName, out var ticks, out var counter, out var contentParts, out var rest) != null)
                continue;   // Not a valid message file name

            if (FileMqttUtilities.TryParseContentKind(contentParts, out var contentKind) != null)
                continue;   // Not a valid content part of a file name

            // Files of any content kind other than Payload are ignored.
            if (contentKind != FileMqttContentKind.Payload)
                continue;   // Only payload is emitted

            if (FileMqttUtilities.TryParsePayloadFileNamePart(rest, out var publishQoS, out var retain) != null)
                continue;   // Not a valid rest of a file name

            var fileInfo = fileProvider.GetFileInfo(localFileName);
            byte[]? payload = null;
            var exception = IOUtilities.TryIOAction(
                () => { payload = fileInfo.ReadAllBytes(); });
            if (exception is not null)
                continue;

            var topicName = MqttUtilities.TopicNameFromLevels(messageTopicLevels);
            var mqttMessage = new MqttMessage(payload, retain);
            // The matcher is passed along so the channel can route the message to each
            // subscription whose filter matches.
            this._messageChannel.OnMessageReceived(topicName, mqttMessage, MqttUtilities.MatchTopicFilter);
        }
    }

    [CanBeNull]
    private Exception? InternalPublish([NotNull] string topicName, [NotNull] MqttMessage mqttMessage, byte publishQoS)
    {
        // The counter is incremented before any check, so a failed publish still consumes a
        // sequence number.
        var sequenceNumber = Interlocked.Increment(ref _publishMessageCounter);

        if (!this._fileProviderResult.Succeeded)
            return this._fileProviderResult.Exception;

        // CreateFileProvider returns a writable provider only for a sending channel, so a
        // receive-only channel ends up here.
        if (this._fileProviderResult.Value is not IWritableFileProvider writableFileProvider)
            return new CustomException(
                $"Cannot publish MQTT message to a file, the file provider is not writable: {this._fileProviderResult.Value}.")
                .SetErrorId("BriviNex.{6F44F3DD}");

        // Topic sub path
        var topicSubPath = FileMqttUtilities.GetTopicSubPath(topicName);

        // File name
        var fileName = FileMqttUtilities.FormatPayloadFileName(_startDateTime.Ticks, sequenceNumber, publishQoS, mqttMessage.Retain);

        // The topic directory is created before the write, because the file cannot be written into
        // a missing directory.
        var writableDirectoryContents = writableFileProvider.GetWritableDirectoryContents(topicSubPath);

        var exception = IOUtilities.TryIOAction(
            () => { writableDirectoryContents.Create(); });
        if (exception is not null)
            return exception;

        var writableFileInfo = writableDirectoryContents.GetWritableFileInfo(fileName);

        // Only the payload bytes go into the file. The topic is encoded in the directory, and QoS
        // and retain are encoded in the file name.
        exception = IOUtilities.TryIOAction(
            () => { writableFileInfo.WriteAllBytes(mqttMessage.Payload); });
        if (exception is not null)
            return exception;

        return null;
    }

    /// <summary>
    /// Every path ends with exactly one SubscribeCompleted call, carrying either an exception or
    /// null.
    /// </summary>
    private void InternalSubscribe([NotNull] string topicNameOrFilter, byte subscribeQoS)
    {
        // Parse the topic name or filter
        var exception = MqttUtilities.TryParseTopicFilter(topicNameOrFilter, out var topicFilterLevels);
        if (exception is not null)
        {
            this._messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, exception);
            return;
        }

        // Result of subscribing
        if (!this._fileProviderResult.Succeeded)
        {
            this._messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, this._fileProviderResult.Exception);
            return;
        }

        var fileProvider = this._fileProviderResult.Value;

        // Create a timer to emit earlier messages
        if (this._messageInfoSortedList!.Count != 0)
        {
            // Each subscription gets its own one-shot replay. Two subscriptions with overlapping
            // filters therefore each receive the same matching files.
            this._timing.CreateTimer(_ =>
                {
                    this.EmitMessages(this._messageInfoSortedList, topicFilterLevels!, fileProvider);
                }, null,
                this._replayInitialDelay);
        }

        // Success is reported as soon as the timer is scheduled, not after the replay.
        this._messageChannel.SubscribeCompleted(topicNameOrFilter, subscribeQoS, null);
    }

    /// <summary>
    /// Walks the tree depth-first. A directory's topic segments are computed lazily, once, and only
    /// if the directory holds a message file. If the directory path is not a valid topic, its files
    /// are skipped, but its subdirectories are still scanned. The limit is counted per directory
    /// and keeps the first files the enumeration yields. For example, with a limit of 2 and five
    /// message files, the first two enumerated are added and three are skipped; a limit of 0 adds
    /// none.
    /// </summary>
    private void LoadMessageTree(
        [NotNull] SortedList<string, (IReadOnlyList<string> MessagesTopicLevels, string LocalFileName)> messageTopicSegmentsSortedList,
        [NotNull] IFileProvider fileProvider, [NotNull] string subPath)
    {
        IDirectoryContents directoryContents = fileProvider.GetDirectoryContents(subPath);  // Never null
        IReadOnlyList<string>? topicSegments = null;
        long messageCount = 0;
        foreach (var fileInfo in directoryContents)
        {
            var fileName = fileInfo.Name;
            var localFileName = Path.Combine(subPath, fileName);
            if (fileInfo.IsDirectory)
            {
                this.LoadMessageTree(messageTopicSegmentsSortedList, fileProvider, localFileName);
            }
            else
            {
                // Splitting with a count of 2 takes the text before the first dash. For example,
                // "MqttMessage-1-2" gives "MqttMessage", and a name without a dash is taken whole.
                // The comparison ignores case.
                var firstToken = fileName.Split(new[] { '-' }, 2)[0];
                if (string.Equals(firstToken, "MqttMessage", StringComparison.OrdinalIgnoreCase))
                {
                    // Only for a directory with a valid topic name
                    topicSegments ??= FileMqttUtilities.GetTopicSegments(subPath);
                    if (topicSegments != null)
                    {
                        if (messageCount < this._messageChannel.MessagesInDirectoryLimit)
                        {
                            // The key is the bare file name, not the path, so replay order across
                            // directories follows file names alone.
                            messageTopicSegmentsSortedList.Add(fileName, (topicSegments, localFileName));
                            messageCount++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribing has no effect here, and a replay timer that was already created still fires.
    /// </summary>
    private void InternalUnsubscribe([NotNull] string topicNameOrFilter)
    {
    }
}

}
