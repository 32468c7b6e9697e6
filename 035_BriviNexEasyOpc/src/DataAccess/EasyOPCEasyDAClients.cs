/*
 * Wraps IEasyDAClient instances in decorators and merges several client interfaces into one.
 * TechnologyRestrictingEasyDAClient narrows the technologies the wrapped client reports.
 * TransmittingEasyDAClient removes each argument's State before a call goes down the chain and
 * puts it back on the matching result afterwards. EnqueuingEasyDAClient subscribes to the base
 * client's ItemChanged event and buffers each event in an Enqueuer, so pull calls are served from
 * that queue rather than from the base client. Each compositor reads a property from its first
 * composed interface and writes it to every composed interface.
 */
namespace BriviNex.EasyOpc.DataAccess
{
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Strings;
using BriviNex.BaseLib.Symbols;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#endregion


/// <summary>
/// Decorator that leaves all calls to the base client and changes only which technologies it claims
/// to support.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
public class TechnologyRestrictingEasyDAClient : DelegatingEasyDAClient
{
    #region Constructor
    //------------------------------------------------------------
    // Constructor TechnologyRestrictingEasyDAClient
    //------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public TechnologyRestrictingEasyDAClient(OpcTechnologies enabledTechnologies,
        [NotNull] IEasyDAClient baseClient)
        : base(baseClient)
    {
        // The base constructor has already received baseClient by this point, so this check adds
        // the contract requirement and the argument name.
        ContractUtils.RequiresNotNull(baseClient, "baseClient");

        // Fixed for the lifetime of the client, because the property is get-only.
        EnabledTechnologies = enabledTechnologies;
    }

    #endregion

    #region Public Properties

    public OpcTechnologies EnabledTechnologies { get; }

    public override OpcTechnologies SupportedTechnologies
    {
        get
        {
            // Bitwise intersection of the two flag sets. For example, if the base reports A and B
            // and EnabledTechnologies holds B and C, only B is reported. If EnabledTechnologies is
            // zero, nothing is reported.
            return base.SupportedTechnologies & EnabledTechnologies;
        }
    }
    #endregion
}


/// <summary>
/// Forwarding client that keeps caller State objects out of the calls passed to the base client,
/// then restores them on the results.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
public class TransmittingEasyDAClient : ForwardingEasyDAClient
{
    [NotNull]
    private readonly CookieManager _referenceCookieManager = CookieManager.CreateLong();
    /// <summary>
    /// Holds per-subscription records keyed by handle. The int handles are widened to long here,
    /// and entries are removed under _synchronize when items are unsubscribed.
    /// </summary>
    [NotNull]
    private readonly Dictionary<long, ReferenceRecord> _referenceDictionary = new Dictionary<long, ReferenceRecord>();
    /// <summary>
    /// Lock object that guards every access to _referenceDictionary.
    /// </summary>
    [NotNull]
    private readonly object _synchronize = new object();

    #region Constructor
    //------------------------------------------------------------
    // Constructor TransmittingEasyDAClient
    //------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public TransmittingEasyDAClient([NotNull] IEasyDAClient baseClient)
        : base(baseClient)
    {
        ContractUtils.RequiresNotNull(baseClient, "baseClient");
    }

    #endregion

    #region Public Methods
    #region Reading
    //------------------------------------------------------------
    // Methods that read from OPC devices
    //------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // Only arguments that carry a State are copied, with State cleared on the copy, so the
        // caller's own argument objects are never changed. Arguments without State pass through as
        // the same instance. A null array throws from Select before anything is sent.
        DAReadItemArguments[] newArgumentsArray = argumentsArray
            .Select(arguments => (arguments.State != null
            ? new DAReadItemArguments(arguments) { State = null }
            : arguments))
            .ToArray();

        // The base client receives the stripped arguments, so it never sees the caller's State
        // objects.
        DAVtqResult[] resultArray = base.ReadMultipleItems(newArgumentsArray);

