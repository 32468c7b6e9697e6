/*
 * Simulated OPC Data Access client that implements IEasyDAClient and IServiceProvider on top of
 * SimulatedCommonClient. Its browse methods validate the server descriptor and then return fixed
 * data. Its pull methods throw NotSupportedException. Questions about subscription handles go to a
 * HandleManager under a private lock. Equality is restricted to instances of exactly the same
 * runtime type. The file also holds contract classes for two configuration interfaces, which state
 * the non-null requirements and results their members must honour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Class definition
    [Designable]

    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]

    [InheritTesters(false)]
    [Instances(typeof(SimulatedEasyDAClient))]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Serializable]
    public partial class SimulatedEasyDAClient : SimulatedCommonClient, IEasyDAClient, IServiceProvider
    #endregion
    {
        #region Constants
        // Used only as the handle manager's constructor argument below, as the same fixed constant
        // for every instance of this class.
        private const int HandleOffset = -792720296;
        #endregion

        #region State


        // Being a field initializer, it runs for both constructors, so the handle manager exists
        // even when the container constructor is used, and the object invariant below holds.
        [NotNull]
        private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager = new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);

        // Private lock object, so no outside code can take the same lock; it serializes access to
        // the handle manager.
        [NotNull]
        private readonly object _serialize = new object();
        #endregion

        #region Construction
        public SimulatedEasyDAClient()
        {
            // Construct has an empty body, so this constructor leaves the object with only its
            // field initializers applied.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public SimulatedEasyDAClient([NotNull] IContainer container)
        {
            // This constructor only checks the container argument; nothing here keeps or uses it.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(container, "container");
        }
        #endregion

        #region Construction helpers (private members)
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void Construct()
        {
        }
        #endregion

        #region Public and protected static operators
        public static bool operator ==([CanBeNull] SimulatedEasyDAClient left, [CanBeNull] SimulatedEasyDAClient right)
        {
            // Static object.Equals gives true when both sides are null, false when exactly one is,
            // and otherwise defers to left's virtual Equals.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] SimulatedEasyDAClient left, [CanBeNull] SimulatedEasyDAClient right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region IServiceProvider Members
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(serviceType, "serviceType");
            // Asking for IEasyDAClient returns this instance; any other service type is looked up
            // by the base class.
            if (serviceType == typeof(IEasyDAClient))
                return this;
            return base.GetService(serviceType);
        }
        #endregion

        #region Public properties
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IEnumerable<Int32Range> HandleRanges
        {
            // Always the inherited default ranges, which makes ShouldSerializeHandleRanges report
            // false.
            get { return DefaultHandleRanges; }
        }

        [DefaultValue(OpcTechnologies.Com | OpcTechnologies.Xml)]
        [Description("Gets the OPC technologies supported.")]
        public OpcTechnologies SupportedTechnologies
        {
            // Fixed to Com | Xml, matching the DefaultValue above. When this client is wrapped by
            // PSBoxingEasyDAClient, its Com check is therefore true.
            get { return OpcTechnologies.Com | OpcTechnologies.Xml; }
        }
        #endregion

        #region Public methods

        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (this._serialize)
            {
                // Reads the handle table under _serialize, so it never sees that table from two
                // threads at once through this method.
                return this._handleManager.IsKnownHandle(handle);
            }
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // The descriptor check runs first, so a rejected server surfaces before any data is
            // returned; nodeDescriptor is never consulted, so every node yields the same five
            // paths.
            CheckException(CheckServerDescriptor(serverDescriptor));
            // Dummy implementation
            return new[] { "AccessPath1", "AccessPath2", "AccessPath3", "AccessPath4", "AccessPath5" };
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // Validated the same way as BrowseAccessPaths; the node descriptor is again ignored.
            CheckException(CheckServerDescriptor(serverDescriptor));
            // Dummy implementation
            DAPropertyElementCollection daPropertyElementCollection = new DAPropertyElementCollection();
            // Five properties with IDs 10001 to 10005, each typed I2, each with an empty final
            // string argument.
            daPropertyElementCollection.Add(new DAPropertyElement(10001, VarTypes.I2, "Description 1", ""));
            daPropertyElementCollection.Add(new DAPropertyElement(10002, VarTypes.I2, "Description 2", ""));
            daPropertyElementCollection.Add(new DAPropertyElement(10003, VarTypes.I2, "Description 3", ""));
            daPropertyElementCollection.Add(new DAPropertyElement(10004, VarTypes.I2, "Description 4", ""));
            daPropertyElementCollection.Add(new DAPropertyElement(10005, VarTypes.I2, "Description 5", ""));
            return daPropertyElementCollection;
        }

        public void UnsubscribeAllItems()
        {
        }

        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Only event-style notification is declared here; a caller using the pull model gets
            // NotSupportedException whatever timeout it passes.
            throw new NotSupportedException();
        }

        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Same as PullItemChanged: the multi-change pull is not offered.
            throw new NotSupportedException();
        }
        #endregion

        #region Public events
        // NonSerialized on the backing field keeps subscribers out of the serialized state of this
        // [Serializable] class.
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        // Also kept out of serialization, for the same reason as ItemChanged.
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event BriviNex.BaseLib.FailureEventHandler EventingFailure;
        #endregion

        #region Protected methods
        protected override bool Equals2([CanBeNull] object obj)
        {
            // A null argument is never equal, and the same reference always is.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, so a derived instance never equals a base instance,
            // and equality stays symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((SimulatedEasyDAClient)obj);
        }

        protected bool ShouldSerializeHandleRanges()
        {
            // This follows the System.ComponentModel ShouldSerialize naming pattern. It compares
            // HandleRanges against DefaultHandleRanges, which the getter returns directly, so it
            // yields false unless enumerating that sequence twice gives different ranges.
            return !this.HandleRanges.SequenceEqual(DefaultHandleRanges);
        }
        #endregion

        #region Private methods generated in VS
        [ContractInvariantMethod()]
        [UsedImplicitly()]
        private void ObjectInvariant()
        {
            // Both fields are readonly and initialized at declaration, so these invariants hold
            // from construction onward.
            System.Diagnostics.Contracts.Contract.Invariant(this._handleManager != null, "this._handleManager != null");
            System.Diagnostics.Contracts.Contract.Invariant(this._serialize != null, "this._serialize != null");
        }

        private void RaiseItemChanged([CanBeNull] EasyDAItemChangedEventHandler handler, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // Only eventArgs is required to be non-null; handler may be null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        #endregion
    }

    #region Interface definition

    /// <summary>
    /// Contract class for DEasyDAClientConfigurationEvents: LogEntry requires both sender and
    /// eventArgs to be non-null.
    /// </summary>
    [ContractClassFor(typeof(DEasyDAClientConfigurationEvents))]
    internal abstract class DEasyDAClientConfigurationEventsContract : DEasyDAClientConfigurationEvents
    {
        public void LogEntry(object sender, BriviNex.BaseLib.Diagnostics.LogEntryEventArgs eventArgs)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }
    }

    #endregion

    #region Interface definition

    /// <summary>
    /// Contract class for _EasyDAClientConfiguration. It is abstract, so these bodies only express
    /// the requirements; the null returns exist only so the getters compile.
    /// </summary>
    [ContractClassFor(typeof(_EasyDAClientConfiguration))]
    internal abstract class EasyDAClientConfigurationContract : _EasyDAClientConfiguration
    {
        #region _EasyDAClientConfiguration Members

        public BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters AdaptableParameters
        {
            // States that any implementation must return a non-null AdaptableParameters, and the
            // setter must reject null.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters>(); return null; }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public EasyDAClient SharedInstance
        {
            // Read-only: implementations must return a non-null shared client.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyDAClient>(); return null; }
        }

        public BriviNex.EasyOpc.DataAccess.Engine.EasyDASharedParameters SharedParameters
        {
            // Same non-null rule in both directions as AdaptableParameters.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.Engine.EasyDASharedParameters>(); return null; }
            set
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        Type _EasyDAClientConfiguration.GetType()
        {
            // Gives the interface's own GetType member the runtime type, via object.GetType.
            return this.GetType();
        }

        /// <summary>
        /// Abstract members carry no contract conditions, so null is not ruled out for them here.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract string CustomReference { get; set; }
        #endregion
    }
    #endregion
}
