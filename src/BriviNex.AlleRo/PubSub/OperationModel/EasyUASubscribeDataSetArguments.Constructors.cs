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
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="subscribeDataSetArguments">The rest of the
		/// subscription arguments. They are copied to this object.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
			: base(Always.PassThroughNonNull(subscribeDataSetArguments, "subscribeDataSetArguments"))
		{
			// Set after the base has copied the other arguments. Null means no callback.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
			: this(callback, state, Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), UASubscribeDataSetFilter.Default)
		{
			// The chained constructor has already set Callback to the same value, so setting it
			// here again changes nothing.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base(state, Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
			// The callback is kept only in this class and is not passed to the base.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="publishedDataSetName">The name of the dataset provided by the publisher (server).</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] string publishedDataSetName)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(publishedDataSetName, nameof(publishedDataSetName)))
		{
			// Null is allowed and means no per-message callback.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), UASubscribeDataSetFilter.Default)
		{
			// The default filter is used because this overload takes no filter.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="resolverDescriptor">An instance of the <see cref="UAPubSubResolverDescriptor">UAPubSubResolverDescriptor</see> class
		/// describing the OPC UA PubSub resolver to use for the subscription.</param>
		/// <param name="connectionDescriptor">An instance of the <see cref="UAPubSubConnectionDescriptor">UAPubSubConnectionDescriptor</see> class
		/// describing the OPC UA PubSub connection that will be used to subscribe to the dataset.</param>
		/// <param name="filter">A <see cref="UASubscribeDataSetFilter">UASubscribeDataSetFilter</see>
		///  to be enforced on the server.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UAPubSubResolverDescriptor resolverDescriptor, [NotNull] UAPubSubConnectionDescriptor connectionDescriptor, [NotNull] UASubscribeDataSetFilter filter)
			: base(state, Always.PassThroughNonNull(resolverDescriptor, nameof(resolverDescriptor)), Always.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)), Always.PassThroughNonNull(filter, nameof(filter)))
		{
			// The callback is assigned last, after every non-null check in the base call has
			// passed.
			Callback = callback;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="callback">A callback method to be invoked for each dataset message received.
		/// The callback method will be invoked in a thread where the OPC communication
		/// subsystem will receive the change notification from the server.</param>
		/// <param name="state">An optional object containing custom application data
		/// to be passed to the callback method.</param>
		/// <param name="dataSetSubscriptionDescriptor">An instance of the <see cref="UADataSetSubscriptionDescriptor">UADataSetSubscriptionDescriptor</see> class
		/// describing the OPC UA PubSub space where the dataset will exist.</param>
		public EasyUASubscribeDataSetArguments([CanBeNull] EasyUADataSetMessageEventHandler callback, [CanBeNull] object state, [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
			: base(state, Always.PassThroughNonNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor)))
		{
			// The descriptor goes to the base as a whole, and only the callback is stored here.
			Callback = callback;
		}
	}
}