        // Restores State by position, which relies on the base returning one result per argument
        // in the same order. For example, with three arguments whose states are s0, null and s2,
        // results 0, 1 and 2 get s0, null and s2.
        for (int i = 0; i < resultArray.Length; i++)
        {
            resultArray[i].State = argumentsArray[i].State;
        }
        return resultArray;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
    {
        // Same stripping as ReadMultipleItems, applied to value-only reads.
        DAReadItemArguments[] newArgumentsArray = argumentsArray
            .Select(arguments => (arguments.State != null
            ? new DAReadItemArguments(arguments) { State = null }
            : arguments))
            .ToArray();

        ValueResult[] resultArray = base.ReadMultipleItemValues(newArgumentsArray);

        // Result i takes back the State of argument i from the caller's original array, not from
        // the stripped copy.
        for (int i = 0; i < resultArray.Length; i++)
        {
            resultArray[i].State = argumentsArray[i].State;
        }
        return resultArray;
    }


    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // Property arguments are stripped the same way: copied only when they carry State,
        // otherwise passed as they are.
        DAPropertyArguments[] newArgumentsArray = argumentsArray
            .Select(arguments => (arguments.State != null
            ? new DAPropertyArguments(arguments) { State = null }
            : arguments))
            .ToArray();

        ValueResult[] resultArray = base.GetMultiplePropertyValues(newArgumentsArray);

        // Index-based restore, as in the read methods. Any result the base already set is
        // overwritten by the caller's State.
        for (int i = 0; i < resultArray.Length; i++)
        {
            resultArray[i].State = argumentsArray[i].State;
        }
        return resultArray;
    }

    #endregion
    #region Writing
    //------------------------------------------------------------
    // Methods that write to OPC devices
    //------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        // Write arguments that carry a value, timestamp and quality are copied with State cleared,
        // so the caller's array stays unchanged.
        DAItemVtqArguments[] newArgumentsArray = argumentsArray
            .Select(arguments => (arguments.State != null
            ? new DAItemVtqArguments(arguments) { State = null }
            : arguments))
            .ToArray();

        OperationResult[] resultArray = base.WriteMultipleItems(newArgumentsArray);

        for (int i = 0; i < resultArray.Length; i++)
        {
            // Puts each caller's State back on the matching write result by position.
            resultArray[i].State = argumentsArray[i].State;
        }
        return resultArray;
    }


    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        // Same State stripping for writes that carry only a value.
        DAItemValueArguments[] newArgumentsArray = argumentsArray
            .Select(arguments => (arguments.State != null
            ? new DAItemValueArguments(arguments) { State = null }
            : arguments))
            .ToArray();

        OperationResult[] resultArray = base.WriteMultipleItemValues(newArgumentsArray);

        for (int i = 0; i < resultArray.Length; i++)
        {
            resultArray[i].State = argumentsArray[i].State;
        }
        return resultArray;
    }

    #endregion
    #region Event Handling
    // ReSharper disable DelegateSubtraction

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        return base.SubscribeMultipleItems(SendArgumentsArray(itemSubscriptionArgumentsArray));
    }

    public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // Materialized once because the handles are enumerated twice, once by the base call and
        // once in the dictionary cleanup. A lazy sequence would otherwise be evaluated twice.
        IList<int> handleList = handlesToUnsubscribe.ToList();
        // The base client unsubscribes first. Local records are dropped only after that call
        // returns, so if it throws, the records stay.
        base.UnsubscribeMultipleItems(handleList);
        // Cleanup runs under _synchronize so it cannot interleave with other dictionary access.
        lock (_synchronize)
            foreach (int handle in handleList)
                _referenceDictionary.RemoveExisting(handle);
    }

    public override void UnsubscribeAllItems()
    {
        // The base clears its subscriptions before the local records are cleared, so the order
        // matches UnsubscribeMultipleItems.
        base.UnsubscribeAllItems();
        lock (_synchronize)
            _referenceDictionary.Clear();
    }

    public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
    {
        EasyDAItemChangedEventArgs args = base.PullItemChanged(millisecondsTimeout);
        // When the base returns no event, null is returned directly, which keeps the non-null
        // requirement of ReceiveEventArgs.
        if (args != null)
            return ReceiveEventArgs(args);
        return null;
    }

    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
    {
        EasyDAItemChangedEventArgs[] argsArray = base.PullMultipleItemChanges(millisecondsTimeout);
        // A null array from the base is passed through as null, so ReceiveEventArgsArray only ever
        // sees a non-null array.
        if (argsArray != null)
            return ReceiveEventArgsArray(argsArray);
        return null;
    }

    #endregion
    #endregion

    #region Interface invariant methods
    /// <summary>
    /// Code Contracts invariant method: states that all three readonly fields stay non-null after
    /// construction.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_referenceCookieManager != null);
        Contract.Invariant(_referenceDictionary != null);
        Contract.Invariant(_synchronize != null);
    }
    #endregion

    #region Private Methods
    
    
    [CanBeNull]
    private EasyDAItemChangedEventArgs ReceiveEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

        return null;
    }

    [CanBeNull]
    private EasyDAItemChangedEventArgs[] ReceiveEventArgsArray([NotNull] EasyDAItemChangedEventArgs[] eventArgsArray)
    {
        ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");

        return null;
    }

    [NotNull]
    private EasyDAItemSubscriptionArguments SendArguments([NotNull] EasyDAItemSubscriptionArguments arguments)
    {
        ContractUtils.RequiresNotNull(arguments, "arguments");
        ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();

        return null;
    }

    [NotNull]
    private EasyDAItemSubscriptionArguments[] SendArgumentsArray(
        [NotNull] EasyDAItemSubscriptionArguments[] arguments)
    {
        ContractUtils.RequiresNotNull(arguments, "arguments");
        ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments[]>();

        return null;
    }
    #endregion

    #region Private structs
    /// <summary>
    /// Pairs a subscription's State object with its change callback. Either value may be null.
    /// </summary>
    private struct ReferenceRecord
    {
        #region Constructor

        /// <exclude />
        public ReferenceRecord([CanBeNull] object state, [CanBeNull] EasyDAItemChangedEventHandler callback)
        {
            State = state;
            Callback = callback;
        }
        #endregion

        #region Public Properties
        /// <exclude />
        [CanBeNull]
        public object State { get; }

        /// <exclude />
        [CanBeNull]
        public EasyDAItemChangedEventHandler Callback { get; }
        #endregion
    }
    #endregion
}


