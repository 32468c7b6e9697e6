// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    #region Used Namespaces

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Aliasing.ComTypes;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Instrumentation;
    using BriviNex.BaseLib.Collections.ComTypes;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.ValueDomains;
    using BriviNex.BaseLib.Widgets.ComTypes;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.Engine;
    using BriviNex.EasyOpc.DataAccess.OperationModel;

    #endregion


    /// <summary>
    ///   The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.
    /// </summary>
    [Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("5D8A341A-863F-41D3-90D5-E88A714CF956")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [InterfaceKind(ComInterfaceKind.Class)]
    [MembersFrom(typeof(_NotifyingWidget))]
    public interface _EasyDAClient
    {
        /// <summary>
        ///   Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        /// <summary>
        ///   Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        ///   Returns a hash code for the current object.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        ///   Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        ///   The exact runtime type of the current instance.
        /// </returns>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        ///   The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString {[Description("The display string for the current object.")] get;}

        /// <summary>
        ///   Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference {[Description("Can be used to distinguish otherwise equal widgets.")] get; [CanBeNull] set;}

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        ///   A new object that is a copy of the current instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        ///   Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        ///   A service object of type <paramref name="serviceType"/>.
        /// </returns>
        [Description("Gets the service object of the specified type.")]
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        /// <summary>
        ///   Gets the service object of the specified type, given by type name.
        /// </summary>
        /// <param name="serviceTypeName">An object that specifies the AssemblyQualifiedName of service object to get.</param>
        /// <returns>
        ///   A service object of type <paramref name="serviceTypeName"/> evaluated with <see cref="Type.GetType(string, bool)"/> method.
        /// </returns>
        [Description("Gets the service object of the specified type, given by type name.")]
        [CanBeNull]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        ///   Determines whether this instance has the same value as a given other instance.
        /// </summary>
        /// <param name="other">The other object, which should be of the same type as this instance, or <code>null</code>.</param>
        /// <returns><code>true</code> if the values are equal; <code>false</code> otherwise.</returns>        
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);


        /// <summary>The alias provider to be used for resolving aliases by this component.</summary>
        [NotNull]
        _AliasProvider AliasProvider {[Description("The alias provider to be used for resolving aliases by this component.")] get; set;}

        /// <summary>Contains parameters that influence the behavior of just this instance of the component.</summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        EasyDAInstanceParameters InstanceParameters {[Description("Contains parameters that influence the behavior of just this instance of the component.")] get; set;}

        /// <summary> Specifies that you wish that the EasyDAClient object instance works with an "isolated" connection to the OPC server, i.e. one that is not shared with other instances. </summary>
        bool Isolated {[Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")] get; set;}

        /// <summary>Contains parameters that influence the behavior of the component when it is isolated.</summary>
        [NotNull]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        EasyDAAdaptableParameters IsolatedParameters {[Description("Contains parameters that influence the behavior of the component when it is isolated.")] get; set;}

        /// <summary>Provides dictionary of license data fields and their values.</summary>
        [NotNull]
        [ElementsCanBeNull]
        StringObjectDictionary LicenseInfo {[Description("Provides dictionary of license data fields and their values.")] get;}

        /// <summary>Capacity of the event pull queue for item changes.</summary>
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, int.MaxValue)]
        int PullItemChangedQueueCapacity {[Description("Capacity of the event pull queue for item changes.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set;}

        /// <summary>Gets the OPC technologies supported.</summary>
        OpcTechnologies SupportedTechnologies {[Description("Gets the OPC technologies supported.")] get;}


        // Methods

        /// <summary>Browse for access paths. Specify server descriptor, and node descriptor.</summary>
        [Description("Browse for access paths. Specify server descriptor, and node descriptor.")]
        [NotNull]
        [ItemNotNull]
        object[] BrowseAccessPaths([NotNull] object serverDescriptor, [NotNull] object nodeDescriptor);


        /// <summary>Browse for access paths, returning a list. Specify server descriptor, and node descriptor.</summary>
        [Description("Browse for access paths, returning a list. Specify server descriptor, and node descriptor.")]
        [NotNull]
        [ElementsNotNull]
        _ElasticVector BrowseAccessPathList([NotNull] object serverDescriptor, [NotNull] object nodeDescriptor);


        /// <summary>Browse for child branches. Specify machine name, and server class.</summary>
        [Description("Browse for child branches. Specify machine name, and server class.")]
        [NotNull]
        [ItemNotNull]
        [Throws(typeof (Exception))]
        DANodeElementCollection BrowseBranches([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentItemId);


        /// <summary>Browse for child leaves. Specify machine name, and server class.</summary>
        [Description("Browse for child leaves. Specify machine name, and server class.")]
        [NotNull]
        [ItemNotNull]
        [Throws(typeof (Exception))]
        DANodeElementCollection BrowseLeaves([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentItemId);


        /// <summary>Browse for child nodes. Specify server descriptor, parent item ID, and node filter.</summary>
        [Description("Browse for child nodes. Specify server descriptor, parent item ID, and node filter.")]
        [NotNull]
        [ItemNotNull]
        DANodeElementCollection BrowseNodes([NotNull] object serverDescriptor, [NotNull] object parentNodeDescriptor, [NotNull] object browseParameters);



        /// <summary>Browse for available item properties. Specify server descriptor, and node descriptor.</summary>
        [Description("Browse for available item properties. Specify server descriptor, and node descriptor.")]
        [NotNull]
        [ItemNotNull]
        DAPropertyElementCollection BrowseProperties([NotNull] object serverDescriptor, [NotNull] object nodeDescriptor);

        /// <summary>Browses the specified computer and returns information about OPC (Data Access) servers found.</summary>
        [Description("Browses the specified computer and returns information about OPC (Data Access) servers found.")]
        [NotNull]
        [ItemNotNull]
        [Throws(typeof (Exception))]
        ServerElementCollection BrowseServers([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string location);

        /// <summary>Changes parameters of a subscription. Specify handle, and requested update rate.</summary>
        [Description("Changes parameters of a subscription. Specify handle, and requested update rate.")]
        void ChangeItemSubscription(int handle, int requestedUpdateRate);


        /// <summary>Changes parameters of subscriptions to multiple OPC items, using a list.</summary>
        [Description("Changes parameters of subscriptions to multiple OPC items, using a list.")]
        [VBScriptCompatible(false)]
        void ChangeItemSubscriptionList([NotNull] [ItemNotNull] IList argumentsList);


        /// <summary>Changes parameters of subscriptions to multiple OPC items.</summary>
        [Description("Changes parameters of subscriptions to multiple OPC items.")]
        void ChangeMultipleItemSubscriptions([NotNull] object argumentsArray);


        /// <summary>Obtains parameters of specified item subscription.</summary>
        [Description("Obtains parameters of specified item subscription.")]
        [NotNull]
        [Throws(typeof (ArgumentException))]
        EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle);


        /// <summary>Gets values of multiple OPC properties, specifying an array of property arguments objects.</summary>
        [Description("Gets values of multiple OPC properties, specifying an array of property arguments objects.")]
        [NotNull]
        [ItemNotNull]
        object[] GetMultiplePropertyValues([NotNull] object argumentsArray);



        /// <summary>Gets a value of OPC property, using individual parameters specifying the OPC server, and OPC Item ID.</summary>
        [Description("Gets a value of OPC property, using individual parameters specifying the OPC server, and OPC Item ID.")]
        [CanBeNull]
        [Throws(typeof (Exception))]
        object GetPropertyValue([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, int propertyId);


        /// <summary>Gets values of multiple OPC properties, specifying a list of property arguments objects.</summary>
        [Description("Gets values of multiple OPC properties, specifying a list of property arguments objects.")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector GetPropertyValueList([NotNull] [ItemNotNull] IList argumentsList);

        /// <summary>Determines whether the given item subscription handle is known to this client.</summary>
        [Description("Determines whether the given item subscription handle is known to this client.")]
        bool IsKnownItemSubscriptionHandle(int handle);


        /// <summary>Reads a named item using individual parameters specifying its location, and using server's canonical data type.</summary>
        [Description("Reads a named item using individual parameters specifying its location, and using server's canonical data type.")]
        [NotNull]
        [Throws(typeof (Exception))]
        DAVtq ReadItem([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId);


        /// <summary>Reads multiple named items, using list of argument objects as an input.</summary>
        [Description("Reads multiple named items, using list of argument objects as an input.")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector ReadItemList([NotNull] [ItemNotNull] IList argumentsList);



        /// <summary>Reads a value of named item using individual parameters specifying its location, using server's canonical data type.</summary>
        [Description("Reads a value of named item using individual parameters specifying its location, using server's canonical data type.")]
        [CanBeNull]
        [Throws(typeof (Exception))]
        object ReadItemValue([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId);


        /// <summary>Reads multiple named item values from a single OPC server, using list of argument objects as an input.</summary>
        [Description("Reads multiple named item values from a single OPC server, using list of argument objects as an input.")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector ReadItemValueList([NotNull] [ItemNotNull] IList argumentsList);


        /// <summary>Reads multiple named items, using array of argument objects as an input.</summary>
        [Description("Reads multiple named items, using array of argument objects as an input.")]
        [NotNull]
        [ItemNotNull]
        object[] ReadMultipleItems([NotNull] object argumentsArray);

        /// <summary>Reads multiple named item values from a single OPC server, using array of argument objects as an input.</summary>
        [Description("Reads multiple named item values from a single OPC server, using array of argument objects as an input.")]
        [NotNull]
        [ItemNotNull]
        object[] ReadMultipleItemValues([NotNull] object argumentsArray);



        /// <summary>Subscribe to OPC item. Specify machine name, server class, item ID, and requested update rate. No state object is specified (suitable for simple scenarios only).</summary>
        [Description("Subscribe to OPC item. Specify machine name, server class, item ID, and requested update rate. No state object is specified (suitable for simple scenarios only).")]
        int SubscribeItem([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, int requestedUpdateRate);


        /// <summary>Subscribe to changes of multiple OPC items, using a list. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.</summary>
        [Description("Subscribe to changes of multiple OPC items, using a list. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector SubscribeItemList([NotNull] [ItemNotNull] IList itemSubscriptionArgumentsList);


        /// <summary>Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.</summary>
        [Description("Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.")]
        [NotNull]
        [ItemNotNull]
        object[] SubscribeMultipleItems([NotNull] object itemSubscriptionArgumentsArray);


        /// <summary>Unsubscribe from changes of all OPC items.</summary>
        [Description("Unsubscribe from changes of all OPC items.")]
        void UnsubscribeAllItems();


        /// <summary>Unsubscribe from OPC item, specifying its handle.</summary>
        [Description("Unsubscribe from OPC item, specifying its handle.")]
        void UnsubscribeItem(int handle);


        /// <summary>Unsubscribe from changes of multiple OPC items, specifying a list of integer handles.</summary>
        [Description("Unsubscribe from changes of multiple OPC items, specifying a list of integer handles.")]
        [VBScriptCompatible(false)]
        void UnsubscribeItemList([NotNull] [ItemNotNull] IList handlesToUnsubscribe);


        /// <summary>Unsubscribe from changes of multiple OPC items, specifying an array of integer handles.</summary>
        [Description("Unsubscribe from changes of multiple OPC items, specifying an array of integer handles.")]
        void UnsubscribeMultipleItems([NotNull] object handlesToUnsubscribe);


        /// <summary>Subscribes to the specified OPC-DA items, using a list, and monitors their data until they have at least the quality specified for each item, an error occurs, or the alloted time elapses.</summary>
        [Description("Subscribes to the specified OPC-DA items, using a list, and monitors their data until they have at least the quality specified for each item, an error occurs, or the alloted time elapses.")]
        [NotNull]
        [ElementsNotNull]
        [Throws(typeof (ArgumentOutOfRangeException))]
        [VBScriptCompatible(false)]
        _ElasticVector WaitForMultipleItemValueList([NotNull] [ItemNotNull] IList itemGroupArgumentsList, [NotNull] object minimumQuality, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);


        /// <summary>Subscribes to the specified OPC-DA items, and monitors their data until they have at least the quality specified for each item, an error occurs, or the alloted time elapses.</summary>
        [Description("Subscribes to the specified OPC-DA items, and monitors their data until they have at least the quality specified for each item, an error occurs, or the alloted time elapses.")]
        [NotNull]
        [ItemNotNull]
        [Throws(typeof (ArgumentOutOfRangeException))]
        object[] WaitForMultipleItemValues([NotNull] object itemGroupArgumentsArray, [NotNull] object minimumQuality, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);



        /// <summary>Subscribes to the specified OPC-DA item, and monitors its data until it has "good" quality, an error occurs, or the alloted time elapses.</summary>
        [Description("Subscribes to the specified OPC-DA item, and monitors its data until it has \"good\" quality, an error occurs, or the alloted time elapses.")]
        [CanBeNull]
        [Throws(typeof (ArgumentOutOfRangeException))]
        object WaitForItemValue([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, int requestedUpdateRate, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);


        /// <summary>Writes separately given value, timestamp and quality into a named item using individual parameters specifying its location, and a specific data type.</summary>
        [Description("Writes separately given value, timestamp and quality into a named item using individual parameters specifying its location, and a specific data type.")]
        [Throws(typeof (Exception))]
        void WriteItem([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, [CanBeNull] object value, DateTime timestamp, DAQualities quality);


        /// <summary>Writes named items into an OPC server or OPC servers, using a list. Values, qualities and timestamps are written.</summary>
        [Description("Writes named items into an OPC server or OPC servers, using a list. Values, qualities and timestamps are written.")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector WriteItemList([NotNull] [ItemNotNull] IList argumentsList);



        /// <summary>Writes a value into a named item using individual parameters specifying its location, and using server's canonical data type.</summary>
        [Description("Writes a value into a named item using individual parameters specifying its location, and using server's canonical data type.")]
        [Throws(typeof (Exception))]
        void WriteItemValue([CanBeNull] [ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, [CanBeNull] object value);


        /// <summary>Writes values into named items in an OPC server or OPC servers, using a list. Only the item values are written (qualities and timestamp are not written).</summary>
        [Description("Writes values into named items in an OPC server or OPC servers, using a list. Only the item values are written (qualities and timestamp are not written).")]
        [NotNull]
        [ElementsNotNull]
        [VBScriptCompatible(false)]
        _ElasticVector WriteItemValueList([NotNull] [ItemNotNull] IList argumentsList);


        /// <summary>Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.</summary>
        [Description("Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.")]
        [NotNull]
        [ItemNotNull]
        object[] WriteMultipleItems([NotNull] object argumentsArray);


        /// <summary>Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).</summary>
        [Description("Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).")]
        [NotNull]
        [ItemNotNull]
        object[] WriteMultipleItemValues([NotNull] object argumentsArray);


        /// <summary>Attempts to pull an OPC item change subscribed to by the SubscribeMultipleItems or SubscribeItem method.</summary>
        [Description("Attempts to pull an OPC item change subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
        [CanBeNull]
        EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout);


        /// <summary>Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method, returning a list.</summary>
        [Description("Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method, returning a list.")]
        [CanBeNull]
        [ElementsNotNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Throws(typeof (ArgumentOutOfRangeException))]
        _ElasticVector PullItemChangeList([ValueLimits(1, int.MaxValue)] int maximumCount, int millisecondsTimeout);


        /// <summary>Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method.</summary>
        [Description("Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
        [CanBeNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ItemNotNull]
        [Throws(typeof (ArgumentOutOfRangeException))]
        object[] PullMultipleItemChanges([ValueLimits(1, int.MaxValue)] int maximumCount, int millisecondsTimeout);






        /// <summary>Sets the object properties back to their defaults.</summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();
    }
}
