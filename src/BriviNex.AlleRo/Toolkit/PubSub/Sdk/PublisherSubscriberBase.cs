/*
 * Routes the Starting and Stopping events of a PubSub configuration tree to virtual Start and Stop
 * hooks that subclasses override. The tree runs from connections to reader and writer groups, and
 * then to their dataset readers and writers. Attach subscribes to the configuration's connection
 * add and remove events and then wires every existing connection, which in turn wires its groups
 * and their datasets. Add events at each level wire items that appear later, and remove events
 * unwire them. Detach undoes this top-down, unwiring each item's children before the item's own
 * handlers. IsAttached records which of Attach and Detach is allowed next, so the two calls must
 * alternate.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
#pragma warning disable 1591
/// <summary>
/// Base for publisher and subscriber implementations; subclasses get the configuration, clock and
/// timing through protected properties and react to lifecycle changes by overriding the Start and
/// Stop hooks.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public abstract class PublisherSubscriberBase
{
    // ------------------------------
    // Constructors and destructors
    // ------------------------------

    protected PublisherSubscriberBase([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] PubSubConfiguration pubSubConfiguration)
    {
        // All three dependencies are checked before any property is set, so a null argument fails
        // construction.
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(systemClock, nameof(systemClock));
        Always.RequiresNotNull(pubSubConfiguration, nameof(pubSubConfiguration));

        PubSubConfiguration = pubSubConfiguration;
        SystemClock = systemClock;
        Timing = timing;
    }

    /// <summary>
    /// Changes only in Attach and Detach; it becomes true only after all existing items have been
    /// wired.
    /// </summary>
    public bool IsAttached { get; private set; }

    public void Attach()
    {
        // A second Attach would add every handler again, so each Start or Stop hook would then run
        // twice per event.
        Always.RequiresState(!IsAttached);

        // These two subscriptions cover connections added or removed later; the next line wires
        // the connections already present.
        PubSubConfiguration.ConnectionAdding += PubSubConfigurationOnConnectionAdding;
        PubSubConfiguration.ConnectionRemoved += PubSubConfigurationOnConnectionRemoved;
        PubSubConfiguration.Connections.OptimizedForEach(AttachConnection);
        IsAttached = true;
    }

    public void Detach()
    {
        Always.RequiresState(IsAttached);

        // The flag is cleared first, then existing connections are unwired, and the
        // configuration-level handlers are removed last, mirroring Attach in reverse.
        IsAttached = false;
        PubSubConfiguration.Connections.OptimizedForEach(DetachConnection);
        PubSubConfiguration.ConnectionAdding -= PubSubConfigurationOnConnectionAdding;
        PubSubConfiguration.ConnectionRemoved -= PubSubConfigurationOnConnectionRemoved;
    }

    [field: NonSerialized]
    public event FailureEventHandler? InternalFailure;

    // ------------------------------
    // Protected properties
    // ------------------------------

    [NotNull]
    protected PubSubConfiguration PubSubConfiguration { get; }

    [NotNull]
    protected ISystemClock SystemClock { get; }

    [NotNull]
    protected ITiming Timing { get; }

    /// <summary>
    /// Wraps the exception in FailureEventArgs and raises InternalFailure with this instance as
    /// sender; with no subscribers the call does nothing.
    /// </summary>
    protected void OnInternalFailure([NotNull] Exception exception)
    {
        Always.RequiresNotNull(exception, nameof(exception));

        InternalFailure?.Invoke(this, new FailureEventArgs(exception));
    }

    /// <summary>
    /// Every base hook only rejects a null argument, so an override that does not call base loses
    /// nothing but that check.
    /// </summary>
    protected virtual void StartDataSetReader([NotNull] DataSetReader dataSetReader)
    {
        Always.RequiresNotNull(dataSetReader, nameof(dataSetReader));
    }

    protected virtual void StopDataSetReader([NotNull] DataSetReader dataSetReader)
    {
        Always.RequiresNotNull(dataSetReader, nameof(dataSetReader));
    }

    protected virtual void StartDataSetWriter([NotNull] DataSetWriter dataSetWriter)
    {
        Always.RequiresNotNull(dataSetWriter, nameof(dataSetWriter));
    }

    protected virtual void StartPubSubConnection([NotNull] PubSubConnection pubSubConnection)
    {
        Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
    }

    protected virtual void StartReaderGroup([NotNull] ReaderGroup readerGroup)
    {
        Always.RequiresNotNull(readerGroup, nameof(readerGroup));
    }

    protected virtual void StartWriterGroup([NotNull] WriterGroup writerGroup)
    {
        Always.RequiresNotNull(writerGroup, nameof(writerGroup));
    }

    protected virtual void StopDataSetWriter([NotNull] DataSetWriter dataSetWriter)
    {
        Always.RequiresNotNull(dataSetWriter, nameof(dataSetWriter));
    }

    protected virtual void StopPubSubConnection([NotNull] PubSubConnection pubSubConnection)
    {
        Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
    }

    protected virtual void StopWriterGroup([NotNull] WriterGroup writerGroup)
    {
        Always.RequiresNotNull(writerGroup, nameof(writerGroup));
    }

    /// <summary>
    /// Adding an item to this connection wires it at the ReaderGroupAdding or WriterGroupAdding
    /// stage, and removal unwires it at the Removed stage; existing groups are then wired, each one
    /// wiring its own datasets.
    /// </summary>
    private void AttachConnection([NotNull] PubSubConnection pubSubConnection)
    {
        pubSubConnection.ReaderGroupAdding += ReaderGroupAdded;
        pubSubConnection.ReaderGroupRemoved += ReaderGroupRemoving;
        pubSubConnection.Starting += PubSubConnectionOnStarting;
        pubSubConnection.Stopping += PubSubConnectionOnStopping;
        pubSubConnection.WriterGroupAdding += WriterGroupAdded;
        pubSubConnection.WriterGroupRemoved += WriterGroupRemoving;
        pubSubConnection.ReaderGroups.OptimizedForEach(AttachReaderGroup);
        pubSubConnection.WriterGroups.OptimizedForEach(AttachWriterGroup);
    }

    /// <summary>
    /// Dataset readers have no children, so only their Starting and Stopping events are subscribed.
    /// </summary>
    private void AttachDataSetReader([NotNull] DataSetReader dataSetReader)
    {
        dataSetReader.Starting += DataSetReaderOnStarting;
        dataSetReader.Stopping += DataSetReaderOnStopping;
    }

    private void AttachDataSetWriter([NotNull] DataSetWriter dataSetWriter)
    {
        dataSetWriter.Starting += DataSetWriterOnStarting;
        dataSetWriter.Stopping += DataSetWriterOnStopping;
    }

    /// <summary>
    /// Subscribes to the group's dataset add and remove events before wiring its existing readers,
    /// so later readers are picked up as well.
    /// </summary>
    private void AttachReaderGroup([NotNull] ReaderGroup readerGroup)
    {
        readerGroup.DataSetReaderAdding += ReaderGroupOnDataSetReaderAdding;
        readerGroup.DataSetReaderRemoved += ReaderGroupOnDataSetReaderRemoved;
        readerGroup.Starting += ReaderGroupOnStarting;
        readerGroup.Stopping += ReaderGroupOnStopping;
        readerGroup.DataSetReaders.OptimizedForEach(AttachDataSetReader);
    }

    /// <summary>
    /// Same pattern as AttachReaderGroup, applied to dataset writers.
    /// </summary>
    private void AttachWriterGroup([NotNull] WriterGroup writerGroup)
    {
        writerGroup.DataSetWriterAdding += WriterGroupOnDataSetWriterAdding;
        writerGroup.DataSetWriterRemoved += WriterGroupOnDataSetWriterRemoved;
        writerGroup.Starting += WriterGroupOnStarting;
        writerGroup.Stopping += WriterGroupOnStopping;
        writerGroup.DataSetWriters.OptimizedForEach(AttachDataSetWriter);
    }

    /// <summary>
    /// The cast assumes only dataset readers raise this event; any other sender type throws
    /// InvalidCastException.
    /// </summary>
    private void DataSetReaderOnStarting([NotNull] object sender, [NotNull] EventArgs e)
    {
        StartDataSetReader((DataSetReader)sender);
    }

    private void DataSetReaderOnStopping([NotNull] object sender, [NotNull] EventArgs e)
    {
        StopDataSetReader((DataSetReader)sender);
    }

    private void DataSetWriterOnStarting([NotNull] object sender, [NotNull] EventArgs e)
    {
        StartDataSetWriter((DataSetWriter)sender);
    }

    private void DataSetWriterOnStopping([NotNull] object sender, [NotNull] EventArgs e)
    {
        StopDataSetWriter((DataSetWriter)sender);
    }

    /// <summary>
    /// Children are unwired before the connection's own handlers are removed, the reverse of
    /// AttachConnection.
    /// </summary>
    private void DetachConnection([NotNull] PubSubConnection pubSubConnection)
    {
        pubSubConnection.ReaderGroups.OptimizedForEach(DetachReaderGroup);
        pubSubConnection.WriterGroups.OptimizedForEach(DetachWriterGroup);
        pubSubConnection.ReaderGroupAdding -= ReaderGroupAdded;
        pubSubConnection.ReaderGroupRemoved -= ReaderGroupRemoving;
        pubSubConnection.Starting -= PubSubConnectionOnStarting;
        pubSubConnection.Stopping -= PubSubConnectionOnStopping;
        pubSubConnection.WriterGroupAdding -= WriterGroupAdded;
        pubSubConnection.WriterGroupRemoved -= WriterGroupRemoving;
    }

    private void DetachDataSetReader([NotNull] DataSetReader dataSetReader)
    {
        dataSetReader.Starting -= DataSetReaderOnStarting;
        dataSetReader.Stopping -= DataSetReaderOnStopping;
    }

    private void DetachDataSetWriter([NotNull] DataSetWriter dataSetWriter)
    {
        dataSetWriter.Starting -= DataSetWriterOnStarting;
        dataSetWriter.Stopping -= DataSetWriterOnStopping;
    }

    /// <summary>
    /// Existing readers are unwired first, then the group's add, remove, start and stop handlers.
    /// </summary>
    private void DetachReaderGroup([NotNull] ReaderGroup readerGroup)
    {
        readerGroup.DataSetReaders.OptimizedForEach(DetachDataSetReader);
        readerGroup.DataSetReaderAdding -= ReaderGroupOnDataSetReaderAdding;
        readerGroup.DataSetReaderRemoved -= ReaderGroupOnDataSetReaderRemoved;
        readerGroup.Starting -= ReaderGroupOnStarting;
        readerGroup.Stopping -= ReaderGroupOnStopping;
    }

    /// <summary>
    /// Same order as DetachReaderGroup, applied to dataset writers.
    /// </summary>
    private void DetachWriterGroup([NotNull] WriterGroup writerGroup)
    {
        writerGroup.DataSetWriters.OptimizedForEach(DetachDataSetWriter);
        writerGroup.DataSetWriterAdding -= WriterGroupOnDataSetWriterAdding;
        writerGroup.DataSetWriterRemoved -= WriterGroupOnDataSetWriterRemoved;
        writerGroup.Starting -= WriterGroupOnStarting;
        writerGroup.Stopping -= WriterGroupOnStopping;
    }

    /// <summary>
    /// The event data carries the connection being added; it is wired at once, together with any
    /// groups and datasets it already holds.
    /// </summary>
    private void PubSubConfigurationOnConnectionAdding([NotNull] object sender, [NotNull] DataEventArgs<PubSubConnection> e)
    {
        var pubSubConnection = e.Data;
        AttachConnection(pubSubConnection);
    }

    /// <summary>
    /// Unwiring on removal keeps this instance from still reacting to a connection that has left
    /// the configuration.
    /// </summary>
    private void PubSubConfigurationOnConnectionRemoved([NotNull] object sender, [NotNull] DataEventArgs<PubSubConnection> e)
    {
        var pubSubConnection = e.Data;
        DetachConnection(pubSubConnection);
    }

    /// <summary>
    /// Forwards the connection's Starting event to the overridable hook, with the sender as the
    /// connection.
    /// </summary>
    private void PubSubConnectionOnStarting([NotNull] object sender, [NotNull] EventArgs e)
    {
        StartPubSubConnection((PubSubConnection)sender);
    }

    private void PubSubConnectionOnStopping([NotNull] object sender, [NotNull] EventArgs e)
    {
        StopPubSubConnection((PubSubConnection)sender);
    }

    /// <summary>
    /// Runs on the connection's ReaderGroupAdding event and wires the group carried in the event
    /// data.
    /// </summary>
    private void ReaderGroupAdded([NotNull] object sender, [NotNull] DataEventArgs<ReaderGroup> e)
    {
        var readerGroup = e.Data;
        AttachReaderGroup(readerGroup);
    }

    /// <summary>
    /// Wires a dataset reader as it is added, so its later Starting and Stopping events reach the
    /// hooks.
    /// </summary>
    private void ReaderGroupOnDataSetReaderAdding([NotNull] object sender, [NotNull] DataEventArgs<DataSetReader> e)
    {
        var dataSetReader = e.Data;
        AttachDataSetReader(dataSetReader);
    }

    private void ReaderGroupOnDataSetReaderRemoved([NotNull] object sender, [NotNull] DataEventArgs<DataSetReader> e)
    {
        var dataSetReader = e.Data;
        DetachDataSetReader(dataSetReader);
    }

    /// <summary>
    /// Runs on ReaderGroupRemoved and unwires the group together with its dataset readers.
    /// </summary>
    private void ReaderGroupRemoving([NotNull] object sender, [NotNull] DataEventArgs<ReaderGroup> e)
    {
        var readerGroup = e.Data;
        DetachReaderGroup(readerGroup);
    }

    private void ReaderGroupOnStarting([NotNull] object sender, [NotNull] EventArgs e)
    {
        StartReaderGroup((ReaderGroup)sender);
    }

    /// <summary>
    /// Same contract as the other hooks: overrides receive the reader group whose Stopping event
    /// fired.
    /// </summary>
    protected virtual void StopReaderGroup([NotNull] ReaderGroup readerGroup)
    {
        Always.RequiresNotNull(readerGroup, nameof(readerGroup));
    }

    /// <summary>
    /// The cast expects a ReaderGroup sender, as with the other lifecycle handlers.
    /// </summary>
    private void ReaderGroupOnStopping([NotNull] object sender, [NotNull] EventArgs e)
    {
        StopReaderGroup((ReaderGroup)sender);
    }

    /// <summary>
    /// Runs on the connection's WriterGroupAdding event and wires the group carried in the event
    /// data.
    /// </summary>
    private void WriterGroupAdded([NotNull] object sender, [NotNull] DataEventArgs<WriterGroup> e)
    {
        var writerGroup = e.Data;
        AttachWriterGroup(writerGroup);
    }

    private void WriterGroupOnDataSetWriterAdding([NotNull] object sender, [NotNull] DataEventArgs<DataSetWriter> e)
    {
        var dataSetWriter = e.Data;
        AttachDataSetWriter(dataSetWriter);
    }

    /// <summary>
    /// Unwires a removed dataset writer so its Starting and Stopping events no longer reach the
    /// hooks.
    /// </summary>
    private void WriterGroupOnDataSetWriterRemoved([NotNull] object sender, [NotNull] DataEventArgs<DataSetWriter> e)
    {
        var dataSetWriter = e.Data;
        DetachDataSetWriter(dataSetWriter);
    }

    /// <summary>
    /// Runs on WriterGroupRemoved and unwires the group together with its dataset writers.
    /// </summary>
    private void WriterGroupRemoving([NotNull] object sender, [NotNull] DataEventArgs<WriterGroup> e)
    {
        var writerGroup = e.Data;
        DetachWriterGroup(writerGroup);
    }

    private void WriterGroupOnStarting([NotNull] object sender, [NotNull] EventArgs e)
    {
        StartWriterGroup((WriterGroup)sender);
    }

    /// <summary>
    /// Forwards the writer group's Stopping event to StopWriterGroup; the sender must be a
    /// WriterGroup.
    /// </summary>
    private void WriterGroupOnStopping([NotNull] object sender, [NotNull] EventArgs e)
    {
        StopWriterGroup((WriterGroup)sender);
    }

    #pragma warning restore 1591
}
}