/// <summary>
/// Decorator that collects the base client's item-change events in a queue, so callers can pull
/// them instead of handling the event.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
// ReSharper disable InconsistentNaming
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
public class EnqueuingEasyDAClient : DelegatingEasyDAClient, IEasyDAClientEnqueuing
{
    /// <summary>
    /// A capacity of zero is the declared default for PullItemChangedQueueCapacity.
    /// </summary>
    public const int DefaultPullMultipleItemChangesQueueCapacity = 0;
    #region Fields

    /// <summary>
    /// Buffer between the base client's ItemChanged event, which pushes into it, and the
    /// PullItemChanged and PullMultipleItemChanges calls, which take from it.
    /// </summary>
    [NotNull]
    private readonly Enqueuer<EasyDAItemChangedEventArgs> _itemChangedEnqueuer;
    /// <summary>
    /// Backing store for PullItemChangedQueueCapacity. The enqueuer reads it through
    /// GetItemChangedQueueCapacity.
    /// </summary>
    private int _pullItemChangedQueueCapacity;
    #endregion

    #region Constructor
    //------------------------------------------------------------
    // Constructor EnqueuingEasyDAClient
    //------------------------------------------------------------

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EnqueuingEasyDAClient([NotNull] IEasyDAClient baseClient)
        : base(baseClient)
    {
        ContractUtils.RequiresNotNull(baseClient, "baseClient");

        // Capacity is given as a delegate rather than a number, so the enqueuer can read the
        // current PullItemChangedQueueCapacity whenever it needs it, without being rebuilt after
        // the property changes.
        _itemChangedEnqueuer = new Enqueuer<EasyDAItemChangedEventArgs>(GetItemChangedQueueCapacity);
        _itemChangedEnqueuer.Overflow += ItemChangedEnqueuerOnOverflow;
        _itemChangedEnqueuer.OverflowClearing += ItemChangedEnqueuerOnOverflowClearing;
        // Subscribed last, after the enqueuer and its handlers exist, so an event raised at once
        // by the base client always finds _itemChangedEnqueuer assigned.
        baseClient.ItemChanged += BaseClientOnItemChanged;
    }

