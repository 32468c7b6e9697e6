/*
 * Event data for a publishing error of a Sparkplug producer, adding the exception that occurred to
 * the edge node and optional device held by the base class. Both constructors and the Exception
 * setter reject null, so the exception is never null. The copy constructor takes the same
 * exception object rather than a clone. ToString appends the exception message to the base text.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasySparkplug.OperationModel;

[ExceptionContractAnnotation(true)]
public class SparkplugProducerPublishingErrorEventArgs : SparkplugProducerProcessedEventArgs
{
    /// <summary>
    /// edgeNode is null-checked before the base constructor runs, so a null fails with its own
    /// parameter name; device may be null.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    public SparkplugProducerPublishingErrorEventArgs([NotNull] EasySparkplugEdgeNodeCore edgeNode,
        [CanBeNull] SparkplugDevice device, [NotNull] Exception exception)
        : base(Always.PassThroughNonNull(edgeNode, nameof(edgeNode)), device)
    {
        Always.RequiresNotNull(exception, nameof(exception));

        _exception = exception;
    }

    [Throws(typeof(ArgumentNullException))]
    public SparkplugProducerPublishingErrorEventArgs([NotNull] SparkplugProducerPublishingErrorEventArgs eventArgs)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        _exception = eventArgs.Exception;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public Exception Exception
    {
        [ThrowsNothing]
        get => _exception;
        [Throws(typeof(ArgumentNullException))]
        set => _exception = Always.PassThroughNonNull(value, nameof(value));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private Exception _exception;

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString() => base.ToString() + @"; " + _exception.Message;
}
