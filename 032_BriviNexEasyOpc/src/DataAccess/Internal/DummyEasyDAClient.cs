/*
 * Implements the client interface with no working operations. Service lookups return null after
 * checking the argument, the handle ranges are empty and the supported technologies are None, so a
 * caller can query it for capabilities without an error. Every read, write, browse, subscription
 * and pull method throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Implements IEasyDAClient directly rather than through a delegating base, so there is no
    /// inner client to forward calls to.
    /// </summary>
    internal class DummyEasyDAClient : IEasyDAClient
    {
        #region GetService
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // A null type is rejected before anything else, so a null argument fails even though
            // every non-null type gets the same null result.
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // No service type is supported here, so a lookup for an interface such as
            // IEasyDAClientEnqueuing finds nothing on this client.
            return null;
        }
        #endregion // GetService

        #region HandleRanges property
        public IEnumerable<Int32Range> HandleRanges
        {
            // Returns an empty sequence instead of null, so callers can enumerate it without a
            // null check.
            get { return Enumerable.Empty<Int32Range>(); }
        }
        #endregion // HandleRanges property

        #region SupportedTechnologies property
        public OpcTechnologies SupportedTechnologies
        {
            // None means no technology is reported as supported, which is the answer that fits a
            // client whose operations all throw.
            get { return OpcTechnologies.None; }
        }
        #endregion // SupportedTechnologies property

        #region IsKnownItemSubscriptionHandle method
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Handles are not looked up at all, so a caller gets NotSupportedException for every
            // handle rather than false.
            throw new NotSupportedException();
        }
        #endregion // IsKnownItemSubscriptionHandle method

        #region ReadMultipleItems methods
        /// <summary>
        /// The arguments are never examined, so even a null or empty array gives
        /// NotSupportedException and not ArgumentNullException or an empty result.
        /// </summary>
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // ReadMultipleItems methods

        #region ReadMultipleItemValues method
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // ReadMultipleItemValues method

        #region GetMultiplePropertyValues method
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // GetMultiplePropertyValues method

        #region WriteMultipleItems method
        /// <summary>
        /// Both write methods throw before touching their arguments, so nothing is sent anywhere
        /// and no per-item results come back.
        /// </summary>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // WriteMultipleItems method

        #region WriteMultipleItemValues method
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // WriteMultipleItemValues method

        #region BrowseServers method
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            throw new NotSupportedException();
        }
        #endregion // BrowseServers method

        #region BrowseNodes method
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            throw new NotSupportedException();
        }
        #endregion // BrowseNodes method

        #region BrowseAccessPaths method
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw new NotSupportedException();
        }
        #endregion // BrowseAccessPaths method

        #region BrowseProperties method
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            throw new NotSupportedException();
        }
        #endregion // BrowseProperties method

        #region SubscribeMultipleItems method
        /// <summary>
        /// No subscription is made and no handles are returned; the call throws before the array is
        /// looked at, null included.
        /// </summary>
        public int[] SubscribeMultipleItems(
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // SubscribeMultipleItems method

        #region ChangeMultipleItemSubscriptions method
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }
        #endregion // ChangeMultipleItemSubscriptions method

        #region UnsubscribeMultipleItems method
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            throw new NotSupportedException();
        }
        #endregion // UnsubscribeMultipleItems method

        #region UnsubscribeAllItems method
        public void UnsubscribeAllItems()
        {
            throw new NotSupportedException();
        }
        #endregion // UnsubscribeAllItems method

        #region PullItemChanged method
        /// <summary>
        /// The pull methods throw straight away rather than waiting out the timeout, whatever its
        /// value.
        /// </summary>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }
        #endregion // PullItemChanged method

        #region PullMultipleItemChanges method
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }
        #endregion // PullMultipleItemChanges method

        #region ItemChanged event
        /// <summary>
        /// [field: NonSerialized] applies to the delegate field the compiler makes for the event,
        /// so handlers attached to it are left out when the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;
        #endregion // ItemChanged event

        #region EventingFailure event
        /// <summary>
        /// Same field-level rule as ItemChanged; the Description text is metadata for designers and
        /// property grids.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure;
        #endregion // EventingFailure event
    }
}
