using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A class that provides a control-less binding to connectivity points.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Provides binding to connectivity points.")]
    [Designable]
    [Designer("BriviNex.BaseLib.Design.PointBinderDesigner, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.PointBinderInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(PointBinder))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.BinderBaseToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class PointBinder : BinderBase, IValueEquatable
    {
        /// <summary>
        /// A default value for the <see cref="PointBinder.DesignFastestUpdateRate"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestUpdateRate = 500;

        // Backing store for the Connectivity property. (If this is not provided, IDesigner.Initialize logic would not work.)
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IConnectivity _connectivity;

        // Collection of binding groups.
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<PointBindingGroup> _bindingGroups = new Collection<PointBindingGroup>();

        // Last time the design (OPC) was updated. Value 0 means no update has been done yet.
        private int _lastDesignUpdate;

        // Backing store for LicensingContextHolder property.
        [CanBeNull] private ILicensingContextHolder _licensingContextHolder;

        // Backing store for PointReader property.
        [CanBeNull] private IPointReader _pointReader;
        private bool _pointReaderValid;

        // Backing store for PointSubscriber property.
        [CanBeNull] private IPointSubscriber _pointSubscriber;
        private bool _pointSubscriberValid;

        // Backing store for PointWriter property.
        [CanBeNull] private IPointWriter _pointWriter;
        private bool _pointWriterValid;

        // Backing store for the ReadPointService property.
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IReadPointService _readPointService;

        // The queue up for FIFO execution of the potentially time-consuming operations, like Read and Write.
        [NotNull]
        private readonly Lazy<FifoExecution> _lazyFifoExecution = new Lazy<FifoExecution>();

        // Backing store for the SubscribePointService property.
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISubscribePointService _subscribePointService;

        // Collection of subscription handles.
        [NotNull]
        private readonly Dictionary<OperationKey, object> _subscriptionHandleDictionary = new Dictionary<OperationKey, object>();

        // Backing store for the WritePointService property.
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IWritePointService _writePointService;


        /// <overloads>
        /// Initializes a new instance of the <see cref="PointBinder">PointBinder</see> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="PointBinder">PointBinder</see> class.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinder()
            : base()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="PointBinder">PointBinder</see> class with a <see cref="IContainer"/> object.
        /// </summary>
        /// <param name="container">The container to contain the component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinder([NotNull] IContainer container)
            : base(container)
        {
            ContractUtils.RequiresNotNull(container, "container");
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pointBinder">Object to be used to initialize this instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinder([NotNull] PointBinder pointBinder)
            : base(pointBinder)
        {
            ContractUtils.RequiresNotNull(pointBinder, "pointBinder");
        }


        /// <summary>
        /// Initializes a new <see cref="PointBinder"/> instance, using serialization.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PointBinder([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            DesignFastestUpdateRate = info.GetInt32("DesignFastestUpdateRate");
            QueuedExecution = info.GetBoolean("QueuedExecution");
        }


        /// <summary>
        /// Executes the given action on each of the operations, collecting the exceptions thrown.
        /// </summary>
        /// <returns>The list of exceptions thrown, or <b>null</b> when there were none.</returns>
        [CanBeNull]
        private static List<Exception> ExecuteOperations<TPointActor>(
            [NotNull] Dictionary<OperationKey, OperationValue> operationDictionary,
            [NotNull] TPointActor actor,
            [NotNull] Action<TPointActor, OperationKey, OperationValue> action)
            where TPointActor : IPointActor
        {
            ContractUtils.RequiresNotNull(operationDictionary, "operationDictionary");
            ContractUtils.RequiresNotNull(actor, "actor");
            ContractUtils.RequiresNotNull(action, "action");

            List<Exception> exceptionList = null;
            foreach (var keyValuePair in operationDictionary)
            {
                try
                {
                    action(actor, keyValuePair.Key, keyValuePair.Value);
                }
                catch (Exception exception)
                {
                    if (exceptionList == null)
                        exceptionList = new List<Exception>();
                    exceptionList.Add(exception);
                }
            }
            return exceptionList;
        }


        /// <summary>
        /// The store of binding groups.
        /// </summary>
        [Description(
            "A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Collection<PointBindingGroup> BindingGroups
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Collection<PointBindingGroup>>();
                return _bindingGroups;
            }
        }


        /// <summary>
        /// True when the point binder can perform Reads.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("True when the point binder can perform Reads.")]
        public bool CanRead
        {
            get { return ReadPointService != null; }
        }


        /// <summary>
        /// True when the point binder can perform Subscribes.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("True when the point binder can perform Subscribes.")]
        public bool CanSubscribe
        {
            get { return SubscribePointService != null; }
        }


        /// <summary>
        /// True when the point binder can perform Writes.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("True when the point binder can perform Writes.")]
        public bool CanWrite
        {
            get { return WritePointService != null; }
        }


        /// <summary>
        /// The connectivity.
        /// </summary>
        /// <exception cref="InvalidOperationException">Setting the value when the binder has some active subscriptions</exception>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The connectivity to use with this binder.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IConnectivity>))]
        public IConnectivity Connectivity
        {
            get { return _connectivity; }
            set
            {
                // The connectivity cannot be swapped while subscriptions exist, because the stored
                // handles belong to the old subscriber.
                Contract.Requires<InvalidOperationException>(SubscriptionCount == 0,
                    "The point binder connectivity cannot be changed while there are active subscriptions on " +
                    "the binder.");

                // Correct value?
                if (ReferenceEquals(value, _connectivity))
                    return;

                // Assign.
                IConnectivity oldValue = _connectivity;
                _connectivity = value;
                OnConnectivityChange(oldValue);
            }
        }


        /// <summary>
        /// A binding group with the properties that correspond to the default group.
        /// </summary>
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull, PropertyBehavior(true)]
        public PointBindingGroup DefaultBindingGroup
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PointBindingGroup>();

                return (PointBindingGroup) base.DefaultBindingGroup;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                base.DefaultBindingGroup = value;
            }
        }


        /// <summary>
        /// The update rate used during design time, in milliseconds.
        /// The value should be sufficiently large so that we can process the
        /// potentially large number of Read or Subscribe operations during the design.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [DefaultValue(DefaultDesignFastestUpdateRate)]
        [Description("Fastest update rate used when the design is made online.")]
        [PropertyBehavior(true)]
        public int DesignFastestUpdateRate { get; set; }


        /// <summary>
        /// True if the operations should be executed outside the calling thread, in the order of arrival.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the operations will be executed outside the calling thread, in the order of arrival.")]
        [PropertyBehavior(true)]
        [ValidValue(true)]
        [ValidValue(false)]
        public bool QueuedExecution { get; set; }


        /// <summary>
        /// The read point service.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public IReadPointService ReadPointService
        {
            get
            {
                return _readPointService;
            }
            private set
            {
                // Correct value?
                if (ReferenceEquals(value, _readPointService)) return;

                _readPointService = value;
                // Clearing the cached reader and its valid flag forces PointReader to create a
                // reader from the new service on the next access.
                _pointReader = null;
                _pointReaderValid = false;
            }
        }


        /// <summary>
        /// The subscribe point service.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public ISubscribePointService SubscribePointService
        {
            get
            {
                return _subscribePointService;
            }
            private set
            {
                // Correct value?
                if (ReferenceEquals(value, _subscribePointService)) return;

                _subscribePointService = value;
                // The old subscriber's handler is removed before the subscriber is dropped;
                // otherwise the old subscriber would keep this binder reachable and keep raising
                // PointChanged events.
                if (_pointSubscriber != null)
                    _pointSubscriber.PointChanged -= PointSubscriberOnPointChanged;
                _pointSubscriber = null;
                _pointSubscriberValid = false;
            }
        }


        /// <summary>
        /// The write point service.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public IWritePointService WritePointService
        {
            get
            {
                return _writePointService;
            }
            private set
            {
                // Correct value?
                if (ReferenceEquals(value, _writePointService)) return;

                _writePointService = value;
                _pointWriter = null;
                _pointWriterValid = false;
            }
        }


        /// <summary>
        /// Performs reading from the resources determined by its bindings configuration.
        /// This method may take a considerable time to perform, since it involves accessing
        /// data points on a remote server.
        /// </summary>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        public void Read()
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);
            ContractUtils.RequiresNotNullState(ReadPointService, Resource1.PointBinder_Read_ReadPointService_Null);

            Read(BindingGroups.Concat(new PointBindingGroup[] { null }));
        }


        /// <summary>
        /// Performs reading, as described above, but only with the
        /// given binding group specified. If <b>null</b> is given for binding group,
        /// only bindings without specified binding group will be processed.
        /// This method may take a considerable time to perform.
        /// </summary>
        /// <param name="bindingGroup">The binding group.</param>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        public void Read([CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);
            ContractUtils.RequiresNotNullState(ReadPointService, Resource1.PointBinder_Read_ReadPointService_Null);

            // A null group is wrapped by AsSafeEnumerable. The filter below then picks up bindings
            // with no binding group.
            Read(ArrayUtility.AsSafeEnumerable(bindingGroup));
        }


        /// <summary>
        /// Performs reading, as described above, but only in the binding groups that
        /// were specified in the parameters. This method may take a considerable time to
        /// perform.
        /// </summary>
        /// <param name="bindingGroups">The binding groups.</param>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        public void Read([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);
            ContractUtils.RequiresNotNullState(ReadPointService, Resource1.PointBinder_Read_ReadPointService_Null);

            // Only bindings whose group is in bindingGroups are chosen; bindings with no group are
            // chosen when a null group is passed in.
            IEnumerable<PointBinding> allBindings =
                AttachedBindings.Where(
                    binding => bindingGroups.Contains(binding.BindingGroupIfAny));
            Read(allBindings);
        }


        /// <summary>
        /// Performs subscribing, if the parameter is <b>true</b>, or unsubscribing,
        /// if the parameter is <b>false</b>, according to the bindings' parameters.
        /// </summary>
        /// <param name="active"><b>True</b> for subscribing, <b>false</b> for unsubscribing.</param>
        /// <exception cref="InvalidOperationException">The binder is not online.</exception>
        /// <exception cref="InvalidOperationException">Cannot subscribe while the subscribe point service is <b>null</b>.</exception>
        public void Subscribe(bool active)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            Subscribe(active, BindingGroups.Concat(new PointBindingGroup[] { null }));
        }


        /// <summary>
        /// Performs subscribing or unsubscribing, as described above, but only with the
        /// given binding group specified. If <b>null</b> is given for binding group,
        /// only bindings without specified binding group will be processed.
        /// </summary>
        /// <param name="active"><b>True</b> for subscribing, <b>false</b> for unsubscribing.</param>
        /// <param name="bindingGroup">The binding group.</param>
        /// <exception cref="InvalidOperationException">The binder is not online.</exception>
        /// <exception cref="InvalidOperationException">Cannot subscribe while the subscribe point service is <b>null</b>.</exception>
        public void Subscribe(bool active, [CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            Subscribe(active, ArrayUtility.AsSafeEnumerable(bindingGroup));
        }


        /// <summary>
        /// Performs subscribing or unsubscribing, as described above, but only in the
        /// binding groups that were specified in the parameters.
        /// </summary>
        /// <param name="active"><b>True</b> for subscribing, <b>false</b> for unsubscribing.</param>
        /// <param name="bindingGroups">The binding groups.</param>
        /// <exception cref="InvalidOperationException">The binder is not online.</exception>
        /// <exception cref="InvalidOperationException">Cannot subscribe while the subscribe point service is <b>null</b>.</exception>
        public void Subscribe(bool active, [NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);

            IEnumerable<PointBinding> allBindings =
                AttachedBindings.Where(
                    binding => bindingGroups.Contains(binding.BindingGroupIfAny));
            Subscribe(active, allBindings);
        }


        /// <summary>
        /// Determines whether the specified object is value-equal to this instance.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>True if values are equal.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] PointBinder other)
        {
            // Note that it does not compare the Connectivity property!
            // It has to be compared on the higher level.

            if (other == null)
                return false;
            // Connectivity is not included in the comparison; it is compared on the higher level.
            if (ReferenceEquals(other, this))
                return true;
            return
                base.ValueEquals(other) &&
                DesignFastestUpdateRate == other.DesignFastestUpdateRate &&
                QueuedExecution == other.QueuedExecution;
        }


        /// <summary>
        /// Performs writing to the resources determined by its bindings configuration.
        /// This method may take a considerable time to perform, since it involves accessing
        /// data points on a remote server.
        /// </summary>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        public void Write()
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);

            Write(BindingGroups.Concat(new PointBindingGroup[] { null }));
        }


        /// <summary>
        /// Performs writing, as described above, but only with the
        /// given binding group specified. If <b>null</b> is given for binding group,
        /// only bindings without specified binding group will be processed.
        /// This method may take a considerable time to perform.
        /// </summary>
        /// <param name="bindingGroup">The binding group.</param>
        [Throws(typeof(LicensingException))]
        public void Write([CanBeNull] PointBindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);
            Write(ArrayUtility.AsSafeEnumerable(bindingGroup));
        }


        /// <summary>
        /// Performs writing, as described above, but only in the
        /// binding groups that were specified in the parameters. This method may take
        /// a considerable time to perform.
        /// </summary>
        /// <param name="bindingGroups">The binding groups.</param>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        public void Write([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Write_NotOnline);
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");

            IEnumerable<PointBinding> allBindings =
                AttachedBindings.Where(
                    binding => bindingGroups.Contains(binding.BindingGroupIfAny));
            Write(allBindings);
        }


        /// <summary>
        /// Raised when a service does not support the given point.
        /// </summary>
        [Description("Raised when a service does not support the given point.")]
        [field: NonSerialized]
        public event EventHandler<PointNotSupportedEventArgs> NotSupported;


        /// <summary>
        /// Raised whenever a linking target cannot be updated with a new value.
        /// </summary>
        [Description("Raised whenever a linking target cannot be updated with a new value.")]
        [field: NonSerialized]
        public event EventHandler<PointUpdateFailureEventArgs> UpdateFailure;


        /// <summary>
        /// Attaches the binding to itself.
        /// The binding does not have to be destroyed after calling this method.
        /// </summary>
        /// <param name="binding">The binding.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            PointBinding pointBinding = binding as PointBinding;
            if (pointBinding != null)
            {
                AttachBinding(pointBinding);
            }
            else
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                    Resource1.PointBinder_Bind_InvalidBindingType, binding.GetType()), "binding");
            }
        }


        /// <summary>
        /// Creates a new instance of an <see cref="PointBinding">PointBinding</see>, and binds it to itself.
        /// The binding needs not be destroyed afterwards.
        /// </summary>
        /// <param name="bindingType">The binding type.</param>
        /// <returns>The newly created binding.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            if (bindingType == typeof(PointBinding))
            {
                return CreatePointBinding();
            }
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                Resource1.PointBinder_CreateBinding_InvalidBindingType, bindingType), "bindingType");
        }


        /// <summary>
        /// Retrieves a collection of binding types that makes sense to use with this binder.
        /// </summary>
        /// <returns>A collection of binding types.</returns>
        public override IEnumerable<Type> GetBindingTypes()
        {
            return new[] { typeof(PointBinding) };
        }


        /// <summary>
        /// A deep clone method that returns another PointBinder instance with all the properties copied from the original.
        /// </summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            return DeepClone();
        }


        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">The serialization information structure into which to serialize the data.</param>
        /// <param name="context">The streaming context.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("DesignFastestUpdateRate", DesignFastestUpdateRate);
            info.AddValue("QueuedExecution", QueuedExecution);
        }


        /// <summary>
        /// Determines whether the specified object is value-equal to this instance.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>True if values are equal.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact type matching keeps the comparison symmetric.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((PointBinder) other);
        }


        /// <summary>
        /// Provides the actual constructor functionality for this object.
        /// </summary>
        protected override void Construct()
        {
            // Note that this is called from the parameterless/IContainer constructor.
            // But, it can be possibly called also at other times, as the apparently the component
            // infrastructure may construct instances even when we are not expecting that.

            base.Construct();
            // The design update rate default is set here, because the base constructors call
            // Construct, and the property initializer alone does not run on that path.
            DesignFastestUpdateRate = DefaultDesignFastestUpdateRate;
        }


        /// <summary>
        /// The method that creates the enumerable for iterating all binding groups.
        /// </summary>
        /// <returns>Enumerable of binding groups.</returns>
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            return _bindingGroups;
        }


        /// <summary>
        /// The method that creates the default binding group.
        /// </summary>
        /// <returns>A new instance of the default binding group.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBindingGroup>();

            return new PointBindingGroup();
        }


        /// <summary>
        /// Called when the value of <see cref="BinderBase.Online"/> has changed.
        /// </summary>
        /// <param name="newValue">New value.</param>
        protected override void OnOnlineChanging(bool newValue)
        {
            base.OnOnlineChanging(newValue);

            // When coming online, initialize the last updated time, and let only this much time pass before the next
            // update is made.
            if (DesignMode && Online)
            {
                // The last update time starts now when design mode comes online, so the first
                // design update waits a full interval.
                _lastDesignUpdate = Environment.TickCount;
            }
        }


        /// <summary>
        /// The method that when overridden in a derived class provides the actual functionality
        /// for reading from the XmlReader.
        /// </summary>
        /// <param name="reader">An XmlReader to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            Collection<PointBindingGroup> bindingGroupCollection =
                reader.DeserializeNotNull<Collection<PointBindingGroup>>("BindingGroups", XmlNs);

            // The group collection is replaced in place rather than reassigned, because the field
            // is readonly and BindingGroups hands out this same instance.
            _bindingGroups.Clear();
            _bindingGroups.AddRange(bindingGroupCollection);
            // A missing element falls back to the default value, which matches the writer below,
            // where it leaves out values equal to the default.
            DesignFastestUpdateRate = reader.ReadElementContentAsIntWithDefault("DesignFastestUpdateRate", XmlNs,
                DefaultDesignFastestUpdateRate);
            QueuedExecution = reader.ReadElementContentAsBooleanWithDefault("QueuedExecution", XmlNs, false);
        }


        /// <summary>
        /// The method that when overridden in a derived class provides the actual functionality
        /// for writing to the XmlWriter.
        /// </summary>
        /// <param name="writer">XmlWriter to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.Serialize("BindingGroups", XmlNs, BindingGroups);
            writer.WriteElementStringAsIntWithDefault("DesignFastestUpdateRate", XmlNs, DesignFastestUpdateRate,
                DefaultDesignFastestUpdateRate);
            writer.WriteElementStringAsBooleanWithDefault("QueuedExecution", XmlNs, QueuedExecution, false);
        }


        /// <summary>
        /// Performs reading from the resources determined by its bindings configuration.
        /// This method may take a considerable time to perform, since it involves accessing
        /// data points on a remote server.
        /// </summary>
        /// <param name="pointBindings">Collection of bindings.</param>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        [SecuritySafeCritical]
        internal void Read([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);
            ContractUtils.RequiresNotNullState(ReadPointService, Resource1.PointBinder_Read_ReadPointService_Null);

            // In queued mode, we need to reassemble and postpone the operations, because the bindings
            // collections may change at any time.
            if (QueuedExecution)
            {
                // The collection is captured lazily and enumerated later on a pool thread, so the
                // filtering by Online state and binding groups reflects the bindings as they are
                // when the work item runs, not when Read was called.
                ExecuteOperation(() => InternalRead(pointBindings));
            }
            else
            {
                InternalRead(pointBindings);
            }
        }


        /// <summary>
        /// Performs subscribing if the parameter is <b>true</b> or unsubscribing if the parameter
        /// is <b>false</b>.
        /// </summary>
        /// <param name="active">Subscribes when <b>true</b>, unsubscribes when <b>false</b>.</param>
        /// <param name="pointBindings">Collection of bindings.</param>
        [SecuritySafeCritical]
        internal void Subscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Subscribe_NotOnline);
            ContractUtils.RequiresNotNullState(SubscribePointService,
                Resource1.PointBinder_Subscribe_SubscribePointService_Null);

            // In queued mode, we need to reassemble and postpone the operations, because the bindings
            // collections may change at any time.
            if (QueuedExecution)
            {
                ExecuteOperation(() => InternalSubscribe(active, pointBindings));
            }
            else
            {
                InternalSubscribe(active, pointBindings);
            }
        }


        /// <summary>
        /// Performs writing to the resources determined by its bindings configuration.
        /// This method may take a considerable time to perform, because it involves accessing
        /// data points on a remote server.
        /// </summary>
        /// <param name="pointBindings">Collection of bindings.</param>
        /// <exception cref="LicensingException">License error.</exception>
        [Throws(typeof(LicensingException))]
        [SecuritySafeCritical]
        internal void Write([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            // The not-online check reuses the Read message resource.
            Contract.Requires<InvalidOperationException>(Online, Resource1.PointBinder_Read_NotOnline);
            ContractUtils.RequiresNotNullState(WritePointService, Resource1.PointBinder_Write_WritePointService_Null);

            // In queued mode, we need to reassemble and postpone the operations, because the bindings
            // collections may change at any time.
            if (QueuedExecution)
            {
                ExecuteOperation(() => InternalWrite(pointBindings));
            }
            else
            {
                InternalWrite(pointBindings);
            }
        }


        [NotNull]
        private IEnumerable<PointBinding> AttachedBindings
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<PointBinding>>();

                return Bindings.Cast<PointBinding>();
            }
        }


        [NotNull]
        private FifoExecution FifoExecution
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<FifoExecution>();

                // Lazy<T> with the default constructor uses thread-safe execution and publication,
                // so concurrent first access creates only one instance.
                return _lazyFifoExecution.Value;
            }
        }


        [CanBeNull]
        private ILicensingContextHolder LicensingContextHolder
        {
            set
            {
                // Is it the same licensing context holder?
                if (ReferenceEquals(value, _licensingContextHolder))
                    return;

                _licensingContextHolder = value;
                // The holder's context is extended with this binder's type, so licensing checks
                // also cover this binder.
                if (_licensingContextHolder != null)
                    _licensingContextHolder.Context = ((ILicensingContextHolder) this).Context.AddContextType(
                        this.GetStaticType());
            }
        }


        [CanBeNull]
        private IPointReader PointReader
        {
            get
            {
                // The valid flag allows a null result to be cached. Without it, a missing service
                // would be looked up again on every access.
                if (!_pointReaderValid)
                {
                    _pointReader = ReadPointService == null ? null : ReadPointService.CreateReader();
                    _pointReaderValid = true;
                }

                return _pointReader;
            }
        }


        [CanBeNull]
        private IPointSubscriber PointSubscriber
        {
            get
            {
                if (!_pointSubscriberValid)
                {
                    _pointSubscriber = SubscribePointService == null ? null : SubscribePointService.CreateSubscriber();
                    _pointSubscriberValid = true;

                    // The handler is attached only once, when the subscriber is created. The
                    // service setter detaches it when the subscriber is dropped.
                    if (_pointSubscriber != null)
                        _pointSubscriber.PointChanged += PointSubscriberOnPointChanged;
                }
                return _pointSubscriber;
            }
        }


        [CanBeNull]
        private IPointWriter PointWriter
        {
            get
            {
                if (!_pointWriterValid)
                {
                    _pointWriter = WritePointService == null ? null : WritePointService.CreateWriter();
                    _pointWriterValid = true;
                }

                return _pointWriter;
            }
        }


        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return LiveBindingSerialization.Namespace;
            }
        }


        /// <summary>
        /// Results with a dictionary of arguments (output) with bindings that correspond to the (typically same) point
        /// and parameters.
        /// </summary>
        [NotNull]
        private Dictionary<OperationKey, OperationValue> AssembleOperationDictionary(
            [NotNull] Predicate<object> supportsPredicate,
            [NotNull] Func<PointBinding, object> getParametersFunc,
            [NotNull] Func<object, Type> getArgumentsTypeFunc,
            [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(supportsPredicate, "supportsPredicate");
            ContractUtils.RequiresNotNull(getParametersFunc, "getParametersFunc");
            ContractUtils.RequiresNotNull(getArgumentsTypeFunc, "getArgumentsTypeFunc");
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            ContractUtils.EnsuresNotNullResult<Dictionary<OperationKey, OperationValue>>();

            var operationDictionary = new Dictionary<OperationKey, OperationValue>();
            foreach (var pointBinding in pointBindings)
            {
                // Check whether the point is supported.
                object point = pointBinding.Point;
                // An unsupported point is reported through NotSupported and left out of the
                // dictionary, so no actor call is made for it.
                if (!supportsPredicate(point))
                {
                    RaiseNotSupported(pointBinding);
                    continue;
                }
                object parameters = getParametersFunc(pointBinding);
                // The key's constructor requires non-null parameters, so a binding whose
                // parameters are null throws here, and the whole assembly stops before any
                // operation is executed.
                var operationKey = new OperationKey(point, parameters);
                OperationValue operationValue;
                // Bindings with an equal point and equal parameters share one OperationValue, so
                // the actor is called once per distinct key. For example, three bindings to the
                // same point and parameters give one entry whose BindingList holds three bindings.
                if (!operationDictionary.TryGetValue(operationKey, out operationValue))
                {
                    // The arguments object is created by reflection from the type the service
                    // reports for this point, so that type needs a public parameterless
                    // constructor or Activator.CreateInstance throws.
                    operationValue = new OperationValue(Activator.CreateInstance(getArgumentsTypeFunc(point)));
                    operationDictionary.Add(operationKey, operationValue);
                }
                operationValue.BindingList.Add(pointBinding);
            }
            return operationDictionary;
        }


        /// <summary>
        /// Makes a deep clone of itself.
        /// </summary>
        /// <returns>A deep clone of itself.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private PointBinder DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBinder>();

            var pointBinder = new PointBinder();

            // First clone all binding groups...
            BindingGroups.ForEach(delegate(PointBindingGroup pointBindingGroup)
            {
                pointBinder.BindingGroups.Add(pointBindingGroup.DeepClone());
            });

            // ...then clone all bindings (they depend on the binding groups)
            Bindings.ForEach(delegate(BindingBase binding)
            {
                pointBinder.Bind(((PointBinding) binding).DeepClone());
            });

            // Clone all other basic properties, if necessary.
            pointBinder.DesignFastestUpdateRate = DesignFastestUpdateRate;
            pointBinder.QueuedExecution = QueuedExecution;

            return pointBinder;
        }


        private bool CollectInput([NotNull] PointBinding pointBinding,
            [NotNull] LinkingTarget argumentLinkingTarget)
        {
            ContractUtils.RequiresNotNull(pointBinding, "pointBinding");
            ContractUtils.RequiresNotNull(argumentLinkingTarget, "argumentLinkingTarget");
            Contract.Requires<ArgumentException>(pointBinding.CurrentLinkingTarget != null);

            return true;
        }


        private void CollectInputsAndPrepareOutputsRetrieval(
            ArgumentDirections argumentDirections,
            [CanBeNull] Func<object, object, bool> succeededFunc,
            [NotNull] IDictionary<OperationKey, OperationValue> operationDictionary,
            [CanBeNull] out List<Action> retrieveOutputActionList)
        {
            Contract.Requires<ArgumentException>(
                (succeededFunc != null) ||
                ((argumentDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) == 0));
            ContractUtils.RequiresNotNull(operationDictionary, "operationDictionary");

            // The list is created only when Result or Output is asked for; otherwise it stays null
            // and the out parameter is null. This matches the precondition, which lets
            // succeededFunc be null only in that case.
            var tempOutputList = ((argumentDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) != 0)
                ? new List<Action>()
                : null;

            foreach (var keyValuePair in operationDictionary)
            {
                var operationValue = keyValuePair.Value;
                CollectInputsAndPrepareOutputsRetrieval(argumentDirections, succeededFunc,
                    operationValue.BindingList, operationValue.Arguments, tempOutputList);
            }

            retrieveOutputActionList = tempOutputList;
        }


        private bool CollectInputsAndPrepareOutputsRetrieval(
            ArgumentDirections argumentDirections,
            [CanBeNull] Func<object, object, bool> succeededFunc,
            [NotNull] List<PointBinding> bindingList,
            [NotNull] object arguments,
            [CanBeNull] ICollection<Action> tempOutputList)
        {
            ContractUtils.RequiresNotNull(bindingList, "bindingList");
            ContractUtils.RequiresNotNull(arguments, "arguments");

            bool succeeded = true;
            foreach (var binding in bindingList)
            {
                LinkingTarget argumentLinkingTarget = binding.CurrentLinkingTarget;
                // A binding with no current linking target takes no part in input or output.
                if (argumentLinkingTarget == null)
                    continue;

                // Up bindings drop Input and Down bindings drop Result and Output, so a binding's
                // direction narrows what the operation requests. For example, a Read asks for
                // Result, Output and Input; for an Up binding that becomes Result and Output only.
                ArgumentDirections effectiveDirections = argumentDirections;
                if (binding.Direction == LiveBindingDirection.Up)
                    effectiveDirections &= ~ArgumentDirections.Input;
                if (binding.Direction == LiveBindingDirection.Down)
                    effectiveDirections &= ~(ArgumentDirections.Result | ArgumentDirections.Output);

                // Read input (expected by the actor).
                if ((effectiveDirections & ArgumentDirections.Input) != 0)
                {
                    if (!CollectInput(binding, argumentLinkingTarget))
                        succeeded = false;
                }

                // Is it any of result/output parameters?
                if ((tempOutputList != null) &&
                    ((effectiveDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) != 0))
                {
                    // The lambda captures binding, argumentLinkingTarget and effectiveDirections
                    // per iteration. C# 5 foreach gives each iteration its own loop variable, and
                    // the two locals are declared inside the loop, so each delegate keeps its own
                    // values.
                    tempOutputList.Add(() => RetrieveResultAndOutput(
                        binding, argumentLinkingTarget, arguments, succeededFunc, effectiveDirections));
                }
            }
            return succeeded;
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [NotNull]
        private PointBinding CreatePointBinding()
        {
            ContractUtils.EnsuresNotNullResult<PointBinding>();
            var simpleBinding = new PointBinding();
            Bind(simpleBinding);
            return simpleBinding;
        }


        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void ExecuteOperation([NotNull] Action operation)
        {
            ContractUtils.RequiresNotNull(operation, "operation");

            // Queue the operation to run after those queued before it, one at a time.
            FifoExecution.Queue(state => operation());
        }


        [Throws(typeof(LicensingException))]
        private void InternalRead([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            Contract.Requires<InvalidOperationException>(PointReader != null);
            Contract.Requires<InvalidOperationException>(ReadPointService != null);

            // Perform possibly time-consuming read operation.
            Operate(pointBindings,
                binding => binding.DoesExecuteOperation(PointBindingOperations.Read),
                binding => binding.ReadParameters,
                point => ReadPointService.Supports(point.GetType()),
                point => ReadPointService.GetArgumentsType(point.GetType()),
                PointReader,
                ArgumentDirections.Result | ArgumentDirections.Output | ArgumentDirections.Input,
                (actor, operationKey, operationValue) =>
                    actor.Read(operationKey.Point, operationKey.Parameters, operationValue.Arguments),
                (point, arguments) => ReadPointService.Succeeded(point, arguments));
        }


        private void InternalSubscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            Contract.Requires<InvalidOperationException>(PointSubscriber != null);
            Contract.Requires<InvalidOperationException>(SubscribePointService != null);

            // Do the Subscribe operation.
            Operate(pointBindings,
                active
                    ? new Predicate<PointBinding>(
                        binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && !binding.IsSubscribed)
                    : new Predicate<PointBinding>(
                        binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && binding.IsSubscribed),
                active
                    ? new Func<PointBinding, object>(
                        binding => binding.SubscribeParameters)
                    : new Func<PointBinding, object>(
                        binding => binding.SubscribeParameters),
                active
                    ? new Predicate<object>(
                        point => SubscribePointService.Supports(point.GetType()))
                    : new Predicate<object>(
                        point => SubscribePointService.Supports(point.GetType())),
                active
                    ? new Func<object, Type>(
                        point => SubscribePointService.GetArgumentsType(point.GetType()))
                    : new Func<object, Type>(
                        point => SubscribePointService.GetArgumentsType(point.GetType())),
                PointSubscriber,
                ArgumentDirections.Input,
                active
                    ? new Action<IPointSubscriber, OperationKey, OperationValue>(SubscribePoint)
                    : new Action<IPointSubscriber, OperationKey, OperationValue>(UnsubscribePoint),
                (point, arguments) => SubscribePointService.Succeeded(point, arguments));

            // Set implied properties.
            pointBindings.ForEach(active
                ? new Action<PointBinding>(
                    binding => binding.IsSubscribed = true)
                : new Action<PointBinding>(
                    binding => binding.IsSubscribed = false));
        }


        [Throws(typeof(LicensingException))]
        private void InternalWrite([NotNull] IEnumerable<PointBinding> pointBindings)
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            Contract.Requires<InvalidOperationException>(PointWriter != null);
            Contract.Requires<InvalidOperationException>(WritePointService != null);

            // Perform possibly time-consuming write operation.
            Operate(pointBindings,
                binding => binding.DoesExecuteOperation(PointBindingOperations.Write),
                binding => binding.WriteParameters,
                point => WritePointService.Supports(point.GetType()),
                point => WritePointService.GetArgumentsType(point.GetType()),
                PointWriter,
                ArgumentDirections.Input | ArgumentDirections.Result,
                (actor, operationKey, operationValue) =>
                    actor.Write(operationKey.Point, operationKey.Parameters, operationValue.Arguments),
                (point, arguments) => WritePointService.Succeeded(point, arguments));
        }


        /// <summary>
        /// Invariant method - specifies all object invariants.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_bindingGroups != null);
            Contract.Invariant(_lazyFifoExecution != null);
            Contract.Invariant(_subscriptionHandleDictionary != null);
        }


        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnConnectivityChange([CanBeNull] IConnectivity oldValue)
        {
            // Each service is looked up on the new connectivity. A missing service sets its
            // property to null, which turns the matching CanRead, CanSubscribe or CanWrite to
            // false.
            if (Connectivity != null)
            {
                LicensingContextHolder = Connectivity.GetService<ILicensingContextHolder>();
                ReadPointService = Connectivity.GetService<IReadPointService>();
                SubscribePointService = Connectivity.GetService<ISubscribePointService>();
                WritePointService = Connectivity.GetService<IWritePointService>();
            }
            else
            {
                LicensingContextHolder = null;
                ReadPointService = null;
                SubscribePointService = null;
                WritePointService = null;
            }
            // Bindings are updated last, so that they see the connectivity only after the binder's
            // services have already changed to it.
            AttachedBindings.ForEach(binding => binding.CurrentConnectivity = Connectivity);
        }


        private void Operate<TPointActor>(
            [NotNull] IEnumerable<PointBinding> pointBindings,
            [NotNull] Predicate<PointBinding> bindingPredicate,
            [NotNull] Func<PointBinding, object> getParametersFunc,
            [NotNull] Predicate<object> supportsPredicate,
            [NotNull] Func<object, Type> getArgumentsTypeFunc,
            [NotNull] TPointActor actor,
            ArgumentDirections argumentDirections,
            [NotNull] Action<TPointActor, OperationKey, OperationValue> action,
            [CanBeNull] Func<object, object, bool> succeededFunc)
            where TPointActor : IPointActor
        {
            ContractUtils.RequiresNotNull(pointBindings, "pointBindings");
            ContractUtils.RequiresNotNull(bindingPredicate, "bindingPredicate");
            ContractUtils.RequiresNotNull(supportsPredicate, "supportsPredicate");
            ContractUtils.RequiresNotNull(getParametersFunc, "getParametersFunc");
            ContractUtils.RequiresNotNull(getArgumentsTypeFunc, "getArgumentsTypeFunc");
            ContractUtils.RequiresNotNull(actor, "actor");
            ContractUtils.RequiresNotNull(action, "action");
            Contract.Requires<ArgumentException>(
                (succeededFunc != null) ||
                ((argumentDirections & (ArgumentDirections.Result | ArgumentDirections.Output)) == 0));

            // Assemble the the list of operations.
            var operationDictionary = AssembleOperationDictionary(
                supportsPredicate, getParametersFunc, getArgumentsTypeFunc,
                pointBindings
                    .Where(binding => binding.Point != null)
                    .Where(binding => bindingPredicate(binding)));

            // Prepare Input and Output parameters.
            List<Action> retrieveOutputActionList;
            // Inputs are gathered into the shared arguments before the actor runs, and the
            // retrieval delegates are captured now so that they are bound to the same arguments
            // objects the actor fills.
            CollectInputsAndPrepareOutputsRetrieval(
                argumentDirections, succeededFunc, operationDictionary, out retrieveOutputActionList);

            // Perform the potentially time-consuming operation.
            ExecuteOperations(operationDictionary, actor, action);

            // Retrieve output values from bindings.
            if (retrieveOutputActionList != null)
                retrieveOutputActionList.ForEach(retrieveOutputAction => retrieveOutputAction());
        }


        private void PointChanged([NotNull] object sender,
            [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(pointChangedEventArgs, "pointChangedEventArgs");
            ContractUtils.RequiresNotNull(pointChangedEventArgs.State, "pointChangedEventArgs.State");
            ContractUtils.RequiresNotNullState(SubscribePointService,
                Resource1.PointBinder_PointSubscriberOnPointChanged_SubscribePointService_Null);
        }


        private void PointSubscriberOnPointChanged([NotNull] object sender,
            [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(pointChangedEventArgs, "pointChangedEventArgs");
            ContractUtils.RequiresNotNull(pointChangedEventArgs.State, "pointChangedEventArgs.State");
            ContractUtils.RequiresNotNullState(SubscribePointService,
                Resource1.PointBinder_PointSubscriberOnPointChanged_SubscribePointService_Null);

            PointChanged(this, pointChangedEventArgs);
        }


        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        private void RaiseNotSupported([NotNull] PointBinding pointBinding)
        {
            ContractUtils.RequiresNotNull(pointBinding, "pointBinding");

            var pointNotSupportedEventArgs = new PointNotSupportedEventArgs(pointBinding);
            RaiseNotSupported(pointNotSupportedEventArgs);
        }


        private void RaiseNotSupported([NotNull] PointNotSupportedEventArgs pointNotSupportedEventArgs)
        {
            ContractUtils.RequiresNotNull(pointNotSupportedEventArgs, "pointNotSupportedEventArgs");

            var notSupported = NotSupported;
            if (notSupported != null) notSupported(this, pointNotSupportedEventArgs);
        }


        private void RaiseUpdateFailure([NotNull] PointUpdateFailureEventArgs pointUpdateFailureEventArgs)
        {
            ContractUtils.RequiresNotNull(pointUpdateFailureEventArgs, "pointUpdateFailureEventArgs");

            var updateFailure = UpdateFailure;
            if (updateFailure != null) updateFailure(this, pointUpdateFailureEventArgs);
        }


        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        private void RaiseUpdateFailure(
            [NotNull] Exception exception,
            [NotNull] PointBinding pointBinding)
        {
            ContractUtils.RequiresNotNull(exception, "exception");
            ContractUtils.RequiresNotNull(pointBinding, "pointBinding");

            var pointUpdateFailureEventArgs = new PointUpdateFailureEventArgs(exception, pointBinding);
            RaiseUpdateFailure(pointUpdateFailureEventArgs);
        }


        private bool RetrieveResultAndOutput(
            [NotNull] PointBinding pointBinding,
            [NotNull] LinkingTarget argumentLinkingTarget,
            [NotNull] object arguments,
            [NotNull] Func<object, object, bool> succeededFunc,
            ArgumentDirections effectiveDirections)
        {
            ContractUtils.RequiresNotNull(pointBinding, "pointBinding");
            ContractUtils.RequiresNotNull(argumentLinkingTarget, "argumentLinkingTarget");
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.RequiresNotNull(succeededFunc, "succeededFunc");

            return true;
        }

        private void SetResultAndOutputArguments([NotNull] object arguments,
            [NotNull] IEnumerable<PointBinding> bindings, [NotNull] Func<object, object, bool> succeededFunc)
        {
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.RequiresNotNull(bindings, "bindings");
            ContractUtils.RequiresNotNull(succeededFunc, "succeededFunc");
        }


        private void SubscribePoint(
            [NotNull] IPointSubscriber pointSubscriber,
            OperationKey operationKey,
            OperationValue operationValue)
        {
            ContractUtils.RequiresNotNull(pointSubscriber, "pointSubscriber");

            // Is it subscribed on the server with the same information?
            object subscriptionHandle;
            // A handle already stored for this key means the server side holds a subscription for
            // the same point and parameters, so it is renewed instead of being added again. Adding
            // it again would throw, because Dictionary.Add rejects duplicate keys.
            if (_subscriptionHandleDictionary.TryGetValue(operationKey, out subscriptionHandle))
            {
                // Resubscribe for new binding. (BindingList)
                pointSubscriber.Resubscribe(subscriptionHandle, operationKey.Parameters, operationValue.Arguments);
            }
            else
            {
                // Subscribe only if there is no binding (server agnostic) for this combination of Point and Parameters.
                _subscriptionHandleDictionary.Add(operationKey,
                    pointSubscriber.Subscribe(operationKey.Point, operationKey.Parameters, operationValue.Arguments));
            }
        }


        /// <summary>
        /// Cancels the subscription that belongs to the given operation key.
        /// </summary>
        /// <param name="pointSubscriber">The subscriber.</param>
        /// <param name="operationKey">The operation key.</param>
        /// <param name="operationValue">The operation value combining the arguments with the list of bindings.</param>
        private void UnsubscribePoint([NotNull] IPointSubscriber pointSubscriber,
            OperationKey operationKey,
            OperationValue operationValue)
        {
            ContractUtils.RequiresNotNull(pointSubscriber, "pointSubscriber");

            // Is it subscribed on the server with the same information?
            object subscriptionHandle;
            // A key with no stored handle is skipped without a call to the subscriber, so
            // unsubscribing a point that was never subscribed does nothing.
            if (_subscriptionHandleDictionary.TryGetValue(operationKey, out subscriptionHandle))
            {
                pointSubscriber.Unsubscribe(subscriptionHandle);
                // The handle is removed only after Unsubscribe returns. If Unsubscribe throws, the
                // handle stays in the dictionary and a later unsubscribe can try again.
                _subscriptionHandleDictionary.Remove(operationKey);
            }
        }


        #region Serialization support

        /// <summary>
        /// Establishes whether to serialize the <see cref="BindingGroups">BindingGroups</see> property.
        /// </summary>
        /// <remarks>Used by the XmlSerializer.</remarks>
        /// <returns><b>True</b> if BindingGroups should be serialized, <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeBindingGroups()
        {
            return BindingGroups.Count != 0;
        }


        /// <summary>
        /// Resets the <see cref="DefaultBindingGroup">DefaultBindingGroup</see> property
        /// to its original, default value that can be used as a basis for comparison.
        /// </summary>
        /// <remarks>Used by the the designer.</remarks>
        private void ResetDefaultBindingGroup()
        {
            base.DefaultBindingGroup = CreateDefaultBindingGroup();
        }


        /// <summary>
        /// Determines whether to serialize the <see cref="DefaultBindingGroup">DefaultBindingGroup</see> property.
        /// </summary>
        /// <remarks>Used by the XmlSerializer and the the designer.</remarks>
        /// <returns><b>True</b> if DefaultBindingGroup should be serialized, <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeDefaultBindingGroup()
        {
            // The default group is serialized only when it differs from a freshly made default
            // group.
            return !DefaultBindingGroup.ValueEquals((object) CreateDefaultBindingGroup());
        }
        #endregion


        #region Subscriptions handling support

        /// <summary>
        /// A structure used for indexing the subscription handles.
        /// </summary>
        private struct OperationKey
        {
            [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly object _parameters;
            [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly object _point;


            public OperationKey([NotNull] object point, [NotNull] object parameters)
            {
                ContractUtils.RequiresNotNull(point, "point");
                ContractUtils.RequiresNotNull(parameters, "parameters");

                _point = point;
                _parameters = parameters;
            }


            [NotNull]
            public object Parameters
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<object>();

                    return _parameters;
                }
            }


            [NotNull]
            public object Point
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<object>();

                    return _point;
                }
            }


            public override bool Equals([CanBeNull] object obj)
            {
                if (obj == null)
                    return false;
                if (obj.GetType() != GetType())
                    return false;
                OperationKey other = (OperationKey) obj;
                // Keys match when both the point and the parameters match by their own Equals, so
                // two bindings to the same point with equal parameters merge into one operation
                // and share one subscription handle.
                return
                    Point.Equals(other.Point) &&
                    Parameters.Equals(other.Parameters);
            }


            public override int GetHashCode()
            {
                // Combines the two hashes so that keys equal under Equals hash alike; 397 is an
                // odd multiplier that spreads the point hash before the XOR. For example, point
                // hash 1 and parameters hash 2 give 397 ^ 2 = 399.
                return (Point.GetHashCode()*397) ^ Parameters.GetHashCode();
            }


            public override string ToString()
            {
                return String.Format(CultureInfo.InvariantCulture, "{0},{1}", Point, Parameters);
            }


            /// <summary>
            /// Invariant method - specifies all object invariants.
            /// This method is unreachable for the outside world, but the current .NET contract analysis tools (namely the
            /// rewriter) do not understand .NET dataflow analysis, so they don't recognize it is actually implicitly used,
            /// and so there is a need for UsedImplicitly attribute.
            /// </summary>
            [ContractInvariantMethod, UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_parameters != null);
                Contract.Invariant(_point != null);
            }
        }


        /// <summary>
        /// A structure used for storing the operation arguments together with the bindings.
        /// </summary>
        private struct OperationValue
        {
            [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly object _arguments;
            [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly List<PointBinding> _bindingList;


            public OperationValue([NotNull] object arguments)
            {
                ContractUtils.RequiresNotNull(arguments, "arguments");

                _arguments = arguments;
                _bindingList = new List<PointBinding>();
            }


            [NotNull]
            public object Arguments
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<object>();

                    return _arguments;
                }
            }


            [NotNull]
            public List<PointBinding> BindingList
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<List<PointBinding>>();

                    return _bindingList;
                }
            }


            /// <summary>
            /// Invariant method - specifies all object invariants.
            /// This method is unreachable for the outside world, but the current .NET contract analysis tools (namely the
            /// rewriter) do not understand .NET dataflow analysis, so they don't recognize it is actually implicitly used,
            /// and so there is a need for UsedImplicitly attribute.
            /// </summary>
            [ContractInvariantMethod, UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_arguments != null);
                Contract.Invariant(_bindingList != null);
            }
        }
        #endregion
    }
}
