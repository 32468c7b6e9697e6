using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.ObjectSpace;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.ObjectSpace;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
	#region Class SimulatedEasyDAClient

	#region Class Declaration

	/// <summary>
	/// A simulated client class that implements the <see cref="IEasyDAClient"/> interface.
	/// </summary>
	/// <remarks>
	/// <para><b>Thread safety:</b> All <i>static</i> (<b>Shared</b> in Visual Basic) members of this type are thread safe.
	/// Any instance members are not guaranteed to be thread safe.
	/// </para>
	/// </remarks>
	/// <seealso cref="IEasyDAClient"/>
	/// <seealso cref="EasyClient"/>
	[Designable]
	[InheritTesters(false)]
	[Instances(typeof(SimulatedEasyDAClient))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	[SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
	[ComVisible(false)]
	[ToolboxItem(false)]
	[Serializable]
	public class SimulatedEasyDAClient : SimulatedCommonClient, IEasyDAClient, IServiceProvider
	{
		#region Constants

		// Every subscription handle manager of this class is built with this offset, and
		// DefaultHandleRanges reports the same value, so changing it moves the published range
		// too.
		private const int HandleOffset = -792720296;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public SimulatedEasyDAClient()
		{
			// Only the parameterless constructor calls Construct; the container and copy
			// constructors do not.
			Construct();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="container">The container.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public SimulatedEasyDAClient([NotNull] IContainer container)
		{
			// The container is checked for null but never stored or used afterwards.
			ContractUtils.RequiresNotNull(container, nameof(container));
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="client">Item to clone</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public SimulatedEasyDAClient([NotNull] SimulatedEasyDAClient client) : base(client)
		{
			// The base copy constructor runs before this check, so a null client reaches
			// base(client) first.
			ContractUtils.RequiresNotNull(client, nameof(client));
		}

		#endregion

		#region Public Methods and Properties

		/// <summary>
		/// Returns an empty instance of <see cref="SimulatedEasyDAClient"/>.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public static SimulatedEasyDAClient Empty
		{
			get
			{
                ContractUtils.EnsuresNotNullResult<SimulatedEasyDAClient>();

                // Each read builds a new client and a new Container, so two reads never return the
                // same instance.
                return new SimulatedEasyDAClient(new Container());
			}
		}

		/// <summary>
		/// Returns a sample instance of <see cref="SimulatedEasyDAClient"/>.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public static SimulatedEasyDAClient Sample
		{
			get
			{
                ContractUtils.EnsuresNotNullResult<SimulatedEasyDAClient>();

                // Sample is currently the same as a default-constructed client.
                SimulatedEasyDAClient client = new SimulatedEasyDAClient();
				return client;
			}
		}

		/// <summary>
		/// Gets the handle ranges allocated by this client.
		/// </summary>
		[Description("Infrastructure. Gets the handle ranges allocated by this client.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IEnumerable<Int32Range> HandleRanges
		{
			get
			{
                // The ranges never depend on instance state, so ShouldSerializeHandleRanges always
                // finds them equal to the defaults.
                return DefaultHandleRanges;
			}
		}

		/// <summary>
		/// Gets the OPC technologies supported.
		/// </summary>
		[Description("Gets the OPC technologies supported.")]
		[DefaultValue(BriviNex.EasyOpc.OpcTechnologies.Com | BriviNex.EasyOpc.OpcTechnologies.Xml)]
		public OpcTechnologies SupportedTechnologies

		{
			get {
				// Fixed here rather than derived from any server, which is why the DefaultValue
				// attribute names the same combination.
				return OpcTechnologies.Com | OpcTechnologies.Xml;
			}
		}
		#endregion

		#region Internal-or-Protected Section

		#region Internal or Protected Methods and Properties

		/// <summary>
		/// Returns true if the given item subscription handle is known by this client.
		/// </summary>
		/// <param name="handle">Handle to test.</param>
		public bool IsKnownItemSubscriptionHandle(int handle)
		{
			// Serialized through the same lock object every caller uses, so handle lookups stay
			// consistent with the manager's state.
			lock (_serialize)
			{
				return _handleManager.IsKnownHandle(handle);
			}
		}

		#endregion

		#endregion

		#region Private Section

        /// <summary>
        /// Clones the current instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private SimulatedEasyDAClient DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<SimulatedEasyDAClient>();

            // MemberwiseClone copies field references, including _handleManager and _serialize;
            // ConstructClone runs afterwards to complete the copy.
            SimulatedEasyDAClient clone = (SimulatedEasyDAClient)MemberwiseClone();
            clone.ConstructClone(this);
            return clone;
        }

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// A service object of type service type, or <b>null</b> if there is no service object of type service type.
        /// </returns>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // The client answers for IEasyDAClient itself; every other service type is left to the
            // base class.
            if (serviceType == typeof(IEasyDAClient))
            {
                return this;
            }
            return base.GetService(serviceType);
        }

		#endregion

		/// <summary>
		/// Checks whether the two instances are equivalent; i.e. whether they can be substituted for each other
		/// and the observable behavior will be the same.
		/// </summary>
		/// <param name="other">The right side of the comparison.</param>
		/// <returns>True if the instances are equivalent; false otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool ValueEquals([NotNull] SimulatedEasyDAClient other)
		{
			ContractUtils.RequiresNotNull(other, nameof(other));

			// No fields of this class take part, so equivalence is exactly that of the base class.
			bool result =
				// Structural code - Check base class for equality
				base.ValueEquals(other);
			return result;
		}

		#region Constructing and destructing

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void Construct()
        {
			// Structural code - Initialization not needed; was done by container
		} // Construct

        /// <summary>
        /// Checks the given server descriptor and returns the resulting exception, or null if there is none.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor, for reference.</param>
        [CanBeNull]
        private Exception CheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // Every descriptor is accepted; the only failure path is the null check above.
            return null;
        }

        #endregion // Constructing and destructing


		#endregion

		#region Auxiliary

		// Readonly and created at field initialization, so every constructor path gets a manager
		// before any handle query.
		[NotNull]
		private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager =
			new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);

		/// <summary>
		/// Default handle ranges for this class.
		/// </summary>
		[NotNull]
		private static IEnumerable<Int32Range> DefaultHandleRanges
		{
			get
			{
                ContractUtils.EnsuresNotNullResult<IEnumerable<Int32Range>>();

				// A single range: the handle offset plus the manager's minimum and maximum handle
				// values.
				var result =
					new List<Int32Range>
					{
						new Int32Range(
							HandleOffset,
							HandleManager<EasyDAItemSubscriptionArguments>.MinHandle,
							HandleManager<EasyDAItemSubscriptionArguments>.MaxHandle
							)
					};
				return result;
			}
		}

		private bool ShouldSerializeHandleRanges()
		{
			// Serialized only when the ranges differ element by element from the defaults.
			bool result = !HandleRanges.SequenceEqual(DefaultHandleRanges);
			return result;
		}

		// Both fields are readonly and set by initializers, so these invariants hold from
		// construction on.
		[ContractInvariantMethod]
        [UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_handleManager != null);
			Contract.Invariant(_serialize != null);
		}
		#endregion

	    #region UnitTest generation

        #region Private members

        [NotNull]
        private readonly object _serialize = new object();

        #endregion

        [NotNull]
        private static string MakeItemId([NotNull] BrowsePath browsePath)
        {
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));

            ContractUtils.EnsuresNotNullResult<string>();

            // The item ID is the browse path's own string form.
            string result = browsePath.ToString();
            return result;
        } // MakeItemId

        private static bool FilterNode([NotNull] INode node, [NotNull] DABrowseParameters browseParameters)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));

            // ReSharper disable once PossibleNullReferenceException
            string[] allowedTags = browseParameters.Tags.ToArray();
            // An empty tag list means no filtering, so every node passes.
            if (allowedTags.Length > 0)
            {
                // When tags are requested, a node with no Tag property never matches.
                if (!node.Properties.ContainsKey(DANodePropertyIds.Tag))
                    return false;

                // ReSharper disable once AssignNullToNotNullAttribute
                string nodeTag = (string)node.Properties[DANodePropertyIds.Tag];
                // A node passes when its tag matches at least one of the allowed patterns.
                bool matches = allowedTags.Any(allowedTag => Like.IsMatch(nodeTag, allowedTag));
                return matches;
            }

            return true;
        }

        #endregion

        #region IEasyDAClient implementation

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

		/// <summary>
		/// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
		/// </summary>
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        // Never invokes the handler, so subscribers to ItemChanged get no notifications from this
        // client.
        private void RaiseItemChanged(
			[CanBeNull] EasyDAItemChangedEventHandler handler, [NotNull] EasyDAItemChangedEventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));

            // Do nothing
        }

		/// <summary>
		/// Unsubscribes all subscribed item(s).
		/// </summary>
		public void UnsubscribeAllItems()
		{
			// Do nothing
		}

		/// <summary>
		/// Pulls an OPC item subscription notification.
		/// </summary>
		/// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
		/// <returns>OPC item subscription notification.</returns>
		/// <remarks>
		/// This method applies only to items subscribed using SubscribeItem(s), not to items subscribed using
		/// SubscribeItemAndHandle(s).
		/// </remarks>
		public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
		{
			// Pulled notifications are not simulated; callers must expect this exception.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Pulls multiple OPC item subscription notification.
		/// </summary>
		/// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
		/// <returns>OPC item subscription notifications.</returns>
		/// <remarks>
		/// This method applies only to items subscribed using SubscribeItem(s), not to items subscribed using
		/// SubscribeItemAndHandle(s).
		/// </remarks>
		public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// Browses the existing access paths of an OPC item.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>The access paths.</returns>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // CheckServerDescriptor always returns null for a non-null descriptor, so only a null
            // descriptor stops the call.
            EasyOpc.Internal.SimulatedCommonClient.CheckException(CheckServerDescriptor(serverDescriptor));

            // The same five access paths are returned whatever node is given; nodeDescriptor is
            // never read.
            return 
                new[]
                {
                    "AccessPath1",
                    "AccessPath2",
                    "AccessPath3",
                    "AccessPath4",
                    "AccessPath5",
                };
        }

 /// <summary>
        /// Gets the property definitions and initial values for an item with a given browse path and browse parameters.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            EasyOpc.Internal.SimulatedCommonClient.CheckException(CheckServerDescriptor(serverDescriptor));

            // Five fixed properties, IDs 10001 to 10005, all of type I2 with empty fourth
            // argument, regardless of the node.
            return
                new DAPropertyElementCollection
                {
                    new DAPropertyElement((DAPropertyId)10001, VarTypes.I2, "Description 1", ""),
                    new DAPropertyElement((DAPropertyId)10002, VarTypes.I2, "Description 2", ""),
                    new DAPropertyElement((DAPropertyId)10003, VarTypes.I2, "Description 3", ""),
                    new DAPropertyElement((DAPropertyId)10004, VarTypes.I2, "Description 4", ""),
                    new DAPropertyElement((DAPropertyId)10005, VarTypes.I2, "Description 5", ""),
                };
        }

    #endregion
    }

	#endregion

	#endregion
}