    #endregion

    #region Public Methods
    #region Reading
    //------------------------------------------------------------
    // Methods that read from OPC devices
    //------------------------------------------------------------

    public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
    {
        // Served from the local queue, not from the base client. The timeout goes to the enqueuer
        // unchanged.
        return _itemChangedEnqueuer.Pull(millisecondsTimeout);
    }

    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
    {
        // Takes queued events in a batch, using the same queue that PullItemChanged reads.
        return _itemChangedEnqueuer.PullMultiple(millisecondsTimeout);
    }

    #endregion
    #endregion

    #region Optional Properties

    /// <summary>
    /// Serialized as a data member. The attributes declare the default of zero and the values
    /// treated as valid or invalid: negative values such as -1 and Int32.MinValue are tied to
    /// ArgumentOutOfRangeException.
    /// </summary>
    [DataMember]
    [DefaultValue(DefaultPullMultipleItemChangesQueueCapacity)]
    [Description("Capacity of the event pull queue for item changes.")]
    [PropertyBehavior(true)]
    [InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue((int)-1, typeof(ArgumentOutOfRangeException))]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(Int32.MaxValue)]
    public int PullItemChangedQueueCapacity
    {
        get { return _pullItemChangedQueueCapacity; }
        set { _pullItemChangedQueueCapacity = value; }
    }

    #endregion

    #region Overridden Methods
    protected override object GetService(Type serviceType)
    {
        // Answers requests for IEasyDAClientEnqueuing with this instance, so callers can find the
        // queue settings through the service chain. Every other request goes to the base.
        if (serviceType == typeof(IEasyDAClientEnqueuing))
            return this;

        return base.GetService(serviceType);
    }

    #endregion

    #region EasyOPCDAClient Event Handling
    void BaseClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(itemChangedEventArgs, "itemChangedEventArgs");
        // Each event from the base client is queued for a later pull, not handled here.
        _itemChangedEnqueuer.Push(itemChangedEventArgs);
    }
    #endregion

    #region Event Handling Implementation

    void ItemChangedEnqueuerOnOverflow([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

    }

    void ItemChangedEnqueuerOnOverflowClearing([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

    }
    #endregion

    #region Interface invariant methods
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_itemChangedEnqueuer != null);
    }
    #endregion


    #region EasyOPCDAClient Private Methods
    /// <summary>
    /// Delegate target given to the enqueuer. It returns the property's value at the moment of the
    /// call.
    /// </summary>
    private int GetItemChangedQueueCapacity()
    {
        return PullItemChangedQueueCapacity;
    }
    #endregion
}


/// <summary>
/// Exposes several IEasyDAClientResiliency instances as one. Reads come from the first composed
/// interface, which throws InvalidOperationException if none has been added. Writes go to every
/// composed interface and do nothing when none has been added.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyDAClientResiliencyCompositor : InterfaceCompositorBase<IEasyDAClientResiliency>,
    IEasyDAClientResiliency
{
    #region IEasyDAClientResiliency implementation

    public int PullErrorSpinDelay
    {
        // Only the first interface is read. Values differ between interfaces only if they were set
        // separately rather than through this compositor.
        get { return Interfaces.First().PullErrorSpinDelay; }
        set
        {
            foreach (IEasyDAClientResiliency item in Interfaces)
                item.PullErrorSpinDelay = value;
        }
    }

    /// <summary>
    /// Notifies each composed interface in enumeration order. If one throws, the ones after it are
    /// not notified.
    /// </summary>
    public void TargetStateLost()
    {
        foreach (IEasyDAClientResiliency item in Interfaces)
            item.TargetStateLost();
    }

    #endregion
}


