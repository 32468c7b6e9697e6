/*
 * Simulated alarms-and-events client that answers IEasyAEClient queries without any server:
 * category and condition queries ignore their arguments and return fixed sample collections, and
 * the pull-mode methods throw NotSupportedException. Handle ranges combine the shared
 * EasyAEClient's ranges with the event-subscription handle range, and handle lookups go through a
 * lock-guarded handle manager. Empty, Sample and the sample factories build new objects on every
 * call. The two #define lines enable the conditional CODE_ANALYSIS and CONTRACTS_FULL symbols, so
 * the SuppressMessage attributes and Code Contracts calls in this file get compiled.
 */
#define CODE_ANALYSIS
#define CONTRACTS_FULL

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Browsing;
	using BriviNex.BaseLib.ComInterop;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Identification;
	using BriviNex.BaseLib.Linq;
	using BriviNex.BaseLib.ObjectSpace;
	using BriviNex.BaseLib.Testing;
	using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
	using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
	using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;


	/// <summary>
	/// Implements simulated infrastructure for the <see cref="EasyAEClient"/> object.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[Designable]
	[InheritTesters(false)]
	[Instances(typeof(SimulatedEasyAEClient))]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	public class SimulatedEasyAEClient : SimulatedCommonClient, IEasyAEClient, IServiceProvider
	{
		// Handed to the handle manager as its offset when the manager is created; the value is
		// used only there.
		private const int HandleOffset = -792720296;

		// Holds subscription arguments by handle. IsKnownEventSubscriptionHandle reads it only
		// while holding _serialize.
		[NotNull]
		private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager =
			new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

		// Private lock object; it is readonly and non-null per ObjectInvariant, so every lock on
		// it uses the same monitor.
		[NotNull]
		private readonly object _serialize = new object();

		/// <remarks/>
		public SimulatedEasyAEClient()
		{
			// Construct has an empty body, so construction amounts to the field initializers.
			Construct();
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public SimulatedEasyAEClient([NotNull] IContainer container)
		{
			// The container is only checked for null; the constructor neither keeps it nor calls
			// Construct.
			ContractUtils.RequiresNotNull(container, "container");
		}

		/// <remarks/>
		public static bool operator ==([CanBeNull] SimulatedEasyAEClient left, [CanBeNull] SimulatedEasyAEClient right)
		{
			// Object.Equals returns true for two nulls or the same reference and false when
			// exactly one side is null. Otherwise it calls left.Equals(right), so the instance
			// equality logic decides.
			return Object.Equals(left, right);
		}

		/// <remarks/>
		public static bool operator !=([CanBeNull] SimulatedEasyAEClient left, [CanBeNull] SimulatedEasyAEClient right)
		{
			return !Object.Equals(left, right);
		}

		// Recomputed on each read by joining the shared client's handle ranges with the
		// subscription handle range, so it follows the shared instance at the moment of the call.
		[NotNull]
		private static IEnumerable<Int32Range> DefaultHandleRanges
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<Int32Range>>();
				return ArrayUtilities.Concat(EasyAEClient.SharedInstance.HandleRanges, EasyAEEventSubscription.EasyAEEventSubscriptionHandles.Range);
			}
		}

		/// <summary>
		/// Gets <see cref="SimulatedEasyAEClient"/> containing no data.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public static SimulatedEasyAEClient Empty
		{
			// Each read returns a new, separate instance, so two reads never share a handle
			// manager or a lock.
			get
			{
				ContractUtils.EnsuresNotNullResult<SimulatedEasyAEClient>();

				return new SimulatedEasyAEClient();
			}
		}

		/// <summary>
		/// Gets <see cref="SimulatedEasyAEClient"/> containing sample data.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public static SimulatedEasyAEClient Sample
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<SimulatedEasyAEClient>();

				// Builds a new sample Computer at the sample location, finds the server instance
				// with the sample ProgID, and returns that instance's simulated client. Every
				// access repeats the whole chain.
				return CreateSampleComputer(Globals.AESampleLocation).ServerInstances.ByProgId(Globals.AESampleProgId).SimulatedClient;
			}
		}

		// Builds a new collection on each call, so callers that add to or change the result do not
		// affect other callers.
		[NotNull]
		private static AEConditionElementCollection CreateSampleConditionElements()
		{
			ContractUtils.EnsuresNotNullResult<AEConditionElementCollection>();

			AEConditionElementCollection result;

			result = new AEConditionElementCollection();
			// The four elements differ only in the leading id 1–4, their names, the attribute
			// values and the value 123–126; all remaining arguments are the same.
			result.Add(new AEConditionElement(1, "Simulated Condition 1", "Simulated Source 1", "high", "critical error 1", 77, "Simulated Subcondition 1",
				new[] { new AEAttributeValue(1, new Variant(1)), new AEAttributeValue(2, new Variant("Primus")), new AEAttributeValue(3, new Variant(0)) },
				new[] { "low", "high", "hi-hi" }, 1, 4, 123, 1456022497000000L, 1456022499000000L, 1456022497000000L, 1456022498000000L, "somebody", "somebody", "OPCEmpiriaTest.Simulation"));

			result.Add(new AEConditionElement(2, "Simulated Condition 2", "Simulated Source 2", "high", "critical error 2", 77, "Simulated Subcondition 2",
				new[] { new AEAttributeValue(1, new Variant(1)), new AEAttributeValue(2, new Variant("Secundus")), new AEAttributeValue(3, new Variant(1)) },
				new[] { "low", "high", "hi-hi" }, 1, 4, 124, 1456022497000000L, 1456022499000000L, 1456022497000000L, 1456022498000000L, "somebody", "somebody", "OPCEmpiriaTest.Simulation"));

			result.Add(new AEConditionElement(3, "Simulated Condition 3", "Simulated Source 3", "high", "critical error 3", 77, "Simulated Subcondition 3",
				new[] { new AEAttributeValue(1, new Variant(2)), new AEAttributeValue(2, new Variant("Tertius")), new AEAttributeValue(3, new Variant(0)) },
				new[] { "low", "high", "hi-hi" }, 1, 4, 125, 1456022497000000L, 1456022499000000L, 1456022497000000L, 1456022498000000L, "somebody", "somebody", "OPCEmpiriaTest.Simulation"));

			result.Add(new AEConditionElement(4, "Simulated Condition 4", "Simulated Source 4", "high", "critical error 4", 77, "Simulated Subcondition 4",
				new[] { new AEAttributeValue(1, new Variant(2)), new AEAttributeValue(2, new Variant("Quartus")), new AEAttributeValue(3, new Variant(1)) },
				new[] { "low", "high", "hi-hi" }, 1, 4, 126, 1456022497000000L, 1456022499000000L, 1456022497000000L, 1456022498000000L, "somebody", "somebody", "OPCEmpiriaTest.Simulation"));

			return result;
		}

		// Keeps a node only if it is a leaf and the browse filters match it.
		private static bool FilterNode([NotNull] INode node, [NotNull] AEBrowseParameters browseParameters)
		{
			ContractUtils.RequiresNotNull(node, "node");
			ContractUtils.RequiresNotNull(browseParameters, "browseParameters");

			// Restates for the Code Contracts static checker that both arguments are non-null past
			// the checks above.
			Contract.Assume(node != null);
			Contract.Assume(browseParameters != null);

			bool result;

			result = true;
			// Because && short-circuits, a branch node yields false without the filters ever being
			// evaluated.
			result = result && (node.NodeType == NodeType.Leaf);
			result = result && browseParameters.BrowseFilters.Matches(node);

			return result;
		}

		// Turns a browse path into an item ID string in dot-separated form. The postcondition
		// guarantees a non-null string.
		[NotNull]
		private static string MakeItemId([NotNull] BrowsePath browsePath)
		{
			ContractUtils.RequiresNotNull(browsePath, "browsePath");
			ContractUtils.EnsuresNotNullResult<string>();

			return browsePath.ToString(BrowsePathFormat.DotSeparated);
		}

		#region Explicitly Implemented Interface Members

		// A request for IEasyAEClient returns this object; any other type goes to the base class,
		// which decides the answer for that type.
		[CanBeNull]
		object IServiceProvider.GetService([NotNull] Type serviceType)
		{
			NoContract.RequiresNotNull(serviceType, "serviceType");

			if (serviceType == typeof(IEasyAEClient))
				return this;

			return base.GetService(serviceType);
		}

		#endregion // Explicitly Implemented Interface Members

		#region IEasyAEClient Members

		/// <summary>
		/// Infrastructure. Gets the handle ranges allocated by this client.
		/// </summary>
		[Description("Infrastructure. Gets the handle ranges allocated by this client.")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public IEnumerable<Int32Range> HandleRanges
		{
			// Always the default ranges, freshly computed from the shared client on each read.
			get { return DefaultHandleRanges; }
		}

		/// <summary>
		/// Gets the OPC technologies supported.
		/// </summary>
		[Description("Gets the OPC technologies supported.")]
		[DefaultValue(OpcTechnologies.AlarmsAndEvents)]
		public OpcTechnologies SupportedTechnologies
		{
			// Fixed to AlarmsAndEvents, matching the DefaultValue attribute, so designers treat it
			// as unchanged.
			get { return OpcTechnologies.AlarmsAndEvents; }
		}

		/// <summary>
		/// Raised when a failure in the eventing infrastructure occurs.
		/// </summary>
		[Description("Raised when a failure in the eventing infrastructure occurs.")]
		[field: NonSerialized]
		public event FailureEventHandler EventingFailure;

		/// <summary>
		/// Raised for every OPC event subscribed to by the SubscribeEvents method. This method
		/// can be called whether this is a refresh or standard event notification.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
		[Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
		[field: NonSerialized]
		public event EasyAENotificationEventHandler Notification;

		// Taking _serialize stops this lookup from overlapping any other code that locks the same
		// object.
		public bool IsKnownEventSubscriptionHandle(int handle)
		{
			lock (_serialize)
			{
				return _handleManager.IsKnownHandle(handle);
			}
		}

		// Ignores both arguments and returns five categories, ids 1–5. All five share the same
		// condition collection and the same attribute collection, so a change made through one
		// category shows in every other.
		public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
		{
			AEConditionElementCollection conditionElements = CreateSampleConditionElements();
			// Five attributes, ids 1–5, all typed VarTypes.I2, while the sample conditions give
			// values only for attribute ids 1–3.
			var attributeElements = new AEAttributeElementCollection
			{
				new AEAttributeElement(1, VarTypes.I2, "Simulated Attribute 1"),
				new AEAttributeElement(2, VarTypes.I2, "Simulated Attribute 2"),
				new AEAttributeElement(3, VarTypes.I2, "Simulated Attribute 3"),
				new AEAttributeElement(4, VarTypes.I2, "Simulated Attribute 4"),
				new AEAttributeElement(5, VarTypes.I2, "Simulated Attribute 5"),
			};

			AECategoryElementCollection result;

			result = new AECategoryElementCollection();

			result.Add(new AECategoryElement(1, "Simulated Category 1", conditionElements, attributeElements));
			result.Add(new AECategoryElement(2, "Simulated Category 2", conditionElements, attributeElements));
			result.Add(new AECategoryElement(3, "Simulated Category 3", conditionElements, attributeElements));
			result.Add(new AECategoryElement(4, "Simulated Category 4", conditionElements, attributeElements));
			result.Add(new AECategoryElement(5, "Simulated Category 5", conditionElements, attributeElements));

			return result;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
			AENodeDescriptor sourceNodeDescriptor)
		{
			// Returns the same four sample conditions whatever server or source node is given,
			// built anew on each call.
			return CreateSampleConditionElements();
		}

		public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
		{
			// Pull-mode retrieval is not simulated: every call throws, whatever the timeout.
			throw new NotSupportedException();
		}

		public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
		{
			// Throws NotSupportedException for any timeout, like PullNotification.
			throw new NotSupportedException();
		}

		#endregion // IEasyAEClient Members

		/// <returns>True if the value equals the current object, false otherwise.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		protected bool Equals([NotNull] SimulatedEasyAEClient other)
		{
			// Equality rests entirely on BaseEquals; the handle manager and the lock object play
			// no part in it.
			ContractUtils.RequiresNotNull(other, "other");

			bool result;

			result = BaseEquals(other);
			return result;
		}

		/// <inheritdoc/>
		/// <remarks>Used by some descendants.</remarks>
		protected override bool Equals2(object obj)
		{
			// A null argument gives false and the same reference gives true. Any other object must
			// have exactly this runtime type, so an instance of a derived class is never equal to
			// a plain SimulatedEasyAEClient.
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((SimulatedEasyAEClient)obj);
		}

		/// <summary>
		/// Serialization helper; tests whether the <see cref="HandleRanges"/> value should be
		/// serialized into an XML document.
		/// </summary>
		protected bool ShouldSerializeHandleRanges()
		{
			// Serialize only when HandleRanges differs from the defaults, compared element by
			// element in order by SequenceEqual.
			return !HandleRanges.SequenceEqual(DefaultHandleRanges);
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Both readonly fields must stay non-null, as the lock statement and the handle lookup
			// depend on them.
			Contract.Invariant(_handleManager != null);
			Contract.Invariant(_serialize != null);
		}

		// Called only by the parameterless constructor; its body is empty.
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void Construct()
		{
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private static AEServerArea CreateSampleArea([NotNull] string name)
		{
			ContractUtils.RequiresNotNull(name, "name");
			ContractUtils.EnsuresNotNullResult<AEServerArea>();

			// Each call builds its area around a new Empty client and uses the shared area
			// parameters from EasyAEClient.Parameters.
			return new AEServerArea(new AEServerAreaArguments { Name = name, AreaParameters = EasyAEClient.Parameters.AreaParameters }, Empty);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private static AEComponent CreateSampleComponent()
		{
			ContractUtils.EnsuresNotNullResult<AEComponent>();
			// Uses Sample as the client, which builds its own separate sample Computer in addition
			// to the simulated one created here.
			return new AEComponent(Computer.CreateSimulated(Globals.AESampleLocation), "Samples.Server", EasyAEClient.Parameters.ServerParameters, SimulatedEasyAEClient.Sample);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private static Computer CreateSampleComputer([NotNull] string location)
		{
			ContractUtils.RequiresNotNull(location, "location");
			ContractUtils.EnsuresNotNullResult<Computer>();

			// Creates the computer with the shared computer parameters; Sample uses it to reach
			// the sample server instance.
			return new Computer(new ComputerArguments { Location = location, ComputerParameters = EasyAEClient.Parameters.ComputerParameters });
		}
	}
}
