using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Connectivity.Point.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.BaseLib.LiveBinding
{
/// <summary>
/// The core part of the <see cref="PointBinder"/> object.
/// </summary>
/// <seealso cref="PointBinder" />
[ComVisible(false)]
[Serializable]
[DisplayName("Point Binder Core")]
[Description("The core part of the PointBinder object.")]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
    Justification = "High degree of class coupling is expected here as well.")]
public class PointBinderCore : BinderBase, IValueEquatable
{
    /// <summary>
    /// A default value of the <see cref="DesignFastestUpdateRate"/> property.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public const int DefaultDesignFastestUpdateRate = 500;

    /// <summary>
    /// A flag indicating whether the current linking target is being accessed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThreadStatic] private static bool _accessingCurrentLinkingTarget;

    /// <summary>
    /// A reference to a connectivity object, or <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IConnectivity? _connectivity;

    /// <summary>
    /// A helper field supporting the <see cref="DesignFastestUpdateRate" /> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _lastDesignUpdate;

    /// <summary>
    /// Reference to a licensing context holder.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private ILicensingContextHolder? _licensingContextHolder;

    /// <summary>
    /// A reference to the point reader.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IPointReader? _pointReader;
    /// <summary>
    /// A flag determining whether the <see cref="_pointReader"/> is valid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _pointReaderValid;

    /// <summary>
    /// A reference to the point subscriber.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IPointSubscriber? _pointSubscriber;
    /// <summary>
    /// A flag determining whether the <see cref="_pointSubscriber"/> is valid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _pointSubscriberValid;

    /// <summary>
    /// A reference to the point writer.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IPointWriter? _pointWriter;
    /// <summary>
    /// A flag determining whether the <see cref="_pointWriter"/> is valid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _pointWriterValid;

    /// <summary>
    /// A reference to the service for executing the Read operation.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IReadPointService? _readPointService;

    /// <summary>
    /// A reference to the service for executing the Subscribe operation.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ISubscribePointService? _subscribePointService;

    /// <summary>
    /// A reference to the service for executing the Write operation.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IWritePointService? _writePointService;

    /// <summary>
    /// The binding group collection.
    /// Is never <c>null</c> but may be empty (contain no items).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly Collection<PointBindingGroup> _bindingGroups = [];

    /// <summary>
    /// Initializes the <see cref="FifoExecution"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<FifoExecution> _initializeFifoExecution = new();

    /// <summary>
    /// A backing store for the <see cref="SubscriptionCount"/> property.
    /// </summary>
    /// <remarks>
    /// The implementation uses a very simple dictionary, which is never exposed to outside.
    /// The keys and values can be anything that is needed.
    /// One subscription effectively represents exactly one entry in the dictionary.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<OperationKey, object?> _subscriptionHandleDictionary = [];

    /// <summary>
    /// A timing object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ITiming _timing = SystemTiming.Instance;

    /// <summary>
    /// Initializes a new instance of the <see cref="PointBinderCore"/> class.
    /// </summary>
    protected PointBinderCore()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PointBinderCore" /> class.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <seealso cref="IContainer" />
    protected PointBinderCore([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PointBinderCore" /> class.
    /// </summary>
    /// <param name="pointBinder">The point binder.</param>
    protected PointBinderCore([NotNull] PointBinderCore pointBinder)
        : base(Always.PassThroughNonNull(pointBinder))
    {
        // Each group is cloned so that the copy and the original do not share mutable group
        // objects.
        foreach (var bindingGroup in pointBinder.BindingGroups)
        {
            BindingGroups.Add(bindingGroup.TypedClone());
        }
        DesignFastestUpdateRate = pointBinder.DesignFastestUpdateRate;
        QueuedExecution = pointBinder.QueuedExecution;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PointBinderCore" /> class,
    ///   using the specified serialization parameters.
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    /// <seealso cref="ISerializable">ISerializable</seealso>
    /// <seealso cref="IFormatter">IFormatter</seealso>
    protected PointBinderCore([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info), context)
    {
        // These names must match the ones written in GetObjectData, or deserialization fails.
        DesignFastestUpdateRate = info.GetInt32(nameof(DesignFastestUpdateRate));
        QueuedExecution = info.GetBoolean(nameof(QueuedExecution));
    }

    /// <summary>
    /// Gets a collection of binding groups.
    /// </summary>
    /// <remarks>
    /// If you manipulate the binding groups manually by adding/removing several items,
    ///   call the <see cref="ILiveBinderOld.UpdateBindingGroupsCount" /> method in order
    ///   to invalidate cached values of the properties like <see cref="ILiveBinderOld.AttachedBindings" />.
    /// </remarks>
    /// <example>
    /// <code language="C#">
    /// pointBinder.BindingGroups.Clear();
    /// pointBinder.BindingGroups.Add(new PointBindingGroup());
    /// pointBinder.BindingGroups.Add(new PointBindingGroup());
    /// pointBinder.UpdateBindingGroupsCount();
    /// </code>
    /// </example>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("A collection of binding groups that define common properties for similar bindings.")]
    [DisplayName("Binding Groups")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [TypeConverter(typeof(CollectionConverter))]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    public Collection<PointBindingGroup> BindingGroups => _bindingGroups;

    /// <summary>
    /// Gets a value indicating whether the point binder can <see cref="Read()">perform</see> Reads.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("True when the point binder can perform Reads.")]
    [DisplayName("Can Read")]
    public bool CanRead => ReadPointService != null;

    /// <summary>
    /// Gets a value indicating whether the point binder can <see cref="Subscribe(Boolean)">perform</see> Subscribes.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("True when the point binder can perform Subscribes.")]
    [DisplayName("Can Subscribe")]
    public bool CanSubscribe => SubscribePointService != null;

    /// <summary>
    /// Gets a value indicating whether the point binder can <see cref="Write()">perform</see> Writes.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(false)]
    [Description("True when the point binder can perform Writes.")]
    [DisplayName("Can Write")]
    public bool CanWrite => WritePointService != null;

    /// <summary>
    /// Gets or sets a reference to a connectivity object, or <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </summary>
    /// <value>
    /// A reference to a connectivity object, or <b>null</b> (<b>Nothing</b> in Visual Basic).
    /// </value>
    /// <remarks>
    /// You can use a connectivity object provided by this library, or your own custom-made connectivity.
    /// </remarks>
    [DefaultValue((string?) null)]
    [PropertyBehavior(preserveReferences: true)]
    [Description("The connectivity to use with this binder.")]
    [DisplayName("Connectivity")]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IConnectivity>))]
    [CanBeNull]
    public IConnectivity? Connectivity
    {
        get => _connectivity;
        set
        {
            // Changing the connectivity swaps the subscribe service and drops the subscriber,
            // which would orphan the recorded handles, so every subscription has to be removed
            // first. The check runs even when the same connectivity is assigned again.
            Always.RequiresState(SubscriptionCount == 0, Resource1.PointBinder_Connectivity_The_point_binder_connectivity_cannot_be_changed_while_there_are_active_subscriptions_on_the_binder_);

            if (ReferenceEquals(value, _connectivity))
                return;

            var oldValue = _connectivity;
            _connectivity = value;
            OnConnectivityChange(oldValue);
        }
    }

    /// <summary>
    /// Gets or sets a binding group used with bindings that have no binding group specified.
    /// </summary>
    /// <remarks>
    /// The default binding group is used for every binding that has no explicit binding group assigned.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("The binding group used with bindings that have no binding group specified.")]
    [DisplayName("Default Binding Group")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue((string?) null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(preserveReferences: true)]
    public PointBindingGroup DefaultBindingGroup
    {
        get => (PointBindingGroup) base.DefaultBindingGroup!;
        set
        {
            Always.RequiresNotNull(value);
            base.DefaultBindingGroup = value;
        }
    }

    /// <summary>
    /// Gets or sets a fastest update rate used when the design is made online.
    /// </summary>
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Category("Design")]
    [DefaultValue(DefaultDesignFastestUpdateRate)]
    [Description("Fastest update rate used when the design is made online.")]
    [DisplayName("Design Fastest Update Rate")]
    [PropertyBehavior(preserveReferences: true)]
    public int DesignFastestUpdateRate { get; set; }

    /// <summary>
    /// Gets or sets a value determining whether the operations will be executed outside the calling thread,
    ///   in the order of arrival.
    /// </summary>
    [DefaultValue(false)]
    [Description("Determines whether the operations will be executed outside the calling thread, in the order of arrival.")]
    [DisplayName("Queued Execution")]
    [PropertyBehavior(preserveReferences: true)]
    [ValidValue(true)]
    [ValidValue(false)]
    public bool QueuedExecution { get; set; }

    /// <summary>
    /// A reference to the service for executing the Read operation.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    [PropertyBehavior(preserveReferences: true)]
    [CanBeNull]
    public IReadPointService? ReadPointService
    {
        get => _readPointService;
        private set
        {
            if (ReferenceEquals(value, _readPointService))
                return;
            _readPointService = value;
            // The cached reader was created by the old service; clearing it and the valid flag
            // makes the next access create one from the new service.
            _pointReader = null;
            _pointReaderValid = false;
        }
    }

    /// <summary>
    /// A reference to the service for executing the Subscribe operation.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    [PropertyBehavior(preserveReferences: true)]
    [CanBeNull]
    public ISubscribePointService? SubscribePointService
    {
        get => _subscribePointService;
        private set
        {
            if (ReferenceEquals(value, _subscribePointService))
                return;
            _subscribePointService = value;
            // ReSharper disable once DelegateSubtraction
            if (_pointSubscriber != null)
                _pointSubscriber.PointChanged -= PointSubscriberOnPointChanged;
            _pointSubscriber = null;
            _pointSubscriberValid = false;
        }
    }

    /// <summary>
    /// Gets a value indicating a number of subscriptions.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(0)]
    public int SubscriptionCount => _subscriptionHandleDictionary.Count;

    /// <summary>
    /// A reference to the service for executing the Write operation.
    /// </summary>
    [Browsable(false)]
    [DefaultValue(null)]
    [PropertyBehavior(preserveReferences: true)]
    [CanBeNull]
    public IWritePointService? WritePointService
    {
        get => _writePointService;
        private set
        {
            if (ReferenceEquals(value, _writePointService))
                return;
            _writePointService = value;
            _pointWriter = null;
            _pointWriterValid = false;
        }
    }

    /// <summary>
    /// Performs the Reads.
    /// </summary>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Read()
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Read_NotOnline);
        // Unlike Write and Subscribe, Read checks the service up front, so a missing read service
        // is reported here rather than inside the operation.
        Always.RequiresStateNotNull(ReadPointService, nameof(ReadPointService));