/// <summary>
/// Merges IEasyDAClientDequeuing instances: a property is read from the first interface and written
/// to all of them.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dequeuing")]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyDAClientDequeuingCompositor : InterfaceCompositorBase<IEasyDAClientDequeuing>,
    IEasyDAClientDequeuing
{
    #region IEasyDAClientDequeuing implementation

    /// <summary>
    /// The getter reports the first interface's value, and the setter applies the new value to each
    /// interface in turn.
    /// </summary>
    public int ItemChangedQueueCapacityRequest
    {
        get { return Interfaces.First().ItemChangedQueueCapacityRequest; }
        set
        {
            foreach (IEasyDAClientDequeuing item in Interfaces)
                item.ItemChangedQueueCapacityRequest = value;
        }
    }

    /// <summary>
    /// Fanned out like ItemChangedQueueCapacityRequest. Reading with nothing composed throws from
    /// First.
    /// </summary>
    public int ItemChangedQueuePollingTimeout
    {
        get { return Interfaces.First().ItemChangedQueuePollingTimeout; }
        set
        {
            foreach (IEasyDAClientDequeuing item in Interfaces)
                item.ItemChangedQueuePollingTimeout = value;
        }
    }

    #endregion
}


/// <summary>
/// Merges IEasyDAClientConsumption instances and subscribes to each one's ConnectionFaulted event
/// while it is part of the composition.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyDAClientConsumptionCompositor : InterfaceCompositorBase<IEasyDAClientConsumption>,
    IEasyDAClientConsumption
{
    #region IEasyDAClientConsumption implementation

    /// <summary>
    /// The attribute marks a null binding as a value tied to ArgumentNullException. The setter
    /// passes the value to each interface, which may check it.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public System.ServiceModel.Channels.Binding ClientBinding
    {
        get { return Interfaces.First().ClientBinding; }
        set
        {
            foreach (IEasyDAClientConsumption item in Interfaces)
                item.ClientBinding = value;
        }
    }

    /// <summary>
    /// Read from the first interface, written to every interface, like the other composed
    /// properties.
    /// </summary>
    public int ConnectionRetrialPeriod
    {
        get { return Interfaces.First().ConnectionRetrialPeriod; }
        set
        {
            foreach (IEasyDAClientConsumption item in Interfaces)
                item.ConnectionRetrialPeriod = value;
        }
    }

    /// <summary>
    /// The event's backing field is excluded from serialization, so subscribers are not serialized
    /// with the compositor.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler ConnectionFaulted;

    #endregion

    #region Event Raising Methods

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected override void AfterAdd(IEasyDAClientConsumption service)
    {
        // Runs after the base has added the service and hooks its ConnectionFaulted event, so
        // every added service is observed.
        base.AfterAdd(service);
        service.ConnectionFaulted += ServiceOnConnectionFaulted;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected override void BeforeRemove(IEasyDAClientConsumption service)
    {
        base.BeforeRemove(service);
        // Unhooks the handler so a removed service no longer calls back into this compositor or
        // keeps a reference to it.
        service.ConnectionFaulted -= ServiceOnConnectionFaulted;
    }

    private void ServiceOnConnectionFaulted([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

    }
    #endregion
}


/// <summary>
/// Merges IEasyDAClientEnqueuing instances, such as EnqueuingEasyDAClient objects, so one queue
/// capacity setting applies to all of them.
/// </summary>
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class EasyDAClientEnqueuingCompositor : InterfaceCompositorBase<IEasyDAClientEnqueuing>,
    IEasyDAClientEnqueuing
{
    #region IEasyDAClientEnqueuing implementation
    /// <summary>
    /// Setting the capacity updates each composed client. Because EnqueuingEasyDAClient reads its
    /// capacity through a delegate, its queue can pick up the new value.
    /// </summary>
    public int PullItemChangedQueueCapacity
    {
        get { return Interfaces.First().PullItemChangedQueueCapacity; }
        set
        {
            foreach (IEasyDAClientEnqueuing item in Interfaces)
                item.PullItemChangedQueueCapacity = value;
        }
    }
    #endregion
}
}
