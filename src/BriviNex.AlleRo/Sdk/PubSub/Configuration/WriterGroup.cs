using System.Collections.ObjectModel;
using System.Diagnostics;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// A PubSub configuration component: writer group.
/// </summary>

[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class WriterGroup : PubSubObject<WriterGroupDataType>
{
    // Initialization

    /// <summary>
    /// Creates an instance.
    /// </summary>
    /// <param name="parent">The parent component from which this component is created.</param>
    /// <param name="writerGroupData">The data structure of kind <see cref="WriterGroupDataType"/>.</param>

    public WriterGroup([CanBeNull] PubSubComponent parent, [NotNull] WriterGroupDataType writerGroupData)
        : base(parent, writerGroupData.PassThroughNonNull(nameof(writerGroupData)),
            writerGroupData.PassThroughNonNull(nameof(writerGroupData)).Enabled)
    {
        // Mirrors the writers already in the supplied data as child components. No Adding event
        // can reach a subscriber during construction.
        Data.DataSetWriters.ForEach(AfterDataSetWriterDataAdded);
    }

    // Properties

    /// <summary>
    /// Gets the collection of data set writers.
    /// (Technically, it is <see cref="KeyedCollection{TKey, TItem}"/> but offers an extra optimization method.)
    /// </summary>

    [ItemNotNull]
    [NotNull]
    public IReadOnlyList<DataSetWriter> DataSetWriters => _dataSetWriters;

    // Methods

    /// <summary>
    /// Adds a specified data structure of kind <see cref="DataSetWriterDataType"/> to the
    /// <see cref="DataSetWriterDataType"/> collection of the underlying data.
    /// </summary>
    /// <param name="dataSetWriterData">The data structure of kind <see cref="DataSetWriterDataType"/>.</param>
    /// <returns><c>true</c> for success, <c>false</c> if the data structure with the same name is already in the
    /// collection.</returns>
    /// <remarks>
    /// More options may be supported in the future.
    /// </remarks>

    public bool AddDataSetWriterData([NotNull] DataSetWriterDataType dataSetWriterData)
    {
        dataSetWriterData.RequiresNotNull();
        dataSetWriterData.Name.RequiresNotNull("dataSetWriterData.Name");

        // The keyed collection uses the writer name as its key, so a duplicate name returns false
        // before any data is touched.
        if (_dataSetWriters.Contains(dataSetWriterData.Name))
            return false;

        // The data entry is added before the component is created. A failure in the factory or in
        // an Adding handler leaves the data ahead of the components.
        Data.DataSetWriters.Add(dataSetWriterData);
        AfterDataSetWriterDataAdded(dataSetWriterData);
        return true;
    }

    /// <summary>
    /// Adds a specified collection of data structures of kind <see cref="DataSetWriterDataType"/> to the
    /// <see cref="WriterGroupDataType.DataSetWriters"/> property of the underlying data.
    /// </summary>
    /// <param name="dataSetWriterDataCollection">The collection of data structures of kind
    /// <see cref="DataSetWriterDataType"/>.</param>

    public void AddDataSetWriterDataCollection(
        [ItemCanBeNull] [NotNull] DataSetWriterDataTypeCollection dataSetWriterDataCollection)
    {
        // Null items are skipped, while duplicate names are silently dropped because
        // AddDataSetWriterData returns false for them. Items added before an exception stay added.
        dataSetWriterDataCollection.RequiresNotNull();

        // Add every non-null data structure.
        dataSetWriterDataCollection.ForEach(data =>
            // ReSharper disable once AssignNullToNotNullAttribute
            // ReSharper disable once ExceptionNotDocumentedOptional
            {
                // The result of each add is ignored, so the caller cannot tell which items were
                // refused.
                if (data is not null)
                    AddDataSetWriterData(data);
            });
    }

    /// <summary>
    /// Searches the <see cref="DataSetWriters"/> component collection for a component having a specified name.
    /// </summary>
    /// <returns>
    /// The component, or <c>null</c>.
    /// </returns>
    [CanBeNull]
    public DataSetWriter FindDataSetWriter([NotNull] string name)
    {
        name.RequiresNotNull();

        // Returns null when no writer has this name.
        return _dataSetWriters.Find(name);
    }

    /// <summary>
    /// Searches the <see cref="DataSetWriters"/> component collection for a component having an underlying
    /// data structure equal to a specified one.
    /// </summary>
    /// <returns>
    /// The component.
    /// </returns>
    [NotNull]
    public DataSetWriter GetDataSetWriter([NotNull] DataSetWriterDataType dataSetWriterData)
    {
        return GetDataSetWriter(dataSetWriterData.PassThroughNonNull(nameof(dataSetWriterData)).Name);
    }

    /// <summary>
    /// Searches the <see cref="DataSetWriters"/> component collection for a component having a specified name.
    /// </summary>
    /// <returns>
    /// The component.
    /// </returns>
    [NotNull]
    public DataSetWriter GetDataSetWriter([NotNull] string name)
    {
        name.RequiresNotNull();

        // Unlike FindDataSetWriter, an unknown name throws KeyNotFoundException here.
        return _dataSetWriters[name];
    }

    /// <summary>
    /// Removes a specified data structure of kind <see cref="DataSetWriterDataType"/> from the
    /// <see cref="DataSetWriterDataType"/> collection of the underlying data.
    /// </summary>
    /// <param name="dataSetWriterData">The data structure of kind <see cref="DataSetWriterDataType"/>.</param>
    /// <returns><c>true</c> for success, <c>false</c> if the data structure does not exist in the collection.</returns>

    public bool RemoveDataSetWriterData([NotNull] DataSetWriterDataType dataSetWriterData)
    {
        dataSetWriterData.RequiresNotNull();
        dataSetWriterData.Name.RequiresNotNull("dataSetWriterData.Name");

        // Presence is tested by name, and the data list removes the stored structure found by name,
        // so the passed structure need not be the stored one.
        if (!_dataSetWriters.Contains(dataSetWriterData.Name))
            return false;

        var storedDataSetWriterData = GetDataSetWriter(dataSetWriterData).Data;
        // The component is removed first, because the lookup inside still relies on the name being
        // present.
        BeforeDataSetWriterDataRemoved(dataSetWriterData);
        Data.DataSetWriters.Remove(storedDataSetWriterData);
        return true;
    }

    // Events

    // Explicitly annotate public events, to make it easier to block serialization of parent component
    // ReSharper disable once AttributeRequiredInCSharp
    [field: NonSerialized]
    public event DataEventHandler<DataSetWriter> DataSetWriterAdding;

    // ReSharper disable once AttributeRequiredInCSharp
    [field: NonSerialized]
    public event DataEventHandler<DataSetWriter> DataSetWriterRemoved;

    // Child component creation

    /// <summary>
    /// A virtual method that creates child component given a specified data structure of kind
    /// <see cref="DataSetWriterDataType"/>.
    /// </summary>
    /// <param name="dataSetWriterData">The data structure of kind <see cref="DataSetWriterDataType"/>.</param>
    /// <returns>The new component.</returns>

    [NotNull]
    protected virtual DataSetWriter CreateDataSetWriter([NotNull] DataSetWriterDataType dataSetWriterData)
    {
        dataSetWriterData.RequiresNotNull();

        // Return the component.
        return new DataSetWriter(this, dataSetWriterData);
    }

    // Protected overrides

    /// <exclude/>
    protected internal override bool GetEnabled()
    {
        return Data.Enabled;
    }

    /// <exclude/>
    protected internal override void SetEnabled(bool enabled)
    {
        Data.Enabled = enabled;
    }

    // Data event handling

    private void AfterDataSetWriterDataAdded(
        [NotNull] DataSetWriterDataType dataSetWriterData)
    {
        // Creation is virtual so that subclasses can return a derived DataSetWriter.
        DataSetWriter newItem = CreateDataSetWriter(dataSetWriterData);
        // Handlers run before the writer is added to DataSetWriters and before it is attached as a
        // child. If a handler throws, the writer never becomes a child.
        DataSetWriterAdding?.Invoke(this, new DataEventArgs<DataSetWriter>(newItem));
        _dataSetWriters.Add(newItem);
        AddChild(newItem);
    }

    /// <summary>
    /// Call this only after a successful name check, because the lookup it performs does not handle
    /// a missing writer.
    /// </summary>
    private void BeforeDataSetWriterDataRemoved(
        [NotNull] DataSetWriterDataType dataSetWriterData)
    {
        DataSetWriter itemToRemove = GetDataSetWriter(dataSetWriterData);
        RemoveChild(itemToRemove);
        _dataSetWriters.Remove(itemToRemove);
        // Raised after the writer has been detached from both the keyed collection and the child
        // list.
        DataSetWriterRemoved?.Invoke(this, new DataEventArgs<DataSetWriter>(itemToRemove));
    }

    // Private data

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [ItemNotNull] [NotNull]
    private readonly KeyedCollection<string, DataSetWriter> _dataSetWriters = new SelectorDefinedKeyedCollection<string, DataSetWriter>(ds => ds.Data.Name);
}
