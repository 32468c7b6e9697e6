using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
	#region Partial view: Overview

	/// <content>
	/// The constructors.
	/// </content>

	#endregion
	public sealed partial class EasyUASubscribeDataSetArguments
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] object state, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base(state, Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="publishedDataSetName">The name of the dataset provided by the publisher (server).</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] string publishedDataSetName)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), UASubscribeDataSetFilter.Default)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="dataSetSubscriptionDescriptor">An instance of the <see cref="UADataSetSubscriptionDescriptor">UADataSetSubscriptionDescriptor</see> class
		/// describing the OPC UA PubSub space where the dataset will exist.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] object state, [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
			: base(state, Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSetSubscriptionDescriptor">An instance of the <see cref="UADataSetSubscriptionDescriptor">UADataSetSubscriptionDescriptor</see> class
		/// describing the OPC UA PubSub space where the dataset will exist.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
			: base(Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection providing the dataset.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
			: base(Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection providing the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base((object?)null, Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection providing the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		/// <param name="dataSetMetaData">An instance of the <see cref="UADataSetMetaData">UADataSetMetaData</see> class
		/// describing the dataset being subscribed to.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter, [NotNull] UADataSetMetaData dataSetMetaData)
			: base(new UADataSetSubscriptionDescriptor(
				Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
				Always.PassThroughNonNull(filter, nameof(filter)),
				Always.PassThroughNonNull(dataSetMetaData, nameof(dataSetMetaData))
				))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="publishedDataSetName">The name of the dataset provided by the publisher (server).</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] string publishedDataSetName)
			: base(Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
			: base(Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), UASubscribeDataSetFilter.Default)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base(Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="subscribeDataSetArguments">The set of
		/// subscription arguments. They are copied to this object.</param>
		public EasyUASubscribeDataSetArguments([NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
			: base(Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)))
		{
		}
	}
}
