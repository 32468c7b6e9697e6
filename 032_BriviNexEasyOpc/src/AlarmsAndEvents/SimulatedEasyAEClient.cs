/*
 * Implements an Alarms & Events client that answers queries from fixed sample data built in
 * process, without contacting any server. QueryEventCategories and QuerySourceConditions build
 * fresh collections from CreateSampleConditionElements on each call, so their results ignore the
 * descriptors passed in and each caller gets its own objects. Subscription handles are tracked by
 * a HandleManager based at HandleOffset, which IsKnownEventSubscriptionHandle reads under the
 * _serialize lock. Value equality combines the base-class comparison with the handle ranges, and
 * Clone builds a copy through the copy constructor. Pull-style notification retrieval is not
 * supported and throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Common;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Simulated OPC Alarms &amp; Events client.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    /// <include file='XmlDoc.xml' path='EasyX/CommonClasses/Documentation/Members[@name="ContentRules"]/*' />
    [SerializableAttribute()]
    [ToolboxItem(false), BaseLib.Annotations.DesignableAttribute(), InstancesAttribute(typeof(SimulatedEasyAEClient)),
    TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    InheritTestersAttribute(false)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    public partial class SimulatedEasyAEClient : SimulatedCommonClient, IEasyAEClient, IServiceProvider, IValueEquatable
    {
        #region Private Constants

        // The hex literal is larger than int.MaxValue, so the unchecked cast is needed for it to
        // compile; the resulting int is negative. The same value seeds the handle manager and is
        // the lower bound of the advertised handle range, so the two must stay in step.
        private const int HandleOffset = unchecked((int)0xD0C00C58);

        #endregion
        #region Private Fields

        // Allocates and recognises subscription handles starting from HandleOffset. Field
        // initializers run for every new instance, including one made by the copy constructor, so
        // a copy starts with its own empty manager rather than sharing the source's handles.
        [NotNull]
        private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager =
            new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);

        // Private lock object that serializes access to the handle manager; like the manager, each
        // instance gets its own.
        [NotNull]
        private readonly object _serialize = new object();

        #endregion
        #region Constructor / DeepClone / Construct

        // Empty initialization hook called from the parameterless constructor, so that constructor
        // has a single place for shared setup.
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void Construct()
        {
        }

        /// <summary>
        /// Creates a client.
        /// </summary>
        public SimulatedEasyAEClient()
        {
            // Only the parameterless constructor calls Construct; the container and copy
            // constructors do not.
            Construct();
        }

        /// <summary>
        /// Creates an instance of component wired to a container and initializes it.
        /// </summary>
        /// <include file='XmlDoc.xml' path='EasyX/CommonClasses/Documentation/Members[@name="CreateInstanceContainer"]/*'/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SimulatedEasyAEClient([NotNull] IContainer container)
        {
            // Rejects a null container before anything else; the container is not stored or used
            // further here.
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        /// <summary>
        /// Creates a client with properties taken from another instance.
        /// </summary>
        /// <param name="client">Client to take the properties from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SimulatedEasyAEClient([NotNull] SimulatedEasyAEClient client) : base(client)
        {
            // The base copy constructor runs before this check, so copying of base-class state
            // happens first and the null check follows it.
            ContractUtils.RequiresNotNull(client, nameof(client));
        }

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private SimulatedEasyAEClient DeepClone()
        {
            // Declares the non-null result as a contract postcondition; the copy constructor below
            // always returns an object, so it holds.
            ContractUtils.EnsuresNotNullResult<SimulatedEasyAEClient>();

            // Cloning goes through the copy constructor, so the clone has the base-class state of
            // this instance but a fresh handle manager and lock.
            var result = new SimulatedEasyAEClient(this);
            return (result);
        }

        #endregion
        #region Public "Static" / "Statically-Accessed" Properties

        /// <summary>
        /// Gets a <see cref="SimulatedEasyAEClient"/> instance representing an environment that contains
        /// no servers (no OPC Alarms &amp; Events servers are installed).
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SimulatedEasyAEClient Empty
        {
            // Each read builds a new instance, so two reads never return the same object and
            // changes to one do not affect later reads.
            get
            {
                // Contract postcondition that the getter never returns null.
                ContractUtils.EnsuresNotNullResult<SimulatedEasyAEClient>();
                
                // Uses the parameterless constructor, so Construct runs for this instance.
                var result = new SimulatedEasyAEClient();
                return result;
            }
        }

        /// <summary>
        /// Gets a <see cref="SimulatedEasyAEClient"/> instance representing an environment with a sample
        /// OPC Alarms &amp; Events server.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SimulatedEasyAEClient Sample
        {
            // Like Empty, every read returns a newly constructed instance.
            get
            {
                ContractUtils.EnsuresNotNullResult<SimulatedEasyAEClient>();
                
                // Built with the parameterless constructor, the same way as Empty.
                var result = new SimulatedEasyAEClient();
                return result;
            }
        }

        #endregion
        #region Private Static Properties

        // Single source for the default handle range, used both as the public HandleRanges value
        // and as the baseline in ShouldSerializeHandleRanges and equality.
        [NotNull]
        private static IEnumerable<Int32Range> DefaultHandleRanges
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<Int32Range>>();

                // The range runs from HandleOffset up to HandleOffset + 0x0FFFFFFF, which is
                // 0x10000000 handles including both ends. A new array is built on every read.
                return new[] { Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF) };
            }
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Infrastructure. Gets the handle ranges allocated by this client.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        // ReSharper disable once ConvertToAutoPropertyWhenPossible
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        public IEnumerable<Int32Range> HandleRanges => DefaultHandleRanges;

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported."), DefaultValue(OpcTechnologies.Com)]
        public OpcTechnologies SupportedTechnologies => OpcTechnologies.Com;

        #endregion
        #region Public Methods

        /// <summary>
        /// Determines whether a handle refers to a subscription.
        /// </summary>
        /// <param name="handle">Subscription handle.</param>
        /// <returns>Returns <b>true</b> if the handle refers to a valid subscription; <b>false</b> otherwise.
        /// </returns>
        public bool IsKnownEventSubscriptionHandle(int handle)
        {
            // The handle manager is consulted only while holding _serialize, so this check cannot
            // interleave with other code that takes the same lock.
            lock (_serialize)
            {

                // True only for handles the manager currently knows; a handle outside the range or
                // never allocated gives false.
                return _handleManager.IsKnownHandle(handle);
            }
        }

        // Returns five sample categories with IDs 1 to 5; neither serverDescriptor nor eventTypes
        // is read, so every call produces the same content.
        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            // One condition collection is built here and the same object is handed to all five
            // categories below.
            var sampleConditions = CreateSampleConditionElements();

            // Five I2 attributes with IDs 1 to 5, also shared by reference across all five
            // categories in this result.
            var sampleAttributes = new AEAttributeElementCollection()
            {
                new AEAttributeElement(1, (VarType)VarTypes.I2, "Simulated Attribute 1"),
                new AEAttributeElement(2, (VarType)VarTypes.I2, "Simulated Attribute 2"),
                new AEAttributeElement(3, (VarType)VarTypes.I2, "Simulated Attribute 3"),
                new AEAttributeElement(4, (VarType)VarTypes.I2, "Simulated Attribute 4"),
                new AEAttributeElement(5, (VarType)VarTypes.I2, "Simulated Attribute 5"),
            };

            // Category IDs and names run in step, for example ID 3 is paired with "Simulated
            // Category 3".
            var result = new AECategoryElementCollection()
            {
                new AECategoryElement(1, "Simulated Category 1", sampleConditions, sampleAttributes),
                new AECategoryElement(2, "Simulated Category 2", sampleConditions, sampleAttributes),
                new AECategoryElement(3, "Simulated Category 3", sampleConditions, sampleAttributes),
                new AECategoryElement(4, "Simulated Category 4", sampleConditions, sampleAttributes),
                new AECategoryElement(5, "Simulated Category 5", sampleConditions, sampleAttributes),
            };
            // A new collection is returned each call, so callers may modify it without affecting
            // later results.
            return result;
        }

        // The source node descriptor is not used, which is why argument validation is suppressed
        // for it.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        // ReSharper disable once UnusedParameter.Global
        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
        {
            // Gives the same three sample conditions as each category in QueryEventCategories, but
            // as a new collection per call.
            var result = CreateSampleConditionElements();
            return result;
        }

        // Pull-based retrieval is not offered; every call throws, whatever the timeout.
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        // Throws for any timeout value, matching PullNotification.
        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        #endregion
        #region Public Events

        /// <include file='XmlDoc.xml' path='EasyX/CommonClasses/EasyClient/Members[@name="EventingFailure"]/*'/>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure = null;

        /// <summary>
        /// Raised for every OPC event subscribed to by the SubscribeEvents method.
        /// This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
        public event EasyAENotificationEventHandler Notification = null;

        #endregion
        #region Object Equality

        // Picked up by name by the component model serializer. Because each read of HandleRanges
        // builds a new array, the comparison is done element by element with SequenceEqual rather
        // than by reference.
        private bool ShouldSerializeHandleRanges()
        {
            // Serialization is requested only when the current ranges differ from the default
            // ones.
            var result = !HandleRanges.SequenceEqual(DefaultHandleRanges);
            return result;
        }

        /// <summary>
        /// Determines whether the specified <see cref="SimulatedEasyAEClient"/> instance
        /// has the same value as the present.
        /// </summary>
        /// <param name="other"><see cref="SimulatedEasyAEClient"/> to compare to the current object.</param>
        /// <returns><b>true</b> if the objects are considered equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool ValueEquals([NotNull] SimulatedEasyAEClient other)
        {
            // The typed overload requires a non-null argument; the object overload filters out
            // null before calling it.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Both the base-class state and the handle ranges must match; the ranges are compared
            // element by element in order.
            var result =
                base.ValueEquals(other) &&
                HandleRanges.SequenceEqual(other.HandleRanges);
            return (result);
        }

        // Entry point for untyped comparison: handles null and same-object cases first, then
        // requires an exact type match before comparing values.
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal to an instance.
            if (other == null)
            {
                return false;
            }

            // ReSharper disable once ArrangeThisQualifier
            if (this == other)
            {
                // The same object is equal to itself without comparing any state.
                return true;
            }
            // GetType must match exactly, so an instance of a derived type is never equal to a
            // plain SimulatedEasyAEClient, even with the same values.
            return other.GetType() == this.GetType() && ValueEquals((SimulatedEasyAEClient)other);
        }

        #endregion
        #region ICloneable

        // Returns a deep copy built by DeepClone, typed as object for the cloning contract.
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion
        #region IServiceProvider & GetService

        // Explicit implementation, so it is reached only through an IServiceProvider reference.
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));

            // Requests for IEasyAEClient are answered with this instance itself.
            if (serviceType == typeof(IEasyAEClient))
                return this;
            // All other service types go to the base class lookup.
            return base.GetService(serviceType);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Creates and populates a sample collection of conditions.
        /// </summary>
        /// <returns>A collection of conditions.</returns>
        [NotNull]
        private static AEConditionElementCollection CreateSampleConditionElements()
        {
            // Contract postcondition; the collection initializer below always yields an object.
            ContractUtils.EnsuresNotNullResult<AEConditionElementCollection>();

            // Create conditions with sample attributes.
            var result = new AEConditionElementCollection()
            {
                {
                    1, "Simulated Condition 1",
                    new[]
                    {
                        new AEAttributeElement(1, (VarType)VarTypes.I2, "Simulated Attribute 1"),
                        new AEAttributeElement(2, (VarType)VarTypes.I2, "Simulated Attribute 2"),
                        new AEAttributeElement(3, (VarType)VarTypes.I2, "Simulated Attribute 3"),
                        new AEAttributeElement(4, (VarType)VarTypes.I2, "Simulated Attribute 4"),
                        new AEAttributeElement(5, (VarType)VarTypes.I2, "Simulated Attribute 5"),
                    }
                },
                {
                    2, "Simulated Condition 2",
                    new[]
                    {
                        new AEAttributeElement(1, (VarType)VarTypes.I2, "Simulated Attribute 1"),
                        new AEAttributeElement(2, (VarType)VarTypes.I2, "Simulated Attribute 2"),
                        new AEAttributeElement(3, (VarType)VarTypes.I2, "Simulated Attribute 3"),
                        new AEAttributeElement(4, (VarType)VarTypes.I2, "Simulated Attribute 4"),
                        new AEAttributeElement(5, (VarType)VarTypes.I2, "Simulated Attribute 5"),
                    }
                },
                {
                    3, "Simulated Condition 3",
                    new[]
                    {
                        new AEAttributeElement(1, (VarType)VarTypes.I2, "Simulated Attribute 1"),
                        new AEAttributeElement(2, (VarType)VarTypes.I2, "Simulated Attribute 2"),
                        new AEAttributeElement(3, (VarType)VarTypes.I2, "Simulated Attribute 3"),
                        new AEAttributeElement(4, (VarType)VarTypes.I2, "Simulated Attribute 4"),
                        new AEAttributeElement(5, (VarType)VarTypes.I2, "Simulated Attribute 5"),
                    }
                },
            };
            return (result);
        }

        // Every node passes the filter: once both arguments are checked as non-null, the result is
        // true whatever the browse parameters are.
        private static bool FilterNode([NotNull] INode node, [NotNull] AEBrowseParameters browseParameters)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            ContractUtils.RequiresNotNull(browseParameters, nameof(browseParameters));

            // Constant result, so browse parameters do not narrow any node list that uses this
            // filter.
            return true;
        }

        // The item ID is the browse path's string form, so two paths with the same text give the
        // same ID.
        [NotNull]
        private static string MakeItemId([NotNull] BrowsePath browsePath)
        {
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            ContractUtils.EnsuresNotNullResult<string>();

            // Relies on BrowsePath.ToString for the exact ID format.
            var result = browsePath.ToString();
            return result;
        }

        /// <summary>
        /// Create & populate one simulated Area
        /// </summary>
        /// <param name="name">Name of the Area</param>
        /// <returns>One Area in simulated Space</returns>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static AEServerArea CreateSampleArea([NotNull] string name)
        {
            // Null names are rejected before any object is created.
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.EnsuresNotNullResult<AEServerArea>();
            
            // The area gets only a name and a successful result; no children are added.
            var result = new AEServerArea();
            result.Name = name;
            // Marks the area as retrieved without error.
            result.Result = new Result(ErrorCode.Ok);
            return result;
        }

        /// <summary>
        /// Create & populate one simulated Component
        /// </summary>
        /// <returns>One Component in simulated Space</returns>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static AEComponent CreateSampleComponent()
        {
            // Postcondition that a component is always returned.
            ContractUtils.EnsuresNotNullResult<AEComponent>();
            
            var result = new AEComponent();

            // Only the result is set; the component carries no other populated data.
            result.Result = new Result(ErrorCode.Ok);
            return result;
        }

        /// <summary>
        /// Create & populate one simulated Computer
        /// </summary>
        /// <returns>One Computer in simulated Computer Space</returns>
        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static Computer CreateSampleComputer([NotNull] string location)
        {
            // The location must be non-null because it becomes both the first and second argument
            // of the computer node.
            ContractUtils.RequiresNotNull(location, nameof(location));
            ContractUtils.EnsuresNotNullResult<Computer>();

            // Builds a computer whose node uses the location for both of its first two arguments
            // and whose server list holds a single COM server entry.
            var result = new Computer
            {
                ComputerNode = new ComputerNode(location, location, new Result(ErrorCode.Ok)),
                ElementCollection = new ServerElementCollection()
                {
                    new ServerElement(
                        "BriviNex.AlarmsAndEventsSimulation", OpcTechnologies.Com,
                        "{39FD0B80-ACDD-45DE-82FB-50E8304DE43E}",
                        "BriviNex.EasyOpc.AlarmsAndEvents.Simulation.SampleSimpleAEServer",
                        "{CA211C11-ABC9-44B9-ADBD-260FFB7BF5EA}",
                        ".NET Namespaces.BriviNex.AlarmsAndEventsSimulation", null),
                },
            };

            return (result);
        }

        #endregion
        #region Object Invariant

        // Code Contracts invariant method; the rewriter checks these conditions at the exit of
        // public members.
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // The handle manager and lock object are assigned in field initializers and are
            // readonly, so they stay non-null for the object's lifetime.
            Contract.Invariant(_handleManager != null);
            Contract.Invariant(_serialize != null);
        }

        #endregion
    }
}