        Read(AttachedBindings);
    }

    /// <summary>
    /// Performs the Reads.
    /// </summary>
    /// <param name="bindingGroup">The binding group to refresh, or <b>null</b> (<b>Nothing</b> in Visual Basic) to
    ///   refresh the <see cref="DefaultBindingGroup" />.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Read([CanBeNull] PointBindingGroup? bindingGroup)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Read_NotOnline);
        Always.RequiresStateNotNull(ReadPointService, nameof(ReadPointService));

        // A null group is wrapped as a one-item sequence and passed on; its meaning is left to the
        // base group lookup.
        Read([bindingGroup]);
    }

    /// <summary>
    /// Performs the Reads.
    /// </summary>
    /// <param name="bindingGroups">The binding groups to refresh.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Read([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresNotNull(bindingGroups);
        Always.RequiresState(Online, Resource1.PointBinder_Read_NotOnline);
        Always.RequiresStateNotNull(ReadPointService, nameof(ReadPointService));

        Read(GetBindingsForGroups(bindingGroups));
    }

    /// <summary>
    /// Activates or deactivates the subscriptions.
    /// </summary>
    /// <param name="active">If set to <b>true</b>, subscribes; otherwise, unsubscribes.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Subscribe(bool active)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Subscribe_NotOnline);

        Subscribe(active, AttachedBindings);
    }

    /// <summary>
    /// Activates or deactivates the subscriptions.
    /// </summary>
    /// <param name="active">If set to <b>true</b>, subscribes; otherwise, unsubscribes.</param>
    /// <param name="bindingGroup">The binding group to refresh, or <b>null</b> (<b>Nothing</b> in Visual Basic) to
    ///   refresh the <see cref="DefaultBindingGroup" />.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Subscribe(bool active, [CanBeNull] PointBindingGroup? bindingGroup)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Subscribe_NotOnline);

        Subscribe(active, [bindingGroup]);
    }

    /// <summary>
    /// Activates or deactivates the subscriptions.
    /// </summary>
    /// <param name="active">If set to <b>true</b>, subscribes; otherwise, unsubscribes.</param>
    /// <param name="bindingGroups">The binding groups to subscribe.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Subscribe(bool active, [NotNull] IEnumerable<PointBindingGroup> bindingGroups)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresNotNull(bindingGroups);
        Always.RequiresState(Online, Resource1.PointBinder_Subscribe_NotOnline);

        Subscribe(active, GetBindingsForGroups(bindingGroups));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object, using value comparison.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>
    /// <b>true</b> if the specified object is equal to the current object, otherwise, <b>false</b>.
    /// </returns>
    public bool ValueEquals([CanBeNull] PointBinderCore? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(other, this)) return true;

        // The design rate and queuing flag are compared here; everything else is left to the base
        // comparison.
        return
            base.ValueEquals(other)
            && DesignFastestUpdateRate == other.DesignFastestUpdateRate
            && QueuedExecution == other.QueuedExecution;
    }

    /// <summary>
    /// Performs the Writes.
    /// </summary>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Write()
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Write_NotOnline);

        Write(AttachedBindings);
    }

    /// <summary>
    /// Performs the Writes.
    /// </summary>
    /// <param name="bindingGroup">The binding group to refresh, or <b>null</b> (<b>Nothing</b> in Visual Basic) to
    ///   refresh the <see cref="DefaultBindingGroup" />.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Write([CanBeNull] PointBindingGroup? bindingGroup)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Write_NotOnline);

        Write([bindingGroup]);
    }

    /// <summary>
    /// Performs the Writes.
    /// </summary>
    /// <param name="bindingGroups">The binding groups to refresh.</param>
    /// <seealso cref="NotSupported">To handle the situation when the point is not supported</seealso>
    /// <seealso cref="UpdateFailure">To handle the situation when the result, input or output arguments cannot be accessed</seealso>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public void Write([NotNull] IEnumerable<PointBindingGroup> bindingGroups)
    {
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        Always.RequiresState(Online, Resource1.PointBinder_Write_NotOnline);
        Always.RequiresNotNull(bindingGroups);

        Write(GetBindingsForGroups(bindingGroups));
    }

    #region 'NotSupported' Event

    /// <summary>
    /// Raised when a service does not support the given point.
    /// </summary>
    /// <seealso cref="PointNotSupportedEventArgs" />
    [Description("Raised when a service does not support the given point.")]
    [DisplayName("Not Supported")]
    [field: NonSerialized] // prevents the subscribers from being serialized
    public event EventHandler<PointNotSupportedEventArgs>? NotSupported;

    #endregion // 'NotSupported' Event

    #region 'UpdateFailure' Event

    /// <summary>
    /// Raised whenever a linking target cannot be updated with a new value.
    /// </summary>
    /// <seealso cref="PointUpdateFailureEventArgs" />
    [Description("Raised whenever a linking target cannot be updated with a new value.")]
    [DisplayName("Update Failure")]
    [field: NonSerialized] // prevents the subscribers from being serialized
    public event EventHandler<PointUpdateFailureEventArgs>? UpdateFailure;

    #endregion // 'UpdateFailure' Event

    /// <summary>
    /// Adds the specified binding to the collection.
    /// </summary>
    /// <param name="binding">The binding to add.</param>
    /// <exception cref="ArgumentNullException"><i>binding</i> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ArgumentException"><i>binding</i> is not a <see cref="PointBinding" />.</exception>
    public override void Bind([NotNull] IAbstractBinding binding)
    {
        Always.RequiresNotNull(binding);
        // Only PointBinding instances can be attached; any other binding type is rejected with an
        // ArgumentException.
        if (binding is PointBinding pointBinding)
        {
            AttachBinding(pointBinding);
            return;
        }
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.PointBinder_Bind_InvalidBindingType, binding.GetType()), nameof(binding)).SetErrorId("BriviNex.{9F42F1C3}");
    }

    /// <summary>
    /// Creates a binding instance with the specified type.
    /// </summary>
    /// <param name="bindingType">The type of binding to create.</param>
    /// <returns>
    /// A new <see cref="IAbstractBinding" />
    /// that contains the type of object specified by the <i>bindingType</i> parameter.
    /// </returns>
    /// <exception cref="ArgumentNullException"><i>bindingType</i> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
    /// <exception cref="ArgumentException"><i>bindingType</i> is not supported.</exception>
    /// <seealso cref="PointBinding" />
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public override IAbstractBinding CreateBinding(Type bindingType)
    {
        Always.RequiresNotNull(bindingType);

        // Only the exact PointBinding type is accepted; derived types are rejected.
        if (bindingType == typeof(PointBinding))
            return CreatePointBinding();
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.PointBinder_CreateBinding_InvalidBindingType, bindingType), nameof(bindingType)).SetErrorId("BriviNex.{5D5D613A}");
    }

    /// <summary>
    /// Gets the types of binding supported by this binder.
    /// </summary>
    /// <returns>
    /// An enumerable collection containing the binding types supported by this binder.
    /// </returns>
    public override IEnumerable<Type> GetBindingTypes()
    {
        return [typeof(PointBinding)];
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of the current instance.
    /// </returns>
    /// <seealso cref="ICloneable" />
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize
    ///   the target object.
    /// </summary>
    /// <param name="info">The information to populate.</param>
    /// <param name="context">The destination for this serialization.</param>
    [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase",
        Justification = "It is OK here to have permissions declarative here.")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);

        base.GetObjectData(info, context);

        info.AddValue(nameof(DesignFastestUpdateRate), DesignFastestUpdateRate);
        info.AddValue(nameof(QueuedExecution), QueuedExecution);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object, using value comparison.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>
    /// <b>true</b> if the specified object is equal to the current object, otherwise, <b>false</b>.
    /// </returns>
    public bool ValueEquals(object? other)
    {
        if (other is null) return false;
        if (ReferenceEquals(this, other)) return true;
        if (other.GetType() != GetType()) return false;

        // Requires the exact same runtime type, so a derived binder never compares equal to a base
        // instance even with equal values.
        return ValueEquals((PointBinderCore) other);
    }

    /// <summary>
    /// Constructs the binder with the default state.
    /// </summary>
    protected override void Construct()
    {
        base.Construct();

        // The same constant is used as the XML default, so a freshly constructed binder writes no
        // rate element.
        DesignFastestUpdateRate = DefaultDesignFastestUpdateRate;
    }

    /// <summary>
    /// Creates a binding group at the time when the <see cref="PointBinderCore" /> is constructed.
    /// </summary>
    /// <returns>
    /// A collection of newly constructed binding groups.
    /// </returns>
    protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
    {
        // Returns the live collection rather than a copy, so groups added later are seen by the
        // base class.
        return _bindingGroups;
    }

    /// <summary>
    /// Creates the initial default binding group.
    /// </summary>
    /// <returns>
    /// A newly created instance of the <see cref="AbstractBindingGroup" />-derived, binder-specific class.
    /// </returns>
    protected override AbstractBindingGroup CreateDefaultBindingGroup()
    {
        return new PointBindingGroup();
    }

    /// <summary>
    /// Accepts the change of the <see cref="LiveBinderOld.Online" /> property, preparing the binder accordingly.
    /// </summary>
    /// <param name="newValue">
    /// The new value of the <see cref="LiveBinderOld.Online" /> property.
    /// </param>
    /// <remarks>
    /// This method is a template method pattern that is used in the implementation of the <see cref="LiveBinderOld.Online" />
    ///   property. Its purpose is to give a chance to do any custom preparation when
    ///   online state of the Binder is going to change.
    /// </remarks>
    protected override void OnOnlineChanging(bool newValue)
    {
        base.OnOnlineChanging(newValue);

        // Online still holds the old value here; when it is true and the binder is in design mode,
        // the design throttle interval restarts.
        if (DesignMode & Online)
            _lastDesignUpdate = _timing.GetTickCount64();
    }

    /// <summary>
    /// Customization: Reads the XML element.
    /// </summary>
    /// <exception cref="ArgumentNullException"><i>reader</i> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader);

        base.ReadXmlElement(reader);

        var bindingGroups = reader.DeserializeNotNull<Collection<PointBindingGroup>>("BindingGroups", XmlNs);
        // The collection instance is kept and refilled because the base class holds it through
        // CreateBindingGroups.
        _bindingGroups.Clear();
        _bindingGroups.AddRange(bindingGroups);
        // Absent elements fall back to the same defaults WriteXmlElement omits, so default values
        // round-trip.
        DesignFastestUpdateRate = reader.ReadElementContentAsIntWithDefault("DesignFastestUpdateRate", XmlNs, DefaultDesignFastestUpdateRate);
        QueuedExecution = reader.ReadElementContentAsBooleanWithDefault("QueuedExecution", XmlNs, false);
    }

    /// <summary>
    /// Customization: Writes the XML element.
    /// </summary>
    /// <exception cref="ArgumentNullException"><i>writer</i> is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer);

        base.WriteXmlElement(writer);

        writer.Serialize("BindingGroups", XmlNs, BindingGroups);
        writer.WriteElementStringAsIntWithDefault("DesignFastestUpdateRate", XmlNs, DesignFastestUpdateRate, DefaultDesignFastestUpdateRate);
        writer.WriteElementStringAsBooleanWithDefault("QueuedExecution", XmlNs, QueuedExecution, false);
    }

    /// <summary>
    /// Reads the values from input arguments to output arguments and updates the bindings.
    /// </summary>
    /// <param name="pointBindings">The bindings.</param>
    /// <exception cref="LicensingException">No valid license exists for using this object.</exception>
    /// <thread-safety>Multithreaded.</thread-safety>
    [Throws(typeof(LicensingException))]
    internal void Read([NotNull] IEnumerable<PointBinding> pointBindings)
    {
        ExecuteOperation(() => InternalRead(pointBindings));
    }

    /// <summary>
    /// Activates or deactivates the subscriptions.
    /// </summary>
    /// <param name="active">If set to <b>true</b>, subscribes; otherwise, unsubscribes.</param>
    /// <param name="pointBindings">The bindings.</param>
    /// <thread-safety>Multithreaded.</thread-safety>
    internal void Subscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
    {
        ExecuteOperation(() => InternalSubscribe(active, pointBindings));
    }

    /// <summary>
    /// Writes the values from input arguments to output arguments and updates the bindings.
    /// </summary>
    /// <param name="pointBindings">The bindings.</param>
    /// <exception cref="LicensingException">No valid license exists for using this object.</exception>
    /// <thread-safety>Multithreaded.</thread-safety>
    [Throws(typeof(LicensingException))]
    internal void Write([NotNull] IEnumerable<PointBinding> pointBindings)
    {
        ExecuteOperation(() => InternalWrite(pointBindings));
    }

    /// <summary>
    /// Gets attached bindings.
    /// </summary>
    /// <remarks>
    /// This is a new-style ("not using Object") version of <see cref="ILiveBinderOld.AttachedBindings" />.
    /// </remarks>
    /// <value>
    /// The attached bindings.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEnumerable<PointBinding> AttachedBindings => base.AttachedBindings.Cast<PointBinding>();

    /// <summary>
    /// Gets a flag whether to use case-sensitive string comparisons when resolving path items,
    /// like in <see cref="PointBinding.CurrentLinkingTargetPath" />.
    /// </summary>
    /// <value>
    /// A flag whether to use case-sensitive string comparisons when resolving path items.
    /// </value>
    /// <remarks>
    /// Returning <b>false</b> would mean using case-insensitive string comparisons.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool CaseSensitive => true;

    /// <summary>
    /// Gets a FIFO execution.
    /// </summary>
    /// <value>
    /// A <see cref="FifoExecution"/> object.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private FifoExecution FifoExecution => _initializeFifoExecution.Value;

    /// <summary>
    /// A reference to the licensing context holder.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private ILicensingContextHolder? LicensingContextHolder
    {
        set
        {
            if (ReferenceEquals(value, _licensingContextHolder))
                return;
            _licensingContextHolder = value;
            if (_licensingContextHolder != null)
            {
                // The holder's context is extended with this binder's type so that the
                // connectivity's licensing covers the binder as well.
                _licensingContextHolder.Context = ((ILicensingContextHolder) this).Context.AddContextType(this.GetStaticType());
            }
        }
    }

    /// <summary>
    /// A reference to the point reader.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IPointReader? PointReader
    {
        get
        {
            // The valid flag, not a null check, records that creation was attempted, so a service
            // that yields no reader is not asked again until the service changes.
            if (!_pointReaderValid)
            {
                _pointReader = ReadPointService?.CreateReader();
                _pointReaderValid = true;
            }
            return _pointReader;
        }
    }

    /// <summary>
    /// A reference to the point subscriber.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IPointSubscriber? PointSubscriber
    {
        get
        {
            if (!_pointSubscriberValid)
            {
                _pointSubscriber = SubscribePointService?.CreateSubscriber();
                _pointSubscriberValid = true;
                // The handler is attached once, only when a subscriber is first created; the
                // service setter detaches it.
                if (_pointSubscriber != null)
                    _pointSubscriber.PointChanged += PointSubscriberOnPointChanged;
            }
            return _pointSubscriber;
        }
    }

    /// <summary>
    /// A reference to the point writer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IPointWriter? PointWriter
    {
        get
        {
            if (!_pointWriterValid)
            {
                _pointWriter = WritePointService?.CreateWriter();
                _pointWriterValid = true;
            }
            return _pointWriter;
        }
    }

    /// <summary>
    /// A XML namespace for serialization of this object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    /// <summary>
    /// Gets the value of the current linking target.
    /// </summary>
    /// <param name="currentLinkingTarget">The current linking target.</param>
    /// <returns>
    /// The value of the linking target.
    /// </returns>
    [CanBeNull]
    private static object? GetCurrentLinkingTargetValue([NotNull] LinkingTarget currentLinkingTarget)
    {
        return currentLinkingTarget.GetValue(typeof(object));
    }

    /// <summary>
    /// Sets the value of the current linking target.
    /// </summary>
    /// <param name="currentLinkingTarget">The current linking target.</param>
    /// <param name="value">The value to set.</param>
    private static void SetCurrentLinkingTargetValue([NotNull] LinkingTarget currentLinkingTarget, [CanBeNull] object? value)
    {
        currentLinkingTarget.SetValue(typeof(object), value);
    }

    /// <summary>
    /// Makes the binder assemble the dictionary of operations.
    /// </summary>
    /// <param name="supportsPredicate">
    /// Callback that determines whether the point is supported, for the given operation.
    /// </param>
    /// <param name="getParametersFunc">
    /// Callback that assemble the parameters grouping part of the dictionary key.
    /// </param>
    /// <param name="getArgumentsTypeFunc">
    /// Callback that instantiates the input/output/result arguments part of the dictionary value.
    /// </param>
    /// <param name="pointBindings">The point bindings.</param>
    /// <returns>
    /// The dictionary whose keys are the operations to execute, and values assembled together from
    ///   associated point bindings and operation arguments objects.
    /// </returns>
    /// <thread-safety>Multithreaded.</thread-safety>
    [NotNull]
    private Dictionary<OperationKey, OperationValue> AssembleOperationDictionary(
        [NotNull] Predicate<object> supportsPredicate,
        [NotNull] Func<PointBinding, object?> getParametersFunc,
        [NotNull] Func<object, Type> getArgumentsTypeFunc,
        [NotNull] IEnumerable<PointBinding> pointBindings)
    {
        var operationDictionary = new Dictionary<OperationKey, OperationValue>();
        foreach (var pointBinding in pointBindings)
        {
            // Operate filters out bindings with no point before this runs, so the point is
            // non-null here.
            var point = pointBinding.Point!;
            // An unsupported point is reported once per binding and the binding is left out of
            // every operation; no exception is thrown for it.
            if (!supportsPredicate(point))
            {
                RaiseNotSupported(pointBinding);
                continue;
            }

            var parameters = getParametersFunc(pointBinding);

            // Bindings that share an equal point and equal parameters are merged under one key, so
            // the service is called once and one arguments object serves all of them. For example,
            // three bindings on the same point with equal read parameters produce a single Read
            // call with three entries in the binding list.
            var operationKey = new OperationKey(point, parameters);
            if (!operationDictionary.TryGetValue(operationKey, out var operationValue))
            {
                // The arguments object is created only for the first binding of each key; later
                // bindings reuse it, so an input collected for one binding is visible to the
                // others in the same group.
                var arguments = Activator.CreateInstance(getArgumentsTypeFunc(point))!;
                operationValue = new OperationValue(arguments);
                operationDictionary.AddNew(operationKey, operationValue);
            }
            operationValue.BindingList.Add(pointBinding);
        }
        return operationDictionary;
    }

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    [NotNull]
    private PointBinderCore DeepClone()
    {
        return new PointBinderCore(this);
    }

    /// <summary>
    /// Collects the input argument value for the specified binding and stores it in the specified linking target.
    /// </summary>
    /// <param name="pointBinding">The binding.</param>
    /// <param name="argumentLinkingTarget">The linking target.</param>
    /// <returns>
    /// <b>True</b> if the collection was successful, otherwise <b>false</b>.
    /// </returns>
    private bool CollectInput([NotNull] PointBinding pointBinding, [NotNull] LinkingTarget argumentLinkingTarget)
    {
        var currentLinkingTarget = pointBinding.CurrentLinkingTarget!;

        try
        {
            // The flag must be set before touching the target and cleared in the inner finally, so
            // a failed read cannot leave this thread refusing every later direct operation.
            _accessingCurrentLinkingTarget = true;
            object? value;
            try
            {
                // With queued execution the operation runs off the calling thread, so the target
                // is read through Synchronize; without it the caller's thread is already the right
                // one.
                value = QueuedExecution ? Synchronize(() => GetCurrentLinkingTargetValue(currentLinkingTarget)) : GetCurrentLinkingTargetValue(currentLinkingTarget);
            }
            finally
            {
                _accessingCurrentLinkingTarget = false;
            }
            // Any TargetAccessException from reading the binding's target or setting the argument
            // is reported through UpdateFailure and stops collection for this binding's group.
            argumentLinkingTarget.SetValue(typeof(object), value);
        }
        catch (TargetAccessException exception)
        {
            RaiseUpdateFailure(exception, pointBinding);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Collects the input arguments values, and prepares references to the actions to be executed after the
    ///   operation is complete.
    /// </summary>
    /// <param name="argumentDirections">The requested argument directions, in the of type <b>ArgumentDirections</b>.</param>
    /// <param name="succeededFunc">The callback that determines whether an operation succeeded
    /// (retrieving of output arguments is skipped when it fails), with two parameters.
    /// The first parameter is a point object, the second parameter is an argument object.</param>
    /// <param name="operationDictionary">The operation dictionary.</param>
    /// <param name="retrieveOutputActionList">The returned retrieve output action list.</param>
    private void CollectInputsAndPrepareOutputsRetrieval(
        ArgumentDirections argumentDirections,
        Func<object?, object?, bool>? succeededFunc,
        [NotNull] IDictionary<OperationKey, OperationValue> operationDictionary,
        [CanBeNull, ItemNotNull] out List<Action>? retrieveOutputActionList)
    {
        // Output retrieval actions are only gathered when Output or Result is requested; subscribe
        // passes only Input and unsubscribe passes None, so for them the list stays null.
        var returnOutputsValue = (argumentDirections & (ArgumentDirections.Output | ArgumentDirections.Result)) != 0;
        retrieveOutputActionList = returnOutputsValue ? [] : null;

        // If no argument directions are requested, there is nothing to do here.
        if (argumentDirections == ArgumentDirections.None)
            return;

        // Iterate over a clone of the dictionary since we'll be modifying it.
        foreach (var pair in new Dictionary<OperationKey, OperationValue>(operationDictionary))
        {
            var operationKey = pair.Key;
            var operationValue = pair.Value;
            var arguments = operationValue.Arguments!;
            var bindingList = operationValue.BindingList;
            var tempOutputList = returnOutputsValue ? new List<Action>() : null;

            // If any binding in a group fails to resolve its argument path or to collect its
            // input, the whole operation for that key is skipped and none of its retrieval actions
            // are kept, so no partial outputs are written for it.
            if (!CollectInputsAndPrepareOutputsRetrieval(argumentDirections, succeededFunc, bindingList, arguments, tempOutputList))
                // Do not perform an operation for this operation key.
                operationDictionary.RemoveExisting(operationKey);
            else if (tempOutputList != null)
                retrieveOutputActionList!.AddRange(tempOutputList);
        }
    }

    /// <summary>
    /// Collects the input arguments values, and prepares references to the actions to be executed after the
    ///   operation is complete.
    /// </summary>
    /// <param name="argumentDirections">The requested argument directions, in the of type <b>ArgumentDirections</b>.</param>
    /// <param name="succeededFunc">The callback that determines whether an operation succeeded
    /// (retrieving of output arguments is skipped when it fails), with two parameters.
    /// The first parameter is a point object, the second parameter is an argument object.</param>
    /// <param name="bindingList">The binding list.</param>
    /// <param name="arguments">The arguments.</param>
    /// <param name="tempOutputList">The temporary output list to which the retrieval actions are added.</param>
    private bool CollectInputsAndPrepareOutputsRetrieval(
        ArgumentDirections argumentDirections,
        Func<object?, object?, bool>? succeededFunc,
        [NotNull, ItemNotNull] List<PointBinding> bindingList,
        [NotNull] object arguments,
        [CanBeNull, ItemNotNull] ICollection<Action>? tempOutputList)
    {
        var result = true;
        foreach (var pointBinding in bindingList)
        {
            if (!DetermineArgumentLinkingTarget(argumentDirections, arguments, pointBinding,
                    out var effectiveDirections, out var argumentLinkingTarget))
            {
                result = false;
                // Stops at the first failing binding; later bindings in the same group are not
                // examined and raise no further failure events.
                break; // inner foreach
            }

            // A null target means the binding's argument path selects nothing for the requested
            // directions; the binding takes part in the operation without contributing inputs or
            // receiving outputs.
            if (argumentLinkingTarget != null)
            {
                // Collect values of input arguments.
                if ((effectiveDirections & ArgumentDirections.Input) != 0)
                    if (!CollectInput(pointBinding, argumentLinkingTarget))
                    {
                        result = false;
                        break; // inner foreach
                    }

                // Prepare coercions of output arguments and result.
                if ((effectiveDirections & (ArgumentDirections.Output | ArgumentDirections.Result)) != 0)
                {
                    // Captures a local for the closure; the delayed action runs only after all
                    // operations have executed.
                    var binding = pointBinding; // copy out of foreach
                    tempOutputList!.Add(() => RetrieveResultAndOutput(binding, argumentLinkingTarget, arguments, succeededFunc, effectiveDirections));
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Creates a point binding.
    /// </summary>
    /// <returns>
    /// A point binding object.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private PointBinding CreatePointBinding()
    {
        // New bindings start with the binder's current connectivity; later changes are pushed to
        // them by OnConnectivityChange.
        return new PointBinding
        {
            CurrentConnectivity = Connectivity,
        };
    }

    /// <summary>
    /// Determines the appropriate argument linking target.
    /// </summary>
    /// <param name="argumentDirections">The argument directions.</param>
    /// <param name="arguments">The arguments.</param>
    /// <param name="pointBinding">The point binding.</param>
    /// <param name="effectiveDirections">The effective argument directions (e.g. the directions that are both requested and supported by the object).</param>
    /// <param name="argumentLinkingTarget">The returned argument linking target.</param>
    /// <returns>
    /// <b>True</b> if the method succeeded, otherwise <b>false</b>.
    /// </returns>
    private bool DetermineArgumentLinkingTarget(
        ArgumentDirections argumentDirections, [NotNull] object arguments,
        [NotNull] PointBinding pointBinding,
        out ArgumentDirections effectiveDirections,
        [CanBeNull] out LinkingTarget? argumentLinkingTarget)
    {
        effectiveDirections = ArgumentDirections.None;
        argumentLinkingTarget = null;

        try
        {
            ArgumentLinkingUtilities.MakeArgumentLinkingTarget(argumentDirections, arguments,
                pointBinding.ArgumentsPathElements, !CaseSensitive, out effectiveDirections, out argumentLinkingTarget);
        }
        catch (MemberLinkingException exception)
        {
            RaiseUpdateFailure(exception, pointBinding);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Executes an operation, either quickly directly, or in a queue.
    /// </summary>
    /// <param name="operation">The operation.</param>
    /// <exception cref="LicensingException">No valid license exists for using this object.</exception>
    /// <seealso cref="ExecuteOperationDirect" />
    [Throws(typeof(LicensingException))]
    private void ExecuteOperation([NotNull] Action operation)
    {
        // Queued operations run on the FIFO executor in arrival order and return to the caller at
        // once, so exceptions and events are not seen by the caller of Read, Write or Subscribe.
        if (QueuedExecution)
            FifoExecution.Queue(operation);
        else
            ExecuteOperationDirect(operation);
    }

    /// <summary>
    /// Executes an operation directly.
    /// </summary>
    /// <param name="operation">The operation.</param>
    /// <exception cref="LicensingException">No valid license exists for using this object.</exception>
    /// <seealso cref="ExecuteOperation" />
    [Throws(typeof(LicensingException))]
    private static void ExecuteOperationDirect([NotNull] Action operation)
    {
        // A thread-static flag is set while this thread reads or writes a binding's target; an
        // operation started from inside that access, such as a property setter that triggers
        // another Read or Write, is dropped instead of recursing into the binder. Queued
        // operations bypass this check because they run from the FIFO queue rather than inside the
        // access.
        if (_accessingCurrentLinkingTarget)
            // There is nothing to do since we are called in an action for LinkingTarget.CurrentValue.
            return;

        operation();
    }

    /// <summary>
    /// Gets the point bindings for the specified binding groups.
    /// </summary>
    /// <param name="bindingGroups">The binding groups.</param>
    /// <returns>
    /// A collection of bindings.
    /// </returns>
    [NotNull]
    private IEnumerable<PointBinding> GetBindingsForGroups([NotNull] IEnumerable<AbstractBindingGroup> bindingGroups)
    {
        return base.GetBindingsForGroups(bindingGroups).Cast<PointBinding>();
    }

    /// <thread-safety>Multithreaded.</thread-safety>
    [Throws(typeof(LicensingException))]
    private void InternalRead([NotNull] IEnumerable<PointBinding> pointBindings)
    {
        Operate(
            pointBindings,
            binding => binding.DoesExecuteOperation(PointBindingOperations.Read),
            binding => binding.ReadParameters,
            point => ReadPointService!.Supports(point.GetType()),
            point => ((IOperatePointService) ReadPointService!).GetArgumentsType(point.GetType()),
            PointReader!,
            ArgumentDirections.Input | ArgumentDirections.Output | ArgumentDirections.Result,
            (actor, operationKey, operationValue) => actor.Read(operationKey.Point, operationKey.Parameters, operationValue.Arguments),
            (point, arguments) => ((IOperatePointService) ReadPointService!).Succeeded(point, arguments)
        );
    }

    /// <thread-safety>Multithreaded.</thread-safety>
    [Throws(typeof(LicensingException))]
    // Let me silence this warning; the next step of refactoring seems not to be worth it:
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
        Justification = "It makes sense to have all the code near.")]
    private void InternalSubscribe(bool active, [NotNull] IEnumerable<PointBinding> pointBindings)
    {
        // Subscribing skips already subscribed bindings and unsubscribing skips unsubscribed ones,
        // so repeated calls do not duplicate or remove handles twice.
        if (active)
        {
            Operate(
                pointBindings,
                binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && !binding.IsSubscribed,
                binding => binding.SubscribeParameters,
                point => SubscribePointService!.Supports(point.GetType()),
                point => ((IOperatePointService) SubscribePointService!).GetArgumentsType(point.GetType()),
                PointSubscriber!,
                ArgumentDirections.Input,
                SubscribePoint,
                null
            );
        }
        else
        {
            Operate(
                pointBindings,
                binding => binding.DoesExecuteOperation(PointBindingOperations.Subscribe) && binding.IsSubscribed,
                binding => binding.SubscribeParameters,
                point => SubscribePointService!.Supports(point.GetType()),
                point => ((IOperatePointService) SubscribePointService!).GetArgumentsType(point.GetType()),
                PointSubscriber!,
                ArgumentDirections.None,
                UnsubscribePoint,
                null
            );
        }
    }

    /// <thread-safety>Multithreaded.</thread-safety>
    [Throws(typeof(LicensingException))]
    private void InternalWrite([NotNull] IEnumerable<PointBinding> pointBindings)
    {
        Operate(
            pointBindings,
            binding => binding.DoesExecuteOperation(PointBindingOperations.Write),
            binding => binding.WriteParameters,
            point => WritePointService!.Supports(point.GetType()),
            point => ((IOperatePointService) WritePointService!).GetArgumentsType(point.GetType()),
            PointWriter!,
            ArgumentDirections.Input | ArgumentDirections.Output | ArgumentDirections.Result,
            (actor, operationKey, operationValue) => actor.Write(operationKey.Point, operationKey.Parameters, operationValue.Arguments),
            (point, arguments) => ((IOperatePointService) WritePointService!).Succeeded(point, arguments)
        );
    }

    /// <summary>
    /// Object invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Called when the <see cref="Connectivity"/> property changes.
    /// </summary>
    /// <param name="oldValue">The old value of the <see cref="Connectivity"/> property.</param>
    private void OnConnectivityChange([CanBeNull] IConnectivity? oldValue)
    {
        if (Connectivity != null)
        {
            // All four services are replaced together so that the Can* properties and the cached
            // actors always match the current connectivity; a service the connectivity lacks
            // becomes null.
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

        // Update the connectivity of all attached bindings.
        AttachedBindings.ForAll(pointBinding => pointBinding.CurrentConnectivity = Connectivity);
    }

    /// <summary>
    /// Makes the binder execute a particular operation between the point service and bindings.
    /// </summary>
    /// <typeparam name="TPointActor">The type of the point actor (<see cref="IPointActor"/>-derived class).</typeparam>
    /// <param name="pointBindings">The point bindings.</param>
    /// <param name="bindingPredicate">Callback that determines whether the operation is performed.</param>
    /// <param name="getParametersFunc">Callback that assembles the parameters grouping part of the operation key.</param>
    /// <param name="supportsPredicate">
    /// Callback that determines whether the point is supported, for the given operation.
    /// </param>
    /// <param name="getArgumentsTypeFunc">Callback that instantiates the input/output/result arguments part of the operation value.</param>
    /// <param name="actor">The point actor to use.</param>
    /// <param name="argumentDirections">The requested argument directions, in the of type <b>ArgumentDirections</b>.</param>
    /// <param name="action">The operation to perform.</param>
    /// <param name="succeededFunc">The callback that determines whether an operation succeeded
    ///   (retrieving of output arguments is skipped when it fails), with two parameters.
    ///   The first parameter is a point object, the second parameter is an argument object.</param>
    /// <exception cref="LicensingException">No valid license exists for using this object.</exception>
    /// <thread-safety>Multithreaded.</thread-safety>
    /// <threadsafety operation="static"/>
    [Throws(typeof(LicensingException))]
    private void Operate<TPointActor>(
        [NotNull] IEnumerable<PointBinding> pointBindings,
        [NotNull] Predicate<PointBinding> bindingPredicate,
        [NotNull] Func<PointBinding, object?> getParametersFunc,
        [NotNull] Predicate<object> supportsPredicate,
        [NotNull] Func<object, Type> getArgumentsTypeFunc,
        [NotNull] TPointActor actor,
        ArgumentDirections argumentDirections,
        [NotNull] Action<TPointActor, OperationKey, OperationValue> action,
        [CanBeNull] Func<object?, object?, bool>? succeededFunc)
        where TPointActor: IPointActor
    {
        // Bindings without a point are dropped silently here, before support is checked, so they
        // raise neither NotSupported nor UpdateFailure.
        var filteredPointBindings = pointBindings
            .Where(binding => binding.Point != null)
            .Where(
                binding => bindingPredicate(binding)
            )
            .ToList();

        // With nothing to do, the reader, writer or subscriber is never asked to freeze, and no
        // events are raised.
        if (filteredPointBindings.Count == 0)
            return;

        var operationDictionary = AssembleOperationDictionary(supportsPredicate,
            getParametersFunc,
            getArgumentsTypeFunc,
            filteredPointBindings);

        CollectInputsAndPrepareOutputsRetrieval(
            argumentDirections,
            succeededFunc,
            operationDictionary,
            out var retrieveOutputActionList);

        // Every operation is attempted even if earlier ones throw; exceptions are collected and
        // only rethrown after outputs have been retrieved, so successful operations still update
        // their targets.
        var exceptionList = ExecuteOperations(operationDictionary, actor, action);

        // Retrieval runs after all operations, in the order the keys were enumerated, because
        // output values exist only once the service has filled the arguments.
        retrieveOutputActionList?.ForEach(retrieveOutputAction => retrieveOutputAction());

        // Rethrown only when at least one operation threw; the exact form is decided by
        // CheckExceptions.
        if (exceptionList != null)
            ExceptionUtilities.CheckExceptions(exceptionList);
    }

    /// <summary>
    /// Executes the operations in the operation dictionary.
    /// </summary>
    /// <typeparam name="TPointActor">The type of the point actor (<see cref="IPointActor"/>-derived class).</typeparam>
    /// <param name="operationDictionary">The operation dictionary.</param>
    /// <param name="actor">The point actor to use.</param>
    /// <param name="action">The operation to perform.</param>
    /// <returns>
    /// A list of exceptions that occurred; or, <b>null</b> (<b>Nothing</b> in Visual Basic), if no exception occurred.
    /// </returns>
    [CanBeNull]
    [ItemNotNull]
    private static List<Exception>? ExecuteOperations<TPointActor>(
        [NotNull] Dictionary<OperationKey, OperationValue> operationDictionary,
        [NotNull] TPointActor actor, [NotNull] Action<TPointActor, OperationKey, OperationValue> action)
        where TPointActor : IPointActor
    {
        List<Exception>? exceptionList = null;

        // The operation count is passed so the actor can decide whether grouping the calls between
        // freeze and thaw is worthwhile.
        actor.OptimizedFreezePerformAndThaw(operationDictionary.Count, () =>
        {
            foreach (var pair in operationDictionary)
            {
                var operationKey = pair.Key;
                var operationValue = pair.Value;
                try
                {
                    action(actor, operationKey, operationValue);
                }
                catch (Exception exception)
                {
                    // The list is created lazily so the common all-success case returns null and
                    // Operate can skip the check.
                    if (exceptionList == null)
                        exceptionList = [];
                    exceptionList.Add(exception);
                }
            }
        });

        return exceptionList;
    }

    /// <summary>
    /// Called each time point changes to inform the user.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="pointChangedEventArgs">The <see cref="PointChangedEventArgs" /> instance containing the event data.</param>
    private void PointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
    {
        // While designing online, notifications arriving faster than DesignFastestUpdateRate are
        // dropped rather than delayed. With the default 500 ms, a change 200 ms after the last
        // applied one is ignored, and one at 600 ms is applied and restarts the interval.
        if (Online && DesignMode)
        {
            var tickCount = _timing.GetTickCount64();
            if (!TickCountUtilities.IsIntervalOver(_lastDesignUpdate, DesignFastestUpdateRate, tickCount))
                return;
            _lastDesignUpdate = tickCount;
        }

        // The state is the OperationValue passed to Subscribe in SubscribePoint, so every binding
        // merged under that key is updated from one notification.
        var operationValue = (OperationValue) ((PointChangedEventArgs<object, object, object>) pointChangedEventArgs).State!;
        SetResultAndOutputArguments(operationValue.Arguments!, operationValue.BindingList,
            (point, arguments) => ((IOperatePointService) SubscribePointService!).Succeeded(point, arguments));
    }

    /// <summary>
    /// Called each time point changes to inform the user.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="pointChangedEventArgs">The <see cref="PointChangedEventArgs" /> instance containing the event data.</param>
    private void PointSubscriberOnPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
    {
        // The handler is routed through Raise instead of being called directly; the subscriber's
        // thread is not assumed here.
        this.Raise(PointChanged, pointChangedEventArgs);
    }

    /// <summary>
    /// Raises the <see cref="NotSupported"/> event for the specified point binding.
    /// </summary>
    /// <param name="pointBinding">The point binding.</param>
    private void RaiseNotSupported([NotNull] PointBinding pointBinding)
    {
        RaiseNotSupported(new PointNotSupportedEventArgs(pointBinding));
    }

    /// <summary>
    /// Notifies registered event handlers of the &lt;NotSupported&gt; event.
    /// </summary>
    /// <param name="pointNotSupportedEventArgs">The event data.</param>
    private void RaiseNotSupported([NotNull] PointNotSupportedEventArgs pointNotSupportedEventArgs)
    {
        NotSupported?.Invoke(this, pointNotSupportedEventArgs);
    }


    /// <summary>
    /// Notifies registered event handlers of the &lt;UpdateFailure&gt; event.
    /// </summary>
    /// <param name="pointUpdateFailureEventArgs">The <see cref="PointUpdateFailureEventArgs" /> instance containing the event data.</param>
    private void RaiseUpdateFailure([NotNull] PointUpdateFailureEventArgs pointUpdateFailureEventArgs)
    {
        UpdateFailure?.Invoke(this, pointUpdateFailureEventArgs);
    }

    /// <summary>
    /// Raises the <see cref="UpdateFailure"/> event for the specified exception and point binding.
    /// </summary>
    /// <param name="exception">The exception that triggered the event.</param>
    /// <param name="pointBinding">The point binding.</param>
    private void RaiseUpdateFailure([NotNull] Exception exception, [NotNull] PointBinding pointBinding)
    {
        RaiseUpdateFailure(new PointUpdateFailureEventArgs(exception, pointBinding));
    }

    /// <summary>
    /// Gets the value from the argument linking target,
    ///   and sets it to the current linking target of the binding.
    /// </summary>
    /// <param name="pointBinding">The point binding.</param>
    /// <param name="argumentLinkingTarget">The argument linking target.</param>
    /// <param name="arguments">The operation arguments.</param>
    /// <param name="succeededFunc">The callback that determines whether an operation succeeded
    ///   (retrieving of output arguments is skipped when it fails), with two parameters.
    ///   The first parameter is a point object, the second parameter is an argument object.</param>
    /// <param name="effectiveDirections">The effective argument directions (e.g. the directions that are both requested and supported by the object).</param>
    /// <returns>
    /// <b>True</b> if the method was successful.
    /// </returns>
    private bool RetrieveResultAndOutput([NotNull] PointBinding pointBinding, [NotNull] LinkingTarget argumentLinkingTarget,
        [NotNull] object arguments, [CanBeNull] Func<object?, object?, bool>? succeededFunc, ArgumentDirections effectiveDirections)
    {
        object? value;

        // If the operation failed and the binding is not to update for the failure, just return.
        if (!pointBinding.UpdateOutputOnFailure &&
            // Never update result arguments for failed operation:
            (effectiveDirections & ArgumentDirections.Result) == 0 &&
            // Update output arguments only if the operation has succeeded:
            !succeededFunc!(pointBinding.Point!, arguments))
            return true;

        var currentLinkingTarget = pointBinding.CurrentLinkingTarget;
        // A binding without a current target has nowhere to put the value; this is treated as
        // success, not as an update failure.
        if (currentLinkingTarget == null)
            return true;

        try
        {
            // The argument value is fetched before the flag is raised and before the target is
            // set, so a binding whose path names the result object itself is read while the
            // arguments are still intact.
            value = argumentLinkingTarget.GetValue(typeof(object)); // do first to allow binding to 'Result'

            // Set only around the write to the target so that change notifications fired by the
            // target cannot start a nested direct operation on this thread.
            _accessingCurrentLinkingTarget = true;
            try
            {
                if (QueuedExecution)
                    Synchronize(() => SetCurrentLinkingTargetValue(currentLinkingTarget, value));
                else
                    SetCurrentLinkingTargetValue(currentLinkingTarget, value);
            }
            finally
            {
                _accessingCurrentLinkingTarget = false;
            }
        }
        catch (TargetAccessException exception)
        {
            RaiseUpdateFailure(exception, pointBinding);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Extracts results and output arguments from an input/output/result object,
    ///   and assigns its values to the linking targets for the bindings.
    /// </summary>
    /// <param name="arguments">The input/output/results object.</param>
    /// <param name="bindings">The bindings.</param>
    /// <param name="succeededFunc">The callback that determines whether an operation succeeded
    ///   (retrieving of output arguments is skipped when it fails), with two parameters.
    ///   The first parameter is a point object, the second parameter is an argument object.</param>
    /// <thread-safety>Multithreaded.</thread-safety>
    private void SetResultAndOutputArguments([NotNull] object arguments,
        [NotNull] IEnumerable<PointBinding> bindings,
        [NotNull] Func<object?, object?, bool> succeededFunc)
    {
        // We need to use the normal "read" evaluation semantics.
        foreach (var binding in bindings)
        {
            if (!DetermineArgumentLinkingTarget(ArgumentDirections.Output | ArgumentDirections.Result, arguments,
                    binding, out var effectiveDirections, out var argumentLinkingTarget))
                return; // We cannot continue because of LinkingTarget path is invalid.

            if (argumentLinkingTarget != null)
                RetrieveResultAndOutput(binding, argumentLinkingTarget, arguments, succeededFunc,
                    effectiveDirections);
        }
    }

    /// <summary>
    /// Subscribes a single point.
    /// </summary>
    /// <param name="pointSubscriber">The point subscriber.</param>
    /// <param name="operationKey">The operation key.</param>
    /// <param name="operationValue">The operation value.</param>
    private void SubscribePoint([NotNull] IPointSubscriber pointSubscriber, OperationKey operationKey,
        OperationValue operationValue)
    {
        // Bindings are marked subscribed before the call; if Subscribe throws, they stay marked
        // while no handle is recorded, and the exception is collected by ExecuteOperations.
        operationValue.BindingList.ForEach(binding => binding.IsSubscribed = true);
        var subscriptionHandle = pointSubscriber.Subscribe(operationValue, operationKey.Point, operationKey.Parameters,
            operationValue.Arguments!);
        // One entry per operation key; SubscriptionCount counts these keys, not bindings. AddNew
        // is used because the subscribe predicate skips already subscribed bindings, so the same
        // key is not expected twice.
        _subscriptionHandleDictionary.AddNew(operationKey, subscriptionHandle);
    }

    /// <summary>
    /// Unsubscribes a single point.
    /// </summary>
    /// <param name="pointSubscriber">The point subscriber.</param>
    /// <param name="operationKey">The operation key.</param>
    /// <param name="operationValue">The operation value.</param>
    private void UnsubscribePoint([NotNull] IPointSubscriber pointSubscriber, OperationKey operationKey,
        OperationValue operationValue)
    {
        operationValue.BindingList.ForEach(binding => binding.IsSubscribed = false);
        // Unsubscribe selects only bindings marked subscribed, so their key is expected to have a
        // recorded handle; the entry is removed before the service call, so a throwing Unsubscribe
        // still lowers SubscriptionCount.
        var subscriptionHandle = _subscriptionHandleDictionary[operationKey];
        _subscriptionHandleDictionary.RemoveExisting(operationKey);
        pointSubscriber.Unsubscribe(subscriptionHandle);
    }

    private bool ShouldSerializeBindingGroups()
    {
        // Keeps an empty collection out of designer-generated code.
        return BindingGroups.Count != 0;
    }

    private void ResetDefaultBindingGroup()
    {
        base.DefaultBindingGroup = CreateDefaultBindingGroup();
    }

    private bool ShouldSerializeDefaultBindingGroup()
    {
        // The default group is serialized only when it differs in value from a freshly created
        // one.
        return !DefaultBindingGroup!.ValueEquals((object) CreateDefaultBindingGroup());
    }

    /// <summary>
    /// A structure for holding binding operation keys.
    /// </summary>
    private readonly struct OperationKey : IEquatable<OperationKey>
    {
        /// <summary>
        /// The parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _parameters;

        /// <summary>
        /// The point.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _point;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationKey"/> struct.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="parameters">The parameters.</param>
        public OperationKey([NotNull] object point, [NotNull] object parameters)
        {
            _point = point;
            _parameters = parameters;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [NotNull]
        public object Parameters => _parameters;

        /// <summary>
        /// Gets the point.
        /// </summary>
        /// <value>
        /// The point.
        /// </value>
        [NotNull]
        public object Point => _point;

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="object" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object? obj)
        {
            if (obj is null) return false;
            // Only a boxed OperationKey can be equal; other types fail before the cast.
            if (obj.GetType() != GetType()) return false;
            var other = (OperationKey) obj;
            return Equals(other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="PointBinderCore.OperationKey" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="PointBinderCore.OperationKey" /> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="PointBinderCore.OperationKey" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals(OperationKey other)
        {
            // Points and parameters are compared with their own Equals, so grouping in the
            // operation dictionary depends on those types overriding value equality.
            return Point.Equals(other.Point) && Parameters.Equals(other.Parameters);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                // 397 is an odd multiplier that spreads the point hash before it is combined with
                // the parameters hash; unchecked lets the product wrap instead of throwing on
                // overflow.
                return (Point.GetHashCode() * 397) ^ Parameters.GetHashCode();
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Point, Parameters);
        }

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }

    /// <summary>
    /// A structure for holding binding operation values.
    /// </summary>
    private readonly struct OperationValue
    {
        /// <summary>
        /// An operation arguments object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _arguments;

        /// <summary>
        /// A list of point bindings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<PointBinding> _bindingList;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationValue" /> struct.
        /// </summary>
        /// <param name="arguments">An operation arguments object.</param>
        public OperationValue([NotNull] object arguments)
        {
            _arguments = arguments;
            _bindingList = [];
        }

        /// <summary>
        /// Gets the associated arguments.
        /// </summary>
        /// <value>
        /// An operation arguments object.
        /// </value>
        [NotNull]
        public object Arguments => _arguments;

        /// <summary>
        /// Gets the list of associated point bindings.
        /// </summary>
        /// <value>
        /// A collection of <see cref="PointBinding"/>s.
        /// </value>
        [NotNull, ItemNotNull]
        public List<PointBinding> BindingList => _bindingList;

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
}
