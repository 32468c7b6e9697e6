using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

/// <summary>
/// Implements merging of requests of <see cref="IEasyDAClient"/>.
/// </summary>
internal class RequestMergingEasyDAClient([NotNull] IEasyDAClient innerClient) : ForwardingEasyDAClient(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
{
    #region Public Properties

    // Dummy property - merging has no parameters
    /// <summary>
    /// The parameters to use for request merging.
    /// </summary>
    // Backing storage field
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private object _parameters = new();

    /// <summary>
    /// The parameters to use for request merging.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public object Parameters
    {
        // This property holds no settings used by the merging logic; it is kept so the merging
        // layer exposes a Parameters property like the other layers.
        get => _parameters;
        // The setter does not reject null even though the property is marked as not null.
        set => _parameters = value;
    }

    #endregion // Public Properties

    #region Public Methods

    /// <summary>
    /// Gets values of multiple standard properties of multiple items from a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray"></param>
    /// <returns>
    /// Results in array.
    /// Each operation result contains pricipal property value and operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.GetMultiplePropertyValues(DAPropertyArguments[])"/>
    /// <seealso cref="GetPropertyValue"/>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // The array is handed to the merging extension, which calls the inner client with the
        // merged array; results are expected in the original argument order.
        return argumentsArray.MergingPerform(
            array => base.GetMultiplePropertyValues(array));
    }

    /// <summary>
    /// Reads values of multiple items from a single given OPC server.
    /// </summary>
    /// <remarks>
    /// The items are read directly from the hardware, skipping the cache.
    /// </remarks>
    /// <param name="argumentsArray">Operation descriptors in array.
    /// Each operation descriptor containing item's descriptor
    /// and also server descriptor with operation arguments.</param>
    /// <returns>
    /// Results in array.
    /// Each operation result contains <see cref="Vtq"/> structure with read value
    /// and its quality, timestamp and operation status.
    /// </returns>
    /// <overloads>Reads value of an item</overloads>
    /// <seealso cref="IEasyDAClient.ReadMultipleItems(DAReadItemArguments[])"/>
    /// <seealso cref="SubscribeMultipleItems"/>
    public override DAVtqResult[] ReadMultipleItems(params DAReadItemArguments[] argumentsArray)
    {
        // Unlike the chunking layer, subscription and unsubscription calls are not overridden
        // here, so only reads, writes and property reads are merged.
        return argumentsArray.MergingPerform(
            array => base.ReadMultipleItems(array));
    }

    /// <summary>
    /// Writes VQT attributes of multiple items on a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray">
    /// Operation descriptors in array. Each operation descriptor containing descriptor of the item,
    /// its new VQT attributes, and also server descriptor with operation arguments.
    /// </param>
    /// <returns>
    /// Results in array. Each operation result contains operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.WriteMultipleItems(DAItemVtqArguments[])"/>
    public override OperationResult[] WriteMultipleItems(params DAItemVtqArguments[] argumentsArray)
    {
        return argumentsArray.MergingPerform(
            array => base.WriteMultipleItems(array));
    }

    /// <summary>
    /// Writes values of multiple items on a single given OPC server.
    /// </summary>
    /// <param name="argumentsArray">
    /// Operation descriptors in array. Each operation descriptor containing descriptor of the item,
    /// its new value, and also server descriptor with operation arguments.
    /// </param>
    /// <returns>
    /// Results in array. Each operation result contains operation status.
    /// </returns>
    /// <seealso cref="IEasyDAClient.WriteMultipleItemValues(DAItemValueArguments[])"/>
    /// <seealso cref="WriteItemValue"/>
    public override OperationResult[] WriteMultipleItemValues(params DAItemValueArguments[] argumentsArray)
    {
        // Null arguments are not checked here before merging, in contrast to the chunking layer.
        return argumentsArray.MergingPerform(
            array => base.WriteMultipleItemValues(array));
    }

    #endregion // Public Methods

    /// <summary>
    /// Checks invariants of this object.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
