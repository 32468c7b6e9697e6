using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// PubSub connection.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class PubSubConnection : PubSubObject<PubSubConnectionDataType>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubConnection" /> class with the specified
    /// PubSub connection data.
    /// </summary>
    /// <param name="parent">The parent PubSub component.</param>
    /// <param name="pubSubConnectionData">The PubSub connection data.</param>
    public PubSubConnection([CanBeNull] PubSubComponent parent,
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
        : base(parent, Always.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
            Always.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)).Enabled)
    {
        // Groups already present in the data are wrapped here; the parent chain is set, so each
        // group's state follows this connection's state.
        this.Data.ReaderGroups.ForEach(
            pubSubReaderGroupData => AfterReaderGroupDataAdded(pubSubReaderGroupData));

        this.Data.WriterGroups.ForEach(
            pubSubWriterGroupData => AfterWriterGroupDataAdded(pubSubWriterGroupData));
    }

    /// <summary>
    /// Reader and writer group names share one namespace: the add methods check both collections
    /// before adding.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private readonly KeyedCollection<string, ReaderGroup> _readerGroups = new SelectorDefinedKeyedCollection<string, ReaderGroup>(
        group => group.Data.Name);

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private readonly KeyedCollection<string, WriterGroup> _writerGroups = new SelectorDefinedKeyedCollection<string, WriterGroup>(
        group => group.Data.Name);

    #region " Properties "

    /// <summary>
    /// Gets the PubSub reader groups.
    /// </summary>
    [ItemNotNull, NotNull]
    public IReadOnlyList<ReaderGroup> ReaderGroups => this._readerGroups;

    /// <summary>
    /// Gets the PubSub writer groups.
    /// </summary>
    [ItemNotNull, NotNull]
    public IReadOnlyList<WriterGroup> WriterGroups => this._writerGroups;

    #endregion // Properties

    #region " Operations "

    /// <summary>
    /// Adds PubSub reader group data.
    /// </summary>
    /// <param name="readerGroupData">The reader group data.</param>
    /// <returns>
    /// True if successful; false if already exists.
    /// </returns>
    public bool AddReaderGroupData([NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
        Always.RequiresNotNull(readerGroupData.Name, $"{nameof(readerGroupData)}.{nameof(readerGroupData.Name)}");

        // A reader group may not take the name of a writer group, and the reverse holds too.
        if (this._readerGroups.Contains(readerGroupData.Name) || this._writerGroups.Contains(readerGroupData.Name))
        {
            return false; // Already exists
        }

        // The data is added before the wrapper is built, keeping Data.ReaderGroups and
        // ReaderGroups in step.
        this.Data.ReaderGroups.Add(readerGroupData);
        AfterReaderGroupDataAdded(readerGroupData);
        return true;
    }

    /// <summary>
    /// Adds a copy of a PubSub reader group data collection.
    /// </summary>
    /// <param name="readerGroupDataCollection">The reader group data collection.</param>
    public void AddReaderGroupDataCollection([ItemCanBeNull, NotNull] ReaderGroupDataTypeCollection readerGroupDataCollection)
    {
        Always.RequiresNotNull(readerGroupDataCollection, nameof(readerGroupDataCollection));

        readerGroupDataCollection.ForEach(
            data =>
            {
                // Null entries are skipped and duplicate names are dropped silently, because each
                // entry's false result is ignored.
                if (data is not null)
                {
                    AddReaderGroupData(data);
                }
            });
    }

    /// <summary>
    /// Adds PubSub writer group data.
    /// </summary>
    /// <param name="writerGroupData">The writer group data.</param>
    /// <returns>
    /// True if successful; false if already exists.
    /// </returns>
    public bool AddWriterGroupData([NotNull] WriterGroupDataType writerGroupData)
    {
        Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
        Always.RequiresNotNull(writerGroupData.Name, $"{nameof(writerGroupData)}.{nameof(writerGroupData.Name)}");

        // Same shared-name rule as for reader groups.
        if (this._readerGroups.Contains(writerGroupData.Name) || this._writerGroups.Contains(writerGroupData.Name))
        {
            return false; // Already exists
        }

        this.Data.WriterGroups.Add(writerGroupData);
        AfterWriterGroupDataAdded(writerGroupData);
        return true;
    }

    /// <summary>
    /// Adds a copy of a PubSub writer group data collection.
    /// </summary>
    /// <param name="writerGroupDataCollection">The writer group data collection.</param>
    public void AddWriterGroupDataCollection([ItemCanBeNull, NotNull] WriterGroupDataTypeCollection writerGroupDataCollection)
    {
        Always.RequiresNotNull(writerGroupDataCollection, nameof(writerGroupDataCollection));

        writerGroupDataCollection.ForEach(
            data =>
            {
                if (data is not null)
                {
                    AddWriterGroupData(data);
                }
            });
    }

    /// <summary>
    /// Finds the specified reader group by PubSub reader group data.
    /// </summary>
    /// <param name="readerGroupData">The reader group data.</param>
    /// <returns>The PubSub reader group.</returns>
    [CanBeNull]
    public ReaderGroup FindReaderGroup(
        [NotNull] ReaderGroupDataType readerGroupData)
    {
        return FindReaderGroup(Always.PassThroughNonNull(readerGroupData, nameof(readerGroupData)).Name);
    }

    /// <summary>
    /// Finds the specified reader group by PubSub group name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub reader group.</returns>
    [CanBeNull]
    public ReaderGroup FindReaderGroup([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return this._readerGroups.Find(name);
    }

    /// <summary>
    /// Gets the specified reader group by PubSub reader group data.
    /// </summary>
    /// <param name="readerGroupData">The reader group data.</param>
    /// <returns>The PubSub reader group.</returns>
    [NotNull]
    public ReaderGroup GetReaderGroup(
        [NotNull] ReaderGroupDataType readerGroupData)
    {
        return GetReaderGroup(Always.PassThroughNonNull(readerGroupData, nameof(readerGroupData)).Name);
    }

    /// <summary>
    /// Gets the specified reader group by PubSub reader group name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub reader group.</returns>
    [NotNull]
    public ReaderGroup GetReaderGroup([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        // Unlike FindReaderGroup, an unknown name throws KeyNotFoundException here.
        return this._readerGroups[name];
    }

    /// <summary>
    /// Finds the specified writer group by PubSub group name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub writer group.</returns>
    [CanBeNull]
    public WriterGroup FindWriterGroup([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return this._writerGroups.Find(name);
    }

    /// <summary>
    /// Gets the specified writer group by PubSub writer group data.
    /// </summary>
    /// <param name="writerGroupData">The writer group data.</param>
    /// <returns>The PubSub writer group.</returns>
    [NotNull]
    public WriterGroup GetWriterGroup(
        [NotNull] WriterGroupDataType writerGroupData)
    {
        return GetWriterGroup(Always.PassThroughNonNull(writerGroupData, nameof(writerGroupData)).Name);
    }

    /// <summary>
    /// Gets the specified writer group by PubSub writer group name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The PubSub writer group.</returns>
    [NotNull]
    public WriterGroup GetWriterGroup([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return this._writerGroups[name];
    }


    /// <summary>
    /// Removes the specified PubSub reader group data.
    /// </summary>
    /// <param name="pubSubReaderGroupData">The reader group data.</param>
    /// <returns>
    /// True if successful; false if did not exist.
    /// </returns>
    public bool RemoveReaderGroupData(
        [NotNull] ReaderGroupDataType pubSubReaderGroupData)
    {
        Always.RequiresNotNull(pubSubReaderGroupData, nameof(pubSubReaderGroupData));
        Always.RequiresNotNull(pubSubReaderGroupData.Name,
            $"{nameof(pubSubReaderGroupData)}.{nameof(pubSubReaderGroupData.Name)}");

        if (!this._readerGroups.Contains(pubSubReaderGroupData.Name))
        {
            return false; // Did not exist
        }

        var storedReaderGroupData = GetReaderGroup(pubSubReaderGroupData).Data;
        BeforeReaderGroupDataRemoved(pubSubReaderGroupData);
        // Removal from the data list is by the stored object found by name, so the passed object
        // need not be the stored one.
        this.Data.ReaderGroups.Remove(storedReaderGroupData);
        return true;
    }

    /// <summary>
    /// Removes the specified PubSub writer group data.
    /// </summary>
    /// <param name="pubSubWriterGroupData">The writer group data.</param>
    /// <returns>
    /// True if successful; false if did not exist.
    /// </returns>
    public bool RemoveWriterGroupData(
        [NotNull] WriterGroupDataType pubSubWriterGroupData)
    {
        Always.RequiresNotNull(pubSubWriterGroupData, nameof(pubSubWriterGroupData));
        Always.RequiresNotNull(pubSubWriterGroupData.Name,
            $"{nameof(pubSubWriterGroupData)}.{nameof(pubSubWriterGroupData.Name)}");

        if (!this._writerGroups.Contains(pubSubWriterGroupData.Name))
        {
            return false; // Did not exist
        }

        var storedWriterGroupData = GetWriterGroup(pubSubWriterGroupData).Data;
        BeforeWriterGroupDataRemoved(pubSubWriterGroupData);
        this.Data.WriterGroups.Remove(storedWriterGroupData);
        return true;
    }

    #endregion // Instance operations

    #region " Events "

    /// <summary>
    /// Event handler that is called when a PubSub reader group is adding.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<ReaderGroup> ReaderGroupAdding;

    /// <summary>
    /// Event handler that is called when a PubSub reader group is removed.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<ReaderGroup> ReaderGroupRemoved;

    /// <summary>
    /// Event handler that is called when a PubSub writer group is adding.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<WriterGroup> WriterGroupAdding;

    /// <summary>
    /// Event handler that is called when a PubSub writer group is removed.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<WriterGroup> WriterGroupRemoved;

    #endregion // Events

    #region " Virtual methods "

    /// <summary>
    /// Creates a PubSub reader group from a PubSub reader group data.
    /// </summary>
    /// <param name="readerGroupData">The reader group data.</param>
    /// <returns>PubSub reader group.</returns>
    [NotNull]
    protected virtual ReaderGroup CreateReaderGroup([NotNull] ReaderGroupDataType readerGroupData)
    {
        Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));

        return new(this, readerGroupData);
    }

    /// <summary>
    /// Creates a PubSub writer group from a PubSub writer group data.
    /// </summary>
    /// <param name="writerGroupData">The writer group data.</param>
    /// <returns>PubSub writer group.</returns>
    [NotNull]
    protected virtual WriterGroup CreateWriterGroup([NotNull] WriterGroupDataType writerGroupData)
    {
        Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));

        return new(this, writerGroupData);
    }

    /// <summary>
    /// Returns a value indicating whether the PubSub connection is enabled.
    /// </summary>
    /// <returns>A value indicating whether the PubSub connection is enabled.</returns>
    protected internal override bool GetEnabled()
    {
        return this.Data.Enabled;
    }

    /// <summary>
    /// Sets a value indicating whether the PubSub connection is enabled.
    /// </summary>
    /// <param name="enabled">A value indicating whether the PubSub connection is enabled.</param>
    protected internal override void SetEnabled(bool enabled)
    {
        this.Data.Enabled = enabled;
    }

    #endregion // Virtual methods

    // ---------------
    // helpers
    // ---------------

    private void AfterReaderGroupDataAdded([NotNull] ReaderGroupDataType readerGroupData)
    {
        var readerGroup = CreateReaderGroup(readerGroupData);
        // Adding fires before the group is in the collection or started, so handlers can subscribe
        // to Starting in time.
        ReaderGroupAdding?.Invoke(this, new(readerGroup));
        this._readerGroups.Add(readerGroup);
        // The group gets Starting here only if it was created Operational, which needs this
        // connection to be Operational.
        AddChild(readerGroup);
    }

    private void AfterWriterGroupDataAdded([NotNull] WriterGroupDataType writerGroupData)
    {
        var writerGroup = CreateWriterGroup(writerGroupData);
        WriterGroupAdding?.Invoke(this, new(writerGroup));
        this._writerGroups.Add(writerGroup);
        AddChild(writerGroup);
    }

    private void BeforeReaderGroupDataRemoved(
        [NotNull] ReaderGroupDataType pubSubReaderGroupData)
    {
        // The group is looked up by name, so the caller's data object need not be the stored one.
        var readerGroup = GetReaderGroup(pubSubReaderGroupData);
        // Stopping is raised before the group leaves the collection, and Removed only after.
        RemoveChild(readerGroup);
        this._readerGroups.Remove(readerGroup);
        ReaderGroupRemoved?.Invoke(this, new(readerGroup));
    }

    private void BeforeWriterGroupDataRemoved(
        [NotNull] WriterGroupDataType pubSubWriterGroupData)
    {
        var writerGroup = GetWriterGroup(pubSubWriterGroupData);
        RemoveChild(writerGroup);
        this._writerGroups.Remove(writerGroup);
        WriterGroupRemoved?.Invoke(this, new(writerGroup));
    }
}
