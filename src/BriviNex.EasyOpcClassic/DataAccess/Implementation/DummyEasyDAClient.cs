/*
 * Implements the Data Access client interface without doing any work. It reports no supported OPC
 * technologies, returns null for every service request, and keeps the queue capacity only as a
 * plain stored value. Every data, browse and subscription operation throws a NotSupportedException
 * tagged with its own error id. The two events are declared but nothing here raises them, and
 * Dispose releases nothing, so an instance is usable for its whole lifetime without setup or
 * teardown.
 */
using System.ComponentModel;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <remarks>
/// This class is used when the OPC Classic .NET assembly is absent.
/// The purpose is to avoid calling "NotSupported" methods through interfaces,
/// so that the JIT sees no references to some missing assemblies at compile time.
/// </remarks>
internal class DummyEasyDAClient : IEasyDAClient
{
    /// <summary>
    /// Holds whatever capacity was last assigned; nothing else in this class reads it, so it has no
    /// effect on behaviour.
    /// </summary>
    private int _pullItemChangedQueueCapacity;

    /// <inheritdoc />
    [CanBeNull]
    public object GetService([NotNull] System.Type serviceType)
    {
        // Returns null for every service type, so callers probing this client for optional
        // services, such as state locking, always come away empty.
        return null;
    }

    /// <inheritdoc />
    public int PullItemChangedQueueCapacity
    {
        // Plain round trip with no range check: zero or negative values are stored and returned
        // unchanged.
        get => _pullItemChangedQueueCapacity;
        set => _pullItemChangedQueueCapacity = value;
    }

    /// <inheritdoc />
    public OpcTechnologies SupportedTechnologies => OpcTechnologies.None;

    /// <inheritdoc />
    public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        // Each operation throws with a distinct error id, so a failure can be traced to the exact
        // member that was called.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{90E7BA23}");
    }

    /// <inheritdoc />
    public bool IsKnownItemSubscriptionHandle(int handle)
    {
        // Throws instead of answering false, so callers cannot use this check to probe handles on
        // this client.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{6C4B3C41}");
    }

    /// <inheritdoc />
    public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{C91A1C5C}");
    }

    /// <inheritdoc />
    public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{653132DF}");
    }

    /// <inheritdoc />
    public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{81505F88}");
    }

    /// <inheritdoc />
    public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{983DE40A}");
    }

    /// <inheritdoc />
    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
        string location,
        OpcTechnologies technologies
        )
    {
        // The location and technologies arguments are not checked; the call throws whatever they
        // hold.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{CEDF93AB}");
    }

    /// <inheritdoc />
    public DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters
        )
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{E5647FE6}");
    }

    /// <inheritdoc />
    public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{B15A0A09}");
    }

    /// <inheritdoc />
    public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{68D881D8}");
    }

    /// <inheritdoc />
    public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // No handles are allocated, so there is nothing for a later unsubscribe to release.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{4696B927}");
    }

    /// <inheritdoc />
    public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        throw new System.NotSupportedException().SetErrorId("BriviNex.{4F0F3482}");
    }

    /// <inheritdoc />
    public void UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
    {
        // The handle sequence is never enumerated, so a lazy sequence passed here runs none of its
        // code.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{3EA6E0C8}");
    }

    /// <inheritdoc />
    public void UnsubscribeAllItems()
    {
        // Throws even when nothing was ever subscribed.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{E8BD75CA}");
    }

    /// <inheritdoc />
    [Throws(
        typeof(System.ArgumentOutOfRangeException))]
    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(
            1,
            int.MaxValue)]
        int maximumCount,
        [ValueLimits(
            -1,
            int.MaxValue)]
        int millisecondsTimeout
        )
    {
        // The declared limits and the ArgumentOutOfRangeException annotation are never enforced
        // here; out-of-range arguments also get NotSupportedException.
        throw new System.NotSupportedException().SetErrorId("BriviNex.{8FDEEDF0}");
    }

    /// <inheritdoc />
#pragma warning disable 0067
    [field: System.NonSerialized]
    public event EasyDAItemChangedEventHandler ItemChanged;
#pragma warning restore 0067

    /// <inheritdoc />
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
#pragma warning disable 0067
    [field: System.NonSerialized]
    public event BriviNex.BaseLib.FailureEventHandler EventingFailure;
#pragma warning restore 0067

    /// <inheritdoc />
    public void Dispose()
    {
    }
}
