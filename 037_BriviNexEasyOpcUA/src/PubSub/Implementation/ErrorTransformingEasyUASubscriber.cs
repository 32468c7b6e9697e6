using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Implementation;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// A delegation pass-through class based on <see cref="IEasyUASubscriber"/> that
/// transforms exceptions.
/// </summary>
internal abstract class ErrorTransformingEasyUASubscriber : DelegatingEasyUASubscriber, BaseLib.Internal.IExceptionTransformer
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerSubscriber">Inner subscriber.</param>
    protected ErrorTransformingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
        : base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
    {
    }

    /// <summary>
    /// Retrieves a data item associated with a current operation or event.
    /// </summary>
    /// <param name="subscriber">Subscriber.</param>
    /// <param name="subscribeDataSetArguments">Arguments.</param>
    /// <param name="key">Key.</param>
    /// <returns>Data item.</returns>
    [CanBeNull]
    private static object GetDataItem([NotNull] IEasyUASubscriber subscriber,
        [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments, [NotNull] object key)
    {
        // Basic items
        if ((key as string) == "DataSetSubscriptionDescriptor")
            return subscribeDataSetArguments.DataSetSubscriptionDescriptor;
        // Any key other than the one string above yields null, so callers must use a type check,
        // not assume a value.
        return null;
    }

    /// <summary>
    /// True if the subscriber's 
    /// <see cref="IEasyUASubscriber.DataSetSubscriptionDescriptorTransformationCanFail"/> property is allowed to return True.
    /// By default, it returns False.
    /// </summary>
    protected override bool DataSetSubscriptionDescriptorTransformationCanFail => false;

    /// <summary>
    /// True if the subscriber's 
    /// <see cref="IEasyUASubscriber.DoesInterceptDataSetMessage"/> property is allowed to return True.
    /// By default, it returns False.
    /// </summary>
    protected override bool DoesInterceptDataSetMessage => true;

    /// <summary>
    /// True if the subscriber's 
    /// <see cref="IEasyUASubscriber.DoesTransformBackDataSetMessageEventArgsExceptArguments"/> property is allowed to return True.
    /// By default, it returns False.
    /// </summary>
    protected override bool DoesTransformBackDataSetMessageEventArgsExceptArguments => true;

    #region Implementation of IEasyUASubscriber

    /// <summary>
    /// Gets a service by communicating with the subscriber.
    /// </summary>
    /// <param name="serviceType">Type of the service requested.</param>
    /// <param name="isRequired">Whether the service is required.</param>
    /// <returns>The service object, or null if not available.</returns>
    /// <remarks>
    /// Overrides the base class implementation.
    /// </remarks>
    protected override object? GetService(Type serviceType, bool isRequired)
    {
        // The subscriber answers for the transformer interface itself, so callers can reach
        // TransformException through the service lookup.
        if (serviceType == typeof(BaseLib.Internal.IExceptionTransformer))
            return this;

        // A null from the base passes through unchanged, so no wrapper is built around a missing
        // service.
        var service = base.GetService(serviceType, isRequired);
        if (service == null)
            return null;

        // When the factory gives no wrapper, the untransformed service is returned rather than
        // null.
        return BaseLib.Transformation.AttributeBasedTransformedInterfaceFactory.Instance.Create(serviceType,
            new[] { serviceType }, typeof(BaseLib.Internal.IExceptionTransformer), service, this, this) ?? service;
    }

    /// <summary>
    /// Transforms an exception.
    /// </summary>
    /// <param name="reverseExceptionPath">Path of exceptions.</param>
    /// <param name="getDataItemFunction">Function that returns the specified data item.</param>
    /// <param name="operandCount">Operand count.</param>
    /// <param name="methodOrEventName">Method name or event name.</param>
    /// <returns>Transformed exception.</returns>
    public abstract Exception TransformException(BaseLib.Collections.Generic.Internal.FunctionalList<Exception>
            reverseExceptionPath, Func<object, object> getDataItemFunction, int operandCount,
        [System.Runtime.CompilerServices.CallerMemberName] string methodOrEventName = "");

    /// <summary>
    /// Transforms the <see paramref="dataSetMessageEventArgs"/> back to its format under the receiving layer,
    /// except for <see paramref="EasyUADataSetMessageEventArgs.Arguments"/>.
    /// </summary>
    /// <param name="dataSetMessageEventArgs">Event data.</param>
    /// <returns>Transformed event data.</returns>
    protected override EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments(
        EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
    {
        // The base transformation runs first, so the exception is examined in its final form
        // before it is enhanced.
        dataSetMessageEventArgs = base.TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
        // The property name DataSetMessage is passed as the operation name reported in the
        // diagnostics.
        ProcessDataSetMessageEventArgs(dataSetMessageEventArgs, nameof(EasyUADataSetMessageEventArgs.DataSetMessage));
        return dataSetMessageEventArgs;
    }

    #endregion Implementation of IEasyUASubscriber

    #region Common facility methods

    /// <summary>
    /// Processes a <see cref="EasyUADataSetMessageEventArgs"/> object. Called to improve any diagnostics.
    /// </summary>
    /// <param name="dataSetMessageEventArgs">Event data object to process.</param>
    /// <param name="methodOrEventName">Event name being processed.</param>
    private void ProcessDataSetMessageEventArgs([NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs,
        [NotNull] string methodOrEventName)
    {
        // Messages without an exception are left as they are; only failures get diagnostics added.
        var exception = dataSetMessageEventArgs.Exception;
        if (exception != null)
        {
            // The path holds just this exception, and -1 means no operand count is appended to the
            // name.
            dataSetMessageEventArgs.Exception = TransformException(
                BaseLib.Collections.Generic.Internal.FunctionalList.One(exception),
                key => GetDataItem(InnerSubscriber, dataSetMessageEventArgs.Arguments, key),
                -1, methodOrEventName);
        }    
    }

    #endregion Common facility methods
}
