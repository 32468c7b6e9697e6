/*
 * Lets one component attach a live binding or a binding bag to other components through the
 * designer's extender-property mechanism. It also controls whether those bindings are online. All
 * bindings are gathered in a composed binding bag, and Construct wires that bag to a composite
 * binding provider. Online is the single switch, and its setter raises the change through
 * OnOnlineChanged. OnlineDesign and OnlineRuntime are stored preferences, and DesignMode decides
 * which one drives Online. BeginInit/EndInit hold back provider updates during initialization,
 * then apply the bindings, link the runtime event sources and set Online. Dispose reverses this by
 * going offline and unlinking. Equality, cloning and binary serialization cover the bag, the
 * provider, the event sources and OnlineRuntime.
 */
namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel.Referencing;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;

    #endregion

    /// <summary>
    /// Extends components by giving them live binding capabilities.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>BindingExtender</b> is a component that extends other components by giving them live (two-way)
    /// data binding capabilities.
    /// </para>
    /// <para>
    /// You can bind a property of a component to a value originating from any supported source.
    /// </para>
    /// <para>
    /// The same binding extender object can provide a binding for more than one source component.
    /// However, only one binding per component is supported. This can be overcome by the use of
    /// <see cref="BindingBag"/> objects - a single source component can provide any number of data
    /// values, each accessed by a different property key.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Category("Extender Providers")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designer("BriviNex.BaseLib.Design.BindingExtenderDesigner, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [Description("Extends components by giving them live binding capabilities.")]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.BindingExtenderInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.InheritTesters(false)]
    [ToolboxBitmap(typeof(BindingExtender))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.BindingExtenderToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ProvideProperty("Binding", typeof(IComponent))]
    [ProvideProperty("BindingBag", typeof(IComponent))]
    public sealed partial class BindingExtender : Widget, IExtenderProvider, ISupportInitialize, IValueEquatable
    {
        /// <summary>
        /// Default value of the OnlineDesign property.
        /// </summary>
        public const bool DefaultOnlineDesign = false;
        /// <summary>
        /// Default value of the OnlineRuntime property.
        /// </summary>
        public const bool DefaultOnlineRuntime = false;

        // Guard flag for the binding-exception section. LockBindingExceptions requires it to be
        // false, while OnBindingError and UnlockBindingExceptions require it to be true. Binding
        // errors are therefore only accepted between a lock and its matching unlock, and the lock
        // cannot be nested.
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private bool _bindingExceptionsLock;

        // Excluded from default serialization, yet GetObjectData writes it explicitly under
        // "ComposedBindingBag". Construct sets its BindingProvider to the composite provider.
        // EndInit hands its Bindings to ChangeBindings, and ValueEquals compares it by value
        // rather than by reference.
        [NonSerialized]
        [NotNull]
        private BindingBag _composedBindingBag = new BindingBag();

        [NotNull]
        private readonly List<BindingException> _bindingExceptions = new List<BindingException>();

        // Never reassigned, so the instance that Construct gives to the composed bag stays the
        // same for the extender's lifetime. GetObjectData writes it under
        // "CompositeBindingProvider", and ValueEquals compares it with Equals.
        [NonSerialized]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CompositeBindingProvider _compositeBindingProvider = new CompositeBindingProvider();

        // True only between BeginInit and EndInit. While it is set, OnOnlineChanged skips
        // SetProvidersOnline but still raises OnlineChanged, so listeners hear of every change
        // even before initialization ends.
        private bool _initializing;

        // Records whether the last MakeLinks call outside design mode linked the event sources.
        // This lets a later MakeLinks(false) detach handlers only when they were actually
        // attached.
        private bool _runtimeLinked;

        // Backing store for Online. It changes only through the Online setter, which skips equal
        // values and calls OnOnlineChanged on real changes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;

        // Preference that applies to Online only while DesignMode is true. It is neither written
        // by GetObjectData nor compared in ValueEquals.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineDesign;

        // Preference that applies to Online only while DesignMode is false. Unlike the design-time
        // flag, it is serialized and takes part in value equality.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineRuntime;

        // Kept non-null by the setter's contract. Construct fills it with a fresh EventSource, and
        // MakeLinks attaches OfflineEventHandler to it at runtime.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _offlineEventSource;

        // Kept non-null by the setter's contract. Construct fills it with a fresh EventSource, and
        // MakeLinks attaches OnlineEventHandler to it at runtime.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _onlineEventSource;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingExtender()
        {
            // Sets up both event sources and attaches the composite provider to the composed bag.
            // Every property that requires a non-null value then has one.
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingExtender([NotNull] BindingExtender bindingExtender)
            : base(bindingExtender)
        {
            ContractUtils.RequiresNotNull(bindingExtender, nameof(bindingExtender));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingExtender([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        // Deserialization constructor of the ISerializable pattern, found by the formatter through
        // its signature. It pairs with the keys that GetObjectData writes.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private BindingExtender([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        // Hidden from the property grid and from designer code generation. The contract promises a
        // non-null sequence, which ShouldSerializeBindingProviders relies on when it calls Any
        // without a null check.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public IEnumerable<IBindingProvider> BindingProviders
        {
            [ContractVerification(false)]
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<IBindingProvider>>();
                return default;
            }
        }

        /// <summary>
        /// Gets or sets the collection of all bindings handled by this binding extender.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Contains all bindings handled by this binding extender.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(idempotent: true)]
        public BindingBag ComposedBindingBag
        {
            // ContractVerification(false) turns off static checking of the non-null ensures clause
            // in this getter.
            [ContractVerification(false)]
            get
            {
                ContractUtils.EnsuresNotNullResult<BindingBag>();
                return default;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected here, matching the InvalidValue attribute that declares
                // ArgumentNullException for null. ResetComposedBindingBag goes through this setter
                // with a new empty bag.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets the event source that will place the binding extender into the offline mode when the event is raised.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source puts the binding extender into the offline mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(idempotent: true)]
        public EventSource OfflineEventSource
        {
            // Static contract verification is off for this getter. Its ensures clause still states
            // that callers always receive a non-null source.
            [ContractVerification(false)]
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default;
            }
            set
            {
                // A null source is refused, so code such as MakeLinks and
                // ShouldSerializeOfflineEventSource can dereference the property without checks.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the component will establish links to the data sources.
        /// </summary>
        /// <value>
        /// <c>true</c> to make links to the data sources; <c>false</c> to break any links and work with no data connection.
        /// </value>
        [Browsable(false)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(idempotent: true)]
        public bool Online
        {
            get
            {
                return _online;
            }
            set
            {
                // Repeated assignments of the same value return early, so OnlineChanged fires only
                // on a real transition. For example, false to true calls OnOnlineChanged once, and
                // a second true does nothing.
                if (value == _online)
                    return;

                _online = value;
                OnOnlineChanged();
            }
        }

        /// <summary>
        /// Determines whether the design is made in online mode.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether the design is made in online mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(idempotent: true)]
        public bool OnlineDesign
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get
            {
                return _onlineDesign;
            }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // The preference is stored even outside design mode, so it is kept for later. It
                // reaches Online only when DesignMode is true. For example, OnlineDesign = true at
                // runtime leaves Online unchanged.
                _onlineDesign = value;
                if (DesignMode)
                    Online = _onlineDesign;
            }
        }

        /// <summary>
        /// Gets or sets the event source that will place the binding extended into the online mode when the event is raised.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source puts the binding extender into the online mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(idempotent: true)]
        public EventSource OnlineEventSource
        {
            // Static contract verification is off here. The ensures clause still promises a
            // non-null event source to callers.
            [ContractVerification(false)]
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default;
            }
            set
            {
                // A null source is refused, which keeps MakeLinks and
                // ShouldSerializeOnlineEventSource free of null checks.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Determines whether the binding extender is online when in runtime mode.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [Description("Determines whether the binding extender is online when in runtime mode.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(idempotent: true)]
        public bool OnlineRuntime
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get
            {
                return _onlineRuntime;
            }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // Stored in every mode but applied to Online only outside design mode. In a
                // designer, OnlineRuntime = true is remembered but the extender stays offline.
                _onlineRuntime = value;
                if (!DesignMode)
                    Online = _onlineRuntime;
            }
        }

        // Getter half of the "Binding" property declared with ProvideProperty. The designer calls
        // GetBinding/SetBinding with the extended component, and a null result means that
        // component has no binding.
        [Browsable(false)]
        [Category("Live Binding")]
        [Description("The single binding defined for the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.AbstractBindingEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [CanBeNull]
        public IAbstractBinding GetBinding([NotNull] IComponent component)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
            return default;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RegisterBindingProvider([NotNull] IBindingProvider bindingProvider)
        {
            ContractUtils.RequiresNotNull(bindingProvider, nameof(bindingProvider));
            // A provider that is already online cannot be registered.
            // Contract.Requires<ArgumentException> states this as an ArgumentException
            // precondition.
            Contract.Requires<ArgumentException>(
                !bindingProvider.Online,
                "Binding provider must not be online when registering with the binding extender.");
        }

        // Reset method the designer pairs with the provided "Binding" property for a given
        // component.
        public void ResetBinding([NotNull] IComponent component)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
        }

        // Reset method the designer pairs with the provided "BindingBag" property for a given
        // component.
        public void ResetBindingBag([NotNull] IComponent component)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
        }

        // Setter half of the provided "Binding" property. The component must be non-null, but
        // value may be null.
        [Browsable(false)]
        [Category("Live Binding")]
        [Editor("BriviNex.BaseLib.Design.AbstractBindingEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public void SetBinding([NotNull] IComponent component, [CanBeNull] IAbstractBinding value)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
        }

        // Setter for the provided "BindingBag" property. Unlike SetBinding, both the component and
        // the bag must be non-null.
        [Category("Live Binding")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public void SetBindingBag([NotNull] IComponent component, [NotNull] BindingBag value)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
            ContractUtils.RequiresNotNull(value, nameof(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void UnregisterBindingProvider([NotNull] IBindingProvider bindingProvider)
        {
            ContractUtils.RequiresNotNull(bindingProvider, nameof(bindingProvider));
            // The same offline rule applies as for registration, so a provider cannot be removed
            // while it is online.
            Contract.Requires<ArgumentException>(
                !bindingProvider.Online,
                "Binding provider must not be online when unregistering with the binding extender.");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] BindingExtender other)
        {
            // Null is never equal, and the same reference is equal without comparing members.
            if (other == null)
                return false;

            if (ReferenceEquals(other, this))
                return true;

            // The base state, the composed bag by value and the provider by Equals are all
            // compared. Of the mode flags, only OnlineRuntime is compared, and so are both event
            // sources. Two extenders that differ only in OnlineDesign or in the current Online
            // value therefore count as equal.
            return
                base.ValueEquals(other) &&
                _composedBindingBag.ValueEquals(other._composedBindingBag) &&
                _compositeBindingProvider.Equals(other._compositeBindingProvider) &&
                _onlineRuntime == other._onlineRuntime &&
                OfflineEventSource.Equals(other.OfflineEventSource) &&
                OnlineEventSource.Equals(other.OnlineEventSource);
        }

        /// <summary>
        /// Raised when there is one more binding errors.
        /// </summary>
        [Description("Raised when there is one more binding errors.")]
        [field: NonSerialized]
        public event EventHandler<BindingErrorsEventArgs> BindingErrors;

        /// <summary>
        /// Raised when a binding provider is registered or unregistered.
        /// </summary>
        [Browsable(false)]
        [Description("Raised when a binding provider is registered or unregistered.")]
        [field: NonSerialized]
        public event EventHandler BindingProvidersChanged;

        [Description("Raised when an event linking failure occurs.")]
        [field: NonSerialized]
        public event EventHandler<EventLinkingFailureEventArgs> EventLinkingFailure;

        /// <summary>
        /// Raised when the Online property changes a value.
        /// </summary>
        [Description("Raised when the Online property changes a value.")]
        [field: NonSerialized]
        public event EventHandler OnlineChanged;

        // Cloning goes through DeepClone instead of the base implementation.
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Specifies whether this object can provide own live binding to its extendee.
        /// </summary>
        /// <param name="extendee">Object to receive the extender properties.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public bool CanExtend([NotNull] object extendee)
        {
            // A null extendee fails this precondition before any type test runs.
            PublicNoContract.RequiresNotNull(extendee, nameof(extendee));

            // Binding objects, binding groups, other extenders and binding providers are refused,
            // so the extender never offers Binding properties to the live-binding machinery
            // itself. Any other object yields true.
            var result =
                !(extendee is AbstractBinding) &&
                !(extendee is AbstractBindingGroup) &&
                !(extendee is BindingExtender) &&
                !(extendee is IBindingProvider);
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The info argument must be non-null before any value is written.
            NoContract.RequiresNotNull(info, nameof(info));
            // Base state is written first, and the extender's own entries follow under fixed key
            // names. Those names are what the deserialization constructor must read back.
            base.GetObjectData(info, context);
            info.AddValue("ComposedBindingBag", _composedBindingBag);
            info.AddValue("CompositeBindingProvider", _compositeBindingProvider);
            info.AddValue("OfflineEventSource", OfflineEventSource);
            info.AddValue("OnlineEventSource", OnlineEventSource);
            // Only OnlineRuntime is written. OnlineDesign and the current Online value are not
            // saved.
            info.AddValue("OnlineRuntime", OnlineRuntime);
        }

        public void BeginInit()
        {
            // A second BeginInit before EndInit is ignored instead of counted. One EndInit
            // therefore ends any number of nested BeginInit calls.
            if (_initializing)
                return;

            _initializing = true;
        }

        public void EndInit()
        {
            // EndInit without a matching BeginInit does nothing, so bindings and links are not
            // applied twice.
            if (!_initializing)
                return;

            // The flag is cleared before the steps below, so any Online change from here on passes
            // through OnOnlineChanged to SetProvidersOnline.
            _initializing = false;

            // Treats the change as going from no bindings to the bag's full set. Every binding
            // gathered during initialization is therefore handed to ChangeBindings at once.
            ChangeBindings(new IAbstractBinding[0], _composedBindingBag.Bindings);
            // Event-source links are made after the bindings. MakeLinks does nothing in design
            // mode.
            MakeLinks(true);
            // Picks the stored preference for the current mode. The Online setter acts only if
            // this differs from the current value.
            Online = DesignMode ? OnlineDesign : OnlineRuntime;
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Only an exact runtime type match reaches the typed comparison. Because the class is
            // sealed, that means another BindingExtender.
            if (other.GetType() != GetType())
                return false;

            return ValueEquals((BindingExtender)other);
        }

        protected override void Dispose(bool disposing)
        {
            // Going offline first lets OnlineChanged and, outside initialization,
            // SetProvidersOnline(false) run while the event sources are still linked. Unlinking
            // and base disposal come after.
            Online = false;
            // Detaches the runtime handlers only if MakeLinks had attached them, as tracked by
            // _runtimeLinked.
            MakeLinks(false);
            base.Dispose(disposing);
        }

        private void BreakBinding([NotNull] IAbstractBinding binding)
        {
            ContractUtils.RequiresNotNull(binding, nameof(binding));
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private BindingExtender DeepClone()
        {
            // The contract promises callers of Clone a non-null copy.
            ContractUtils.EnsuresNotNullResult<BindingExtender>();
            return default;
        }

        private void Construct()
        {
            // The sources are reset through their setters, so the non-null contract is checked.
            // The composed bag is then bound to the composite provider that serialization and
            // equality also use.
            ResetOfflineEventSource();
            ResetOnlineEventSource();
            _composedBindingBag.BindingProvider = _compositeBindingProvider;
        }

        private void LockBindingExceptions()
        {
            // Not reentrant: locking while the lock is already held breaks the precondition.
            Contract.Requires<InvalidOperationException>(!_bindingExceptionsLock);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void LinkEventSource(bool link, [NotNull] EventSource eventSource, [NotNull] EventHandler eventHandler)
        {
            ContractUtils.RequiresNotNull(eventSource, nameof(eventSource));
            ContractUtils.RequiresNotNull(eventHandler, nameof(eventHandler));
            // The link flag chooses between attaching and detaching. The handler must be a
            // delegate with a target method.
            Contract.Requires<ArgumentException>(
                eventHandler.Method != null,
                "Event handler method must not be null when binding extender links an event source.");
        }

        private void MakeBinding([NotNull] IAbstractBinding binding)
        {
            ContractUtils.RequiresNotNull(binding, nameof(binding));
        }

        private void MakeLinks(bool make)
        {
            // In design mode no handlers are linked and _runtimeLinked stays as it was.
            if (DesignMode)
                return;

            // Linking always proceeds, but unlinking only happens if links were made. Dispose
            // without a prior EndInit calls MakeLinks(false) with _runtimeLinked false, skips both
            // calls and leaves the flag false. After a runtime EndInit, Dispose detaches both
            // handlers and clears the flag.
            if (make || _runtimeLinked)
            {
                LinkEventSource(make, OnlineEventSource, OnlineEventHandler);
                LinkEventSource(make, OfflineEventSource, OfflineEventHandler);
            }
            // Records the last request, which the next MakeLinks(false) uses to decide whether
            // there is anything to detach.
            _runtimeLinked = make;
        }

        private void OnBindingError([NotNull] BindingException bindingException)
        {
            ContractUtils.RequiresNotNull(bindingException, nameof(bindingException));
            // Binding errors are only accepted while the exception lock is held.
            Contract.Requires<InvalidOperationException>(_bindingExceptionsLock);
        }

        // Attached by MakeLinks to OnlineEventSource. Its signature matches EventHandler so that
        // LinkEventSource can take it as a delegate.
        private void OnlineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        private void UnlockBindingExceptions()
        {
            // Unlocking requires the lock to be held, so lock and unlock calls must alternate.
            Contract.Requires<InvalidOperationException>(_bindingExceptionsLock);
        }

        // The event arguments must be non-null.
        private void RaiseBindingErrors([NotNull] BindingErrorsEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void RaiseBindingProvidersChanged([NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        // Attached by MakeLinks to OfflineEventSource as the counterpart of OnlineEventHandler.
        private void OfflineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void RaiseEventLinkingFailure([NotNull] EventLinkingFailureEventArgs eventLinkingFailureEventArgs)
        {
            ContractUtils.RequiresNotNull(eventLinkingFailureEventArgs, nameof(eventLinkingFailureEventArgs));
        }

        private void OnOnlineChanged()
        {
            // During initialization the providers are left alone. EndInit clears the flag before
            // it sets Online, so later changes reach them.
            if (!_initializing)
                SetProvidersOnline(Online);

            // Raised whether or not initialization is in progress.
            RaiseOnlineChanged(new EventArgs());
        }

        private void RaiseOnlineChanged([NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void SanitizeBindingBag([NotNull] BindingBag bindingBag)
        {
            ContractUtils.RequiresNotNull(bindingBag, nameof(bindingBag));
        }

        private void ResetComposedBindingBag()
        {
            // Going through the property setter means the new bag passes the non-null contract.
            ComposedBindingBag = new BindingBag();
        }

        private void ResetOfflineEventSource()
        {
            // Fresh source assigned through the setter, so the non-null contract holds from
            // construction on.
            OfflineEventSource = new EventSource();
        }

        private void ResetOnlineEventSource()
        {
            OnlineEventSource = new EventSource();
        }

        // ShouldSerialize method for the provided "Binding" property. It takes the extended
        // component and is found by name through reflection, which UsedImplicitly marks.
        [UsedImplicitly]
        private bool ShouldSerializeBinding([NotNull] IComponent component)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
            return default;
        }

        // Per-component ShouldSerialize for the provided "BindingBag" property, also found by
        // reflection.
        [UsedImplicitly]
        private bool ShouldSerializeBindingBag([NotNull] IComponent component)
        {
            ContractUtils.RequiresNotNull(component, nameof(component));
            return default;
        }

        private bool ShouldSerializeBindingProviders()
        {
            // Providers are serialized only when at least one exists.
            return BindingProviders.Any();
        }

        private bool ShouldSerializeBindingTypes()
        {
            // Binding types are serialized only when at least one exists.
            return BindingTypes.Any();
        }

        private bool ShouldSerializeComposedBindingBag()
        {
            // An empty composed bag is not written by the designer.
            return !ComposedBindingBag.IsEmpty;
        }

        private bool ShouldSerializeOfflineEventSource()
        {
            // A source whose IsNull is true is left out of designer serialization.
            return !OfflineEventSource.IsNull;
        }

        private bool ShouldSerializeOnlineEventSource()
        {
            // Same rule for the online source: nothing is written while IsNull is true.
            return !OnlineEventSource.IsNull;
        }
    }
}
