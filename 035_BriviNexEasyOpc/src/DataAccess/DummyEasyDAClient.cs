using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Dummy "do-nothing" implementation of the <b>IEasyDAClient</b> interface that can be used for testing purposes.
    /// </summary>.
    class DummyEasyDAClient : IEasyDAClient, IServiceProvider
    {
        /// <summary>
        /// Retrieves the service (additional interface) of this object.
        /// </summary>
        /// <param name="serviceType">Type of the service. Should be a .NET interface or another type.</param>
        /// <returns>Reference to the object that implements the service.</returns>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // The argument is still validated even though no service is ever returned, so a null
            // type fails the same way it would on a real client.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // Returning null for every type means callers such as the dequeuing client's
            // GetService lookups find no enqueuing interface and skip the capacity request.
            return null;
        }

        /// <summary>
        /// A property for retrieving available handle ranges.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            // An empty sequence means no handle falls in any range, so nothing is recognised as
            // belonging to this client.
            get { return Enumerable.Empty<Int32Range>(); }
        }

        /// <summary>
        /// A property for retrieving supported technologies.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            // None means the client claims no technology, so callers that filter by technology
            // never pick it.
            get { return OpcTechnologies.None; }
        }

        /// <summary>
        /// Determines whether given handle is superficially among the known ranges denoting items subscriptions.
        /// The method exists for debugging purposes and is not normally called by code.
        /// </summary>
        /// <param name="handle">Handle to the item subscription.</param>
        /// <returns>True means the handle is superficially of the OPC 2.0 DA item subscription variety, False otherwise.</returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // This throws even though a plain false would fit the method's contract; every
            // operation member of this client behaves the same way.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads multiple item values (with VTQ) from multiple independent servers.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments for the read operations on individual items.</param>
        /// <returns>Array of results containing the values of the items.</returns>
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // All read operations throw rather than return empty arrays, so a test that reaches
            // one fails loudly.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads multiple item values from multiple independent servers.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments for the read operations on individual items.</param>
        /// <returns>Array of results containing the values of the items.</returns>
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // This behaves the same as ReadMultipleItems, throwing for any input, including null
            // or empty arrays.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets multiple property values.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments for the get property value operations on individual items.</param>
        /// <returns>Array of results containing the values of the properties.</returns>
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property reads are not served either; this throws for any input.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes multiple item values (with VTQ) from multiple independent servers.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments for the read operations on individual items.</param>
        /// <returns>Array of results containing the result codes.</returns>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[]
                                                     argumentsArray)
        {
            // Writes are never accepted, so no call can appear to succeed.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes multiple item values from multiple independent servers.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments for the read operations on individual items.</param>
        /// <returns>Array of results containing the result codes.</returns>
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[]
                                                           argumentsArray)
        {
            // This throws for any input, the same as WriteMultipleItems.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browses OPC servers on a given location.
        /// </summary>
        /// <param name="location">Location (node name) to browse. Null means local computer (localhost).</param>
        /// <param name="technologies">Technology or technologies of the OPC servers.</param>
        /// <returns>Array of parameters containing server information.</returns>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // This throws whatever the location and technology flags, even for a null location.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browses address space.
        /// </summary>
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            // This throws for every descriptor and every set of browse parameters.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the access paths.
        /// </summary>
        /// <param name="serverDescriptor">Server to browse.</param>
        /// <param name="nodeDescriptor">Node to browse.</param>
        /// <returns>Collection of access paths.</returns>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // This throws for every descriptor.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the properties of a tag.
        /// </summary>
        /// <param name="serverDescriptor">Server to browse.</param>
        /// <param name="nodeDescriptor">Descriptor of the node to browse for properties.</param>
        /// <returns>Collection of properties.</returns>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // This throws for every descriptor.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Subscribes to multiple items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Array containing arguments for subscription on individual items.</param>
        /// <returns>Array of handles of the subscriptions created. Note: The size of the array is the same
        /// as the size of the argument. In case of a failure, the element of the array is 0.</returns>
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[]
                                             itemSubscriptionArgumentsArray)
        {
            // Because subscribing throws, no handle is ever created, so ItemChanged can never fire
            // from this client.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes multiple, individual item subscriptions, if allowed by the OPC technology.
        /// </summary>
        /// <param name="argumentsArray">Array containing arguments for changing group properties on individual subscription items.</param>
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // This throws even for an empty array.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unsubscribes from multiple items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Handles of the items to unsubscribe from.</param>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // This throws even for an empty sequence, so unsubscribing nothing still fails.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unsubscribes from all items.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            // This throws even though no items can ever be subscribed.
            throw new NotSupportedException();
        }

        /// <summary>Occurs when data change delivery from any item subscription arrives.</summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Event raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        [System.ComponentModel.Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Internal implementation: pulls an event (data change delivery) and sets parameters of the event.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout, in milliseconds. Microsoft.Win32.TimeoutDefaultValues.KeepUnchanged indicates that
        /// this parameter should not be changed. Microsoft.Win32.TimeoutDefaultValues.InfiniteTimeout indicates that there should be
        /// no timeout imposed.
        /// A timeout of 0 means that the function should return immediately, also in the case when no events are available. </param>
        /// <returns>
        /// <para>Event parameters for the returned event. If no event is available (within the timeout defined, or immediately in
        /// the case of a zero timeout), it returns null. Note that this is not considered to be an error.
        /// If a failure indication is returned as the event parameter, it is returned
        /// by the method as exception.</para>
        /// <para>Therefore, if event arguments are returned from this method, they are always non-null and they indicate a success.</para>
        /// </returns>
        /// <remarks>
        /// No thread may pull yet another event further while a one pulled earlier has not been yet
        /// returned to the pool ("released"). Such operation will cause an exception.
        /// </remarks>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Pulling throws instead of returning null, so a polling loop over this client stops
            // at its first pull.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Internal implementation: pulls multiple business events (data change deliveries) and sets parameters of all respective events.
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout, in milliseconds. Microsoft.Win32.TimeoutDefaultValues.KeepUnchanged indicates that
        /// this parameter should not be changed. Microsoft.Win32.TimeoutDefaultValues.InfiniteTimeout indicates that there should be
        /// no timeout imposed.
        /// A timeout of 0 means that the function should return immediately, also in the case when no events are available. </param>
        /// <returns>
        /// Array of event parameters for the events that were pulled.
        /// If no event is available (within the timeout specified), it returns null.
        /// This is not considered an error.
        /// </returns>
        /// <remarks>
        /// No thread may pull yet another event further while a one events pulled earlier have not been yet
        /// returned to the pool ("released"). Such operation will  cause an exception.
        /// </remarks>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // This throws instead of returning null, the same as the single-event pull.
            throw new NotSupportedException();
        }
    }
}
