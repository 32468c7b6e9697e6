using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Allows simple access to OPC Data Access servers.
/// </summary>
[ComVisible(false)]
[Description("Allows simple access to OPC Data Access servers.")]
[ServiceContract(Namespace="http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess", SessionMode=SessionMode.Required)]
[ExceptionContractVerification(true)]
[InterfaceCompositor(typeof(EasyDAClientCompositor))]
[SuppressMessage("Design", "CA1040:AvoidEmptyInterfaces", Justification = "Legacy decision")]
public interface IEasyDAClient : IServiceProvider
{
    /// <summary>
    /// Capacity of the event pull queue for item changes.
    /// </summary>
    [Description("Capacity of the event pull queue for item changes.")]
    [PropertyBehavior(true)]
    [DataMember]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(2147483647)]
    [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    int PullItemChangedQueueCapacity { [OperationContract] [Pure] [ThrowsNothing] get; [OperationContract] [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1065:Do not raise exceptions in unexpected locations", Justification = "Legacy decision")] [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [Description("Gets the OPC technologies supported.")]
    OpcTechnologies SupportedTechnologies { [OperationContract] [Pure] [ThrowsNothing] get; }


    /// <summary>
    /// Obtains parameters of specified item subscription.
    /// </summary>
    [Description("Obtains parameters of specified item subscription.")]
    [OperationContract]
    [NotNull]
    [Pure]
    [Throws(typeof(ArgumentException))]
    EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle);

    /// <summary>
    /// Determines whether the given item subscription handle is known to this client.
    /// </summary>
    [Description("Determines whether the given item subscription handle is known to this client.")]
    [OperationContract]
    [Pure]
    [ThrowsNothing]
    bool IsKnownItemSubscriptionHandle(int handle);

    /// <summary>
    /// Reads multiple named items, using array of argument objects as an input.
    /// </summary>
    [Description("Reads multiple named items, using array of argument objects as an input.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    DAVtqResult[] ReadMultipleItems([ElementsNotNull, NotNull] DAReadItemArguments[] argumentsArray);

    /// <summary>
    /// Gets values of multiple OPC properties, specifying an array of property arguments objects.
    /// </summary>
    [Description("Gets values of multiple OPC properties, specifying an array of property arguments objects.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    ValueResult[] GetMultiplePropertyValues([ElementsNotNull, NotNull] DAPropertyArguments[] argumentsArray);

    /// <summary>
    /// Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.
    /// </summary>
    [Description("Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    OperationResult[] WriteMultipleItems([ElementsNotNull, NotNull] DAItemVtqArguments[] argumentsArray);

    /// <summary>
    /// Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).
    /// </summary>
    [Description("Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    OperationResult[] WriteMultipleItemValues([ElementsNotNull, NotNull] DAItemValueArguments[] argumentsArray);

    /// <summary>
    /// Browses the specified computer and returns information about OPC (Data Access) servers found.
    /// </summary>
    /// <param name="location">DNS name or IP address of the computer to browse.</param>
    /// <param name="technologies">OPC technologies to browse.</param>
    /// <returns>Collection of discovered servers detected.</returns>
    [Description("Browses the specified computer and returns information about OPC (Data Access) servers found.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    ServerElementCollection BrowseServers([NotNull, ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location,
        OpcTechnologies technologies);

    /// <summary>
    /// Browse for child nodes. Specify server descriptor, parent item ID, and node filter.
    /// </summary>
    [Description("Browse for child nodes. Specify server descriptor, parent item ID, and node filter.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor, [NotNull] DABrowseParameters browseParameters);

    /// <summary>
    /// Browse for access paths. Specify server descriptor, and node descriptor.
    /// </summary>
    [Description("Browse for access paths. Specify server descriptor, and node descriptor.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    string[] BrowseAccessPaths([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor);

    /// <summary>
    /// Browse for available item properties. Specify server descriptor, and node descriptor.
    /// </summary>
    [Description("Browse for available item properties. Specify server descriptor, and node descriptor.")]
    [OperationContract]
    [ElementsNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OpcException))]
    DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor);

    #region Subscription

    /// <summary>
    /// Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked
    /// if they are specified in the argument objects.
    /// </summary>
    [Description("Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.")]
    [OperationContract]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    int[] SubscribeMultipleItems([ElementsNotNull, NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray);


    /// <summary>
    /// Changes parameters of subscriptions to multiple OPC items.
    /// </summary>
    [Description("Changes parameters of subscriptions to multiple OPC items.")]
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    void ChangeMultipleItemSubscriptions([ElementsNotNull, NotNull] DAHandleGroupArguments[] argumentsArray);

    /// <summary>
    /// Unsubscribe from changes of multiple OPC items, specifying an enumerable of integer handles.
    /// </summary>
    [Description("Unsubscribe from changes of multiple OPC items, specifying an enumerable of integer handles.")]
    [OperationContract]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    void UnsubscribeMultipleItems([NotNull] System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe);

    /// <summary>
    /// Unsubscribe from changes of all OPC items.
    /// </summary>
    [Description("Unsubscribe from changes of all OPC items.")]
    [OperationContract]
    [ThrowsNothing]
    void UnsubscribeAllItems();

    /// <summary>
    /// Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method.
    /// </summary>
    [Description("Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
    [OperationContract]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(ArgumentException))]
    EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout);

    /// <summary>
    /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
    /// </summary>
#pragma warning disable BL0005 // Component constructor should not be public.
    [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "OPCF requirement.")]
    [SuppressMessage("Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", Justification = "OPCF requirement.")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "This does not apply to the constructor of an EventArgs subtype.")]
    [SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "OPCF requirement.")]
    event EasyDAItemChangedEventHandler ItemChanged;
#pragma warning restore BL0005 // Component constructor should not be public.
    #endregion

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    event FailureEventHandler EventingFailure;
}

#pragma warning restore CS1591
}
