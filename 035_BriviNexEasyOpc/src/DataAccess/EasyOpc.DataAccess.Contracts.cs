/*
 * Provides Int32-to-enum conversions and Code Contracts classes that set argument and result rules
 * for the EasyDA client interfaces. Each ContractClassFor class is tied to one interface. The Code
 * Contracts rewriter copies its Requires and Ensures checks into every implementation of that
 * interface. So the bodies here only state conditions, and their default returns exist just to
 * compile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.ServiceModel.Channels;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop.OpcDataAccess;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Transactions;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.InteractiveUI.Dialogs;
using BriviNex.EasyOpc.OperationModel.Internal;

#pragma warning disable 1591 // In this file, we do not need comments for XML documentation.


namespace BriviNex.EasyOpc.DataAccess
{
[ComVisible(false)]
public static class DAQualitiesUtilities
{
    [ContractVerification(false)]
    public static DAQualities FromInt32(Int32 value)
    {
        // The cast does no range check, so an integer that matches no defined member passes
        // through unchanged.
        return (DAQualities) value;
    }
}


[ComVisible(false)]
public static class DAQualityChoiceUtilities
{
    [ContractVerification(false)]
    public static DAQualityChoice FromInt32(Int32 value)
    {
        return (DAQualityChoice) value;
    }
}


[ComVisible(false)]
public static class DAStatusChoiceUtilities
{
    [ContractVerification(false)]
    public static DAStatusChoice FromInt32(Int32 value)
    {
        return (DAStatusChoice) value;
    }
}


[ContractClassFor(typeof(IEasyDAClientResiliency))]
internal abstract class
    EasyDAClientResiliencyContract : IEasyDAClientResiliency
{
    public Int32 PullErrorSpinDelay
    {
        set
        {
            // Zero is rejected along with negatives, so a delay of 0 or -1 throws
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(value > 0);
        }
    }
}


[ContractClassFor(typeof(IEasyDAClientDequeuing))]
internal abstract class
    EasyDAClientDequeuingContract : IEasyDAClientDequeuing
{
    public Int32 ItemChangedQueueCapacityRequest
    {
        set
        {
            // Both dequeuing settings must be strictly positive, so 0 throws
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(value > 0);
        }
    }


    public Int32 ItemChangedQueuePollingTimeout
    {
        set
        {
            Contract.Requires<ArgumentOutOfRangeException>(value > 0);
        }
    }
}


[ContractClassFor(typeof(IEasyDAClientConsumption))]
internal abstract class
    EasyDAClientConsumptionContract : IEasyDAClientConsumption
{
    public event EventHandler ConnectionFaulted;
    public Binding ClientBinding
    {
        get
        {
            // Callers of any implementation are promised a non-null binding; the default return
            // below is only a placeholder for the compiler.
            ContractUtils.EnsuresNotNullResult<Binding>();
            return default(Binding);
        }
        set
        {
            // A null binding throws before any implementation stores it.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    public Int32 ConnectionRetrialPeriod
    {
        set
        {
            // Unlike the dequeuing settings, zero is accepted here and only negative periods
            // throw.
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
        }
    }
}


[ContractClassFor(typeof(IEasyDAClientEnqueuing))]
internal abstract class
    EasyDAClientEnqueuingContract : IEasyDAClientEnqueuing
{
    public Int32 PullItemChangedQueueCapacity
    {
        set
        {
            // Zero is a valid capacity; only a negative value such as -1 throws
            // ArgumentOutOfRangeException.
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
        }
    }
}


[ContractClassFor(typeof(IEasyDAClient))]
internal abstract class
    IEasyDAClientContract : IEasyDAClient, IServiceProvider
{
    /// <summary>
    /// Left abstract, so no contract condition is attached to GetService.
    /// </summary>
    public abstract Object GetService(Type serviceType);

    public IEnumerable<Int32Range> HandleRanges
    {
        get
        {
            // Implementations must return a non-null sequence, though it may be empty.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Int32Range>>();
            return default(IEnumerable<Int32Range>);
        }
    }

    public event EasyDAItemChangedEventHandler ItemChanged;
    public event FailureEventHandler EventingFailure;

    public void UnsubscribeMultipleItems(IEnumerable<Int32> handlesToUnsubscribe)
    {
        ContractUtils.RequiresNotNull(handlesToUnsubscribe, "handlesToUnsubscribe");
    }

    public EasyDAItemChangedEventArgs PullItemChanged(Int32 millisecondsTimeout)
    {
        // TimeoutUtilities.IsValidTimeout decides which timeouts are accepted; any value it
        // rejects throws ArgumentException before the implementation runs.
        Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        return default(EasyDAItemChangedEventArgs);
    }
}

} // namespace BriviNex.EasyOpc.DataAccess


#pragma warning restore 1591
