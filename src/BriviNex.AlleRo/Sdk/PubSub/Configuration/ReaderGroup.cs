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
/// A PubSub configuration component: reader group.
/// </summary>

[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class ReaderGroup : PubSubObject<ReaderGroupDataType>
{
    // Initialization

    /// <summary>
    /// Creates an instance.
    /// </summary>
    /// <param name="parent">The parent component from which this component is created.</param>
    /// <param name="readerGroupData">The data structure of kind <see cref="ReaderGroupDataType"/>.</param>

    public ReaderGroup([CanBeNull] PubSubComponent parent, [NotNull] ReaderGroupDataType readerGroupData)
        : base(parent, readerGroupData.PassThroughNonNull(nameof(readerGroupData)),
            readerGroupData.PassThroughNonNull(nameof(readerGroupData)).Enabled)
    {
        // Builds a child component for every reader already present in the supplied data, so the
        // component collection starts in step with the data. The Adding event cannot have
        // subscribers yet, so none is raised for these.
        Data.DataSetReaders.ForEach(AfterDataSetReaderDataAdded);
    }

    // Properties

    /// <summary>
    /// Gets the collection of data set readers.
    /// (Technically, it is <see cref="KeyedCollection{TKey, TItem}"/> but offers an extra optimization method.)
    /// </summary>

    [ItemNotNull]
    [NotNull]
    public IReadOnlyList<DataSetReader> DataSetReaders => _dataSetReaders;

    // Methods

    /// <summary>
    /// Adds a specified data structure of kind <see cref="DataSetReaderDataType"/> to the
    /// <see cref="DataSetReaderDataType"/> collection of the underlying data.
    /// </summary>
    /// <param name="dataSetReaderData">The data structure of kind <see cref="DataSetReaderDataType"/>.</param>
    /// <returns><c>true</c> for success, <c>false</c> if the data structure with the same name is already in the
    /// collection.</returns>
    /// <remarks>
    /// More options may be supported in the future.
    /// </remarks>

    public bool AddDataSetReaderData([NotNull] DataSetReaderDataType dataSetReaderData)
    {
        dataSetReaderData.RequiresNotNull();
        dataSetReaderData.Name.RequiresNotNull("dataSetReaderData.Name");

        // Names are the keys of the component collection, so a second reader with the same name is
        // refused here rather than letting the keyed collection throw after the data has already
        // been changed.
        if (_dataSetReaders.Contains(dataSetReaderData.Name))
            return false;

        // The data is changed first and the component is built from it afterwards. If creation or
        // an Adding handler throws, the data keeps the entry but no component exists for it.
        Data.DataSetReaders.Add(dataSetReaderData);
        AfterDataSetReaderDataAdded(dataSetReaderData);
        return true;
    }

    /// <summary>
    /// Searches the <see cref="DataSetReaders"/> component collection for a component having an underlying
    /// data structure equal to a specified one.
    /// </summary>
    /// <returns>
    /// The component, or <c>null</c>.
    /// </returns>
    [CanBeNull]
    public DataSetReader FindDataSetReader([NotNull] DataSetReaderDataType dataSetReaderData)
    {
        // Lookup is by name only, so a different data structure that carries the same name finds
        // the same component.
        return FindDataSetReader(dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)).Name);
    }

    /// <summary>
    /// Searches the <see cref="DataSetReaders"/> component collection for a component having a specified name.
    /// </summary>
    /// <returns>
    /// The component, or <c>null</c>.
    /// </returns>
    [CanBeNull]
    public DataSetReader FindDataSetReader([NotNull] string name)
    {
        name.RequiresNotNull();

        // Null is returned when no component has this name.
        return _dataSetReaders.Find(name);
    }

    /// <summary>
    /// Searches the <see cref="DataSetReaders"/> component collection for a component having an underlying
    /// data structure equal to a specified one.
    /// </summary>
    /// <returns>
    /// The component.
    /// </returns>
    [NotNull]
    public DataSetReader GetDataSetReader([NotNull] DataSetReaderDataType dataSetReaderData)
    {
        return GetDataSetReader(dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)).Name);
    }

    /// <summary>
    /// Searches the <see cref="DataSetReaders"/> component collection for a component having a specified name.
    /// </summary>
    /// <returns>
    /// The component.
    /// </returns>
    [NotNull]
    public DataSetReader GetDataSetReader([NotNull] string name)
    {
        name.RequiresNotNull();

        // Unlike FindDataSetReader, an unknown name throws KeyNotFoundException here.
        return _dataSetReaders[name];
    }

    /// <summary>
    /// Removes a specified data structure of kind <see cref="DataSetReaderDataType"/> from the
    /// <see cref="DataSetReaderDataType"/> collection of the underlying data.
    /// </summary>
    /// <param name="dataSetReaderData">The data structure of kind <see cref="DataSetReaderDataType"/>.</param>
    /// <returns><c>true</c> for success, <c>false</c> if the data structure does not exist in the collection.</returns>

    public bool RemoveDataSetReaderData([NotNull] DataSetReaderDataType dataSetReaderData)
    {
        dataSetReaderData.RequiresNotNull();
        dataSetReaderData.Name.RequiresNotNull("dataSetReaderData.Name");

        // Presence is tested by name, and the data list removes the stored structure found by name,
        // so the passed structure need not be the stored one.
        if (!_dataSetReaders.Contains(dataSetReaderData.Name))
            return false;

        var storedDataSetReaderData = GetDataSetReader(dataSetReaderData).Data;
        // The component is detached before the data entry goes, so GetDataSetReader can still find
        // it by name.
        BeforeDataSetReaderDataRemoved(dataSetReaderData);
        Data.DataSetReaders.Remove(storedDataSetReaderData);
        return true;
    }

    // Events

    // Explicitly annotate public events, to make it easier to block serialization of parent component
    // ReSharper disable once AttributeRequiredInCSharp
    [field: NonSerialized]
    public event DataEventHandler<DataSetReader> DataSetReaderAdding;

    // ReSharper disable once AttributeRequiredInCSharp
    [field: NonSerialized]
    public event DataEventHandler<DataSetReader> DataSetReaderRemoved;

    // Child component creation

    /// <summary>
    /// A virtual method that creates child component given a specified data structure of kind
    /// <see cref="DataSetReaderDataType"/>.
    /// </summary>
    /// <param name="dataSetReaderData">The data structure of kind <see cref="DataSetReaderDataType"/>.</param>
    /// <returns>The new component.</returns>

    [NotNull]
    protected virtual DataSetReader CreateDataSetReader([NotNull] DataSetReaderDataType dataSetReaderData)
    {
        dataSetReaderData.RequiresNotNull();

        // Return the component.
        return new DataSetReader(this, dataSetReaderData);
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

    private void AfterDataSetReaderDataAdded(
        [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        // Goes through the virtual factory, so a derived group can supply its own reader type.
        DataSetReader newItem = CreateDataSetReader(dataSetReaderData);
        // Subscribers see the new component before it is in DataSetReaders or attached as a child,
        // and an exception here leaves it in neither.
        DataSetReaderAdding?.Invoke(this, new DataEventArgs<DataSetReader>(newItem));
        _dataSetReaders.Add(newItem);
        AddChild(newItem);
    }

    /// <summary>
    /// Runs while the data entry still exists, and it is only called after the name has been
    /// confirmed present.
    /// </summary>
    private void BeforeDataSetReaderDataRemoved(
        [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        DataSetReader itemToRemove = GetDataSetReader(dataSetReaderData);
        RemoveChild(itemToRemove);
        _dataSetReaders.Remove(itemToRemove);
        // Raised last, when the component is already out of both the keyed collection and the
        // child list.
        DataSetReaderRemoved?.Invoke(this, new DataEventArgs<DataSetReader>(itemToRemove));
    }

    // Private data

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [ItemNotNull] [NotNull]
    private readonly KeyedCollection<string, DataSetReader> _dataSetReaders = new SelectorDefinedKeyedCollection<string, DataSetReader>(ds => ds.Data.Name);
}
