/*
 * Holds every live binding for the components it extends in one composed bag, hands each binding
 * to a composite of registered binding providers to be bound or unbound, and switches an online
 * state that is pushed to those providers. Per-component getters and setters filter or rewrite the
 * composed bag by reference on each binding's target component, and keep the hosting container's
 * binding components in step. While initializing, bindings are only stored. EndInit then binds
 * them all, links the online and offline event sources, and settles the online state. Binding
 * errors raised during a batch are collected and reported as one BindingErrors event when the
 * batch ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;


namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// The core part of the BindingExtender object.
    /// </summary>
    #region Component Designer Attributes

    [Description("The core part of the BindingExtender object.")]
    [DisplayName("Binding Extender Core")]
    [CLSCompliant(true), Serializable]
    [ComVisible(false)]

    #endregion
    public class BindingExtenderCore : Widget, IExtenderProvider, ISupportInitialize, IValueEquatable
    {
        /// <summary>
        /// The OnlineDesign default value.
        /// </summary>
        public const bool DefaultOnlineDesign = false;

        /// <summary>
        /// The OnlineRuntime default value.
        /// </summary>
        public const bool DefaultOnlineRuntime = false;

        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _bindingExceptionsLock;

        /// <summary>
        /// Every binding for every target component. Its BindingProvider is kept pointing at the
        /// composite below, and the setters reject bags that name another provider.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        private BindingBag _composedBindingBag = new BindingBag();

        /// <summary>
        /// The registered providers. Bind, Unbind and IsBound go through it, and enumerating it
        /// yields the providers themselves.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CompositeBindingProvider _compositeBindingProvider = new CompositeBindingProvider();

        /// <summary>
        /// Set between BeginInit and EndInit. While set, bindings are stored unbound and uncloned,
        /// sanitizing is skipped, and Online changes are not pushed to providers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;

        /// <summary>
        /// Cleared when a batch starts and reported when it ends, so each BindingErrors event
        /// carries only that batch's failures.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly List<BindingException> _bindingExceptions = new List<BindingException>();

        /// <summary>
        /// Records whether the event-source handlers were linked at runtime, so MakeLinks(false)
        /// unlinks only what MakeLinks(true) linked.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _runtimeLinked;

        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;

        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineDesign;

        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineRuntime;

        /// <summary>
        /// When this source's event fires at runtime, OfflineEventHandler sets Online to false. The
        /// setter and Construct keep it non-null.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _offlineEventSource;

        /// <summary>
        /// When this source's event fires at runtime, OnlineEventHandler sets Online to true.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _onlineEventSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingExtenderCore"/> class.
        /// </summary>
        protected BindingExtenderCore()
        {
            // The field initializer has already created the bag; Construct gives it the composite
            // provider and creates empty event sources.
            Construct();
        }

        /// <summary>
        /// Copy constructor used by DeepClone. The bag and the event sources are cloned, but the
        /// same provider instances are registered in the new composite.
        /// </summary>
        protected BindingExtenderCore([NotNull] BindingExtenderCore bindingExtender)
            : base(bindingExtender.PassThroughNonNull(nameof(bindingExtender)))
        {
            // The cloned bag is re-pointed at this instance's own composite, so its bindings
            // dispatch to the clone's providers and pass the provider checks in the setters.
            _composedBindingBag = bindingExtender.ComposedBindingBag.TypedClone();
            _composedBindingBag.BindingProvider = _compositeBindingProvider;

            foreach (var bindingProvider in bindingExtender.BindingProviders)
            {
                _compositeBindingProvider.Add(bindingProvider);
            }

            _offlineEventSource = bindingExtender.OfflineEventSource.TypedClone();
            _onlineEventSource = bindingExtender.OnlineEventSource.TypedClone();
            // Goes through the property, so outside design mode Online follows it. Because the
            // copy is not initializing, a change is also pushed to the providers just added.
            OnlineRuntime = bindingExtender.OnlineRuntime;
        }

        /// <summary>
        /// After Construct, the extender adds itself to the container. The container-aware branches
        /// in the bag setters and in sanitizing act only when Container is non-null.
        /// </summary>
        protected BindingExtenderCore([NotNull] IContainer container)
        {
            container.RequiresNotNull(nameof(container));

            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Reads back the five values written by GetObjectData under the same keys. Construct is
        /// not called because the bag, the provider and both event sources come from the stream.
        /// </summary>
        protected BindingExtenderCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
            _composedBindingBag = info.GetObjectNotNull<BindingBag>("ComposedBindingBag");
            _compositeBindingProvider = info.GetObjectNotNull<CompositeBindingProvider>("CompositeBindingProvider");
            _offlineEventSource = info.GetObjectNotNull<EventSource>("OfflineEventSource");
            _onlineEventSource = info.GetObjectNotNull<EventSource>("OnlineEventSource");
            OnlineRuntime = info.GetBoolean("OnlineRuntime");
        }

        // ReSharper disable once ConvertToAutoProperty
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public IEnumerable<IBindingProvider> BindingProviders => _compositeBindingProvider;

        /// <summary>
        /// Reported by the composite from its registered providers. A binding is made or broken
        /// only when its exact runtime type appears here.
        /// </summary>
        [Description("The types of bindings provided by this extender, as given by the binders that are registered with it.")]
        [DisplayName("Binding Types")]
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public IEnumerable<Type> BindingTypes => _compositeBindingProvider.GetBindingTypes();

        /// <summary>
        /// Each read sanitizes first, so simply reading this property can drop bindings and remove
        /// their components from the container.
        /// </summary>
        [Description("Contains all bindings handled by this binding extender.")]
        [DisplayName("Composed Binding Bag")]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingBag ComposedBindingBag
        {
            get
            {
                SanitizeBindingBag(_composedBindingBag);

                return _composedBindingBag;
            }
            set
            {
                value.RequiresNotNull(nameof(value));
                // A bag with no provider is accepted and adopted; a bag tied to any other provider
                // instance is refused.
                if (value.BindingProvider != null && !ReferenceEquals(value.BindingProvider, _compositeBindingProvider))
                    throw new ArgumentException("Invalid binding provider of the composed binding bag.")
                        .SetErrorId("BriviNex.{1A694F26}");

                // Reassigning the current bag does nothing, including no container cleanup.
                if (ReferenceEquals(value, _composedBindingBag))
                    return;

                BindingBag composedBindingBag = value;
                if (composedBindingBag.BindingProvider == null)
                    composedBindingBag.BindingProvider = _compositeBindingProvider;

                // Unbinds bindings missing from the new bag and binds the added ones. Unlike
                // SetBindingBag, this runs even while initializing.
                ChangeBindings(_composedBindingBag.Bindings, value.Bindings);

                // Remove from the container components that are no longer in the value object (have been replaced with new components)

                if (Container != null)
                {
                    // A binding that is itself a component and is no longer in the new bag,
                    // compared by reference, is removed from the container so it does not linger
                    // in the designer.
                    foreach (var oldAbstractBinding in _composedBindingBag.Bindings)
                    {
                        if (oldAbstractBinding is IComponent oldComponent && !value.Bindings.ContainsReference(oldAbstractBinding))
                            Container.Remove(oldComponent);
                    }
                }

                // Replaced first and then sanitized, so bindings whose target is not in the
                // container are dropped from the new bag too.
                _composedBindingBag = value;

                SanitizeBindingBag(_composedBindingBag);
            }
        }

        /// <summary>
        /// Provides a component model object to describe the offline event
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source puts the binding extender into the offline mode.")]
        [DisplayName("Offline Event Source")]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EventSource OfflineEventSource
        {
            get => _offlineEventSource;
            set
            {
                // Only stores the source; its event is hooked up by MakeLinks.
                value.RequiresNotNull(nameof(value));

                _offlineEventSource = value;
            }
        }

        [Testing.PropertyBehavior(true)]
        [DefaultValue(DefaultOnlineRuntime)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Online
        {
            get => _online;
            set
            {
                // The equality guard keeps repeated event firings or property sets from raising
                // OnlineChanged or touching providers again.
                if (value == _online)
                    return;

                _online = value;
                OnOnlineChanged();
            }
        }

        [Description("Indicates whether the design is made in online mode.")]
        [DisplayName("Online Design")]
        [Testing.PropertyBehavior(true)]
        [DefaultValue(DefaultOnlineDesign)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineDesign
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get => _onlineDesign;
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // Always stored, but applied to Online only in design mode. EndInit reads it again
                // when it settles the state.
                _onlineDesign = value;
                if (DesignMode)
                    Online = _onlineDesign;
            }
        }

        /// <summary>
        /// Provides a component model object to describe the online event
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source puts the binding extender into the online mode.")]
        [DisplayName("Online Event Source")]
        [Testing.PropertyBehavior(true)]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EventSource OnlineEventSource
        {
            get
            {
                return _onlineEventSource;
            }
            set
            {
                // Same rule as the offline source: null is refused and linking is left to
                // MakeLinks.
                value.RequiresNotNull(nameof(value));

                _onlineEventSource = value;
            }
        }

        [Description("Determines whether the binding extender is online when in runtime mode.")]
        [Testing.PropertyBehavior(true)]
        [DefaultValue(DefaultOnlineRuntime)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineRuntime
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get => _onlineRuntime;
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // The runtime counterpart of OnlineDesign. It is applied to Online only outside
                // design mode and is the value serialized.
                _onlineRuntime = value;
                if (!DesignMode)
                    Online = _onlineRuntime;
            }
        }

        /// <summary>
        /// Builds the component's bag and reduces it with SoloElementOrDefault.
        /// ShouldSerializeBinding treats a null result as having nothing to serialize.
        /// </summary>
        [Category("Live Binding")]
        [Description("The single binding defined for the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Forms.Design.AbstractBindingEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(false)]
        [CanBeNull]
        public IAbstractBinding GetBinding([NotNull] IComponent component)
        {
            component.RequiresNotNull(nameof(component));

            return GetBindingBag(component).Bindings.SoloElementOrDefault();
        }

        /// <summary>
        /// Filters the composed bag by reference on each binding's ValueTarget.TargetComponent. The
        /// returned bag is a new object that shares the binding instances; to change a component's
        /// bindings, call SetBindingBag.
        /// </summary>
        [Category("Live Binding")]
        [Description("The bindings defined for the component.")]
        [NotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        public BindingBag GetBindingBag([NotNull] IComponent component)
        {
            component.RequiresNotNull(nameof(component));

            List<IAbstractBinding> bindingList = new List<IAbstractBinding>();

            foreach (var binding in ComposedBindingBag.Bindings)
            {
                if (ReferenceEquals(binding.ValueTarget.TargetComponent, component))
                {
                    bindingList.Add(binding);
                }
            }

            return new BindingBag(ComposedBindingBag.BindingProvider, bindingList.ToArray());
        }

        /// <summary>
        /// Precondition: the provider is offline. It is added and announced first. Outside
        /// initialization, existing bindings of its types are then bound in one error batch, and
        /// only after that is the provider's online state matched to the extender's.
        /// </summary>
        public void RegisterBindingProvider([NotNull] IBindingProvider bindingProvider)
        {
            bindingProvider.RequiresNotNull(nameof(bindingProvider));
            Always.Requires(!bindingProvider.Online, Resource1.BindingExtender_RegisterBindingProvider_Binding_provider_must_not_be_online_when_registering_with_the_binding_extender_);

            _compositeBindingProvider.Add(bindingProvider);
            RaiseBindingProvidersChanged(EventArgs.Empty);

            if (!_initializing)
            {
                LockBindingExceptions();
                try
                {
                    var bindingTypes = bindingProvider.GetBindingTypes().ToArray();

                    foreach (var binding in _composedBindingBag.Bindings)
                    {
                        // Types are matched by reference on the exact runtime type. A subclass of
                        // a listed binding type is skipped unless the subclass is listed itself.
                        if (!bindingTypes.ContainsReference(binding.GetType()))
                            continue;

                        MakeBinding(binding);
                    }
                }
                finally
                {
                    UnlockBindingExceptions();
                }

            }

            // Set last, so the bindings are made while the provider is still offline.
            bindingProvider.Online = Online;
        }

        /// <summary>
        /// Passing null to SetBinding becomes an empty bag, so every binding of the component is
        /// removed, not just one.
        /// </summary>
        public void ResetBinding([NotNull] IComponent component)
        {
            component.RequiresNotNull(nameof(component));

            SetBinding(component, null);
        }

        /// <summary>
        /// Has the same effect as ResetBinding: the component ends up with no bindings.
        /// </summary>
        public void ResetBindingBag([NotNull] IComponent component)
        {
            component.RequiresNotNull(nameof(component));

            SetBindingBag(component, new BindingBag());
        }

        [Category("Live Binding")]
        [Browsable(false)]
        [Editor("BriviNex.BaseLib.Forms.Design.AbstractBindingEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public void SetBinding([NotNull] IComponent component, [CanBeNull] IAbstractBinding value)
        {
            component.RequiresNotNull(nameof(component));

            // We are creating a new BindingBag to accommodate possible "null" value (a "null" value is treated as a 0-element array).
            BindingBag bindingBag = (value == null) ? new BindingBag() : new BindingBag(value);

            SetBindingBag(component, bindingBag);
        }

        /// <summary>
        /// Replaces only the given component's bindings in the composed bag and leaves the other
        /// components' bindings as they are.
        /// </summary>
        [Category("Live Binding")]
        [Annotations.Throws(typeof(ArgumentException))]
        [Annotations.Throws(typeof(ArgumentNullException))]
        public void SetBindingBag([NotNull] IComponent component, [NotNull] BindingBag value)
        {
            component.RequiresNotNull(nameof(component));
            value.RequiresNotNull(nameof(value));
            // As in the ComposedBindingBag setter, a bag with no provider is allowed and one tied
            // to another provider is refused.
            if (value.BindingProvider != null && !ReferenceEquals(value.BindingProvider, _compositeBindingProvider))
                throw new ArgumentException("Invalid binding provider of the binding bag.")
                    .SetErrorId("BriviNex.{38AAD4EA}");

            // Splits the current bindings into those of this component, which are being replaced,
            // and those of others, which are kept.
            List<IAbstractBinding> oldBindingList = new List<IAbstractBinding>();
            List<IAbstractBinding> componentOldBindingList = new List<IAbstractBinding>();

            foreach (IAbstractBinding binding in ComposedBindingBag.Bindings)
            {
                if (ReferenceEquals(binding.ValueTarget.TargetComponent, component))
                {
                    componentOldBindingList.Add(binding);
                }
                else
                {
                    oldBindingList.Add(binding);
                }
            }

            // Remove the old component's components from the container

            if (Container != null)
            {
                // Old bindings of this component that are components and absent from the new bag,
                // by reference, are removed from the container.
                foreach (var oldAbstractBinding in componentOldBindingList)
                {
                    if (oldAbstractBinding is IComponent oldComponent && !value.Bindings.ContainsReference(oldAbstractBinding))
                        Container.Remove(oldComponent);
                }
            }

            // Each new binding is used as is, reused as a container component, or cloned, in that
            // order of preference.
            List<IAbstractBinding> newBindingList = new List<IAbstractBinding>();
            foreach (var newBinding in value.Bindings)
            {
                // ContainsReference compares identity, so a distinct but equal binding goes on to
                // the later cases.
                if (_initializing || componentOldBindingList.ContainsReference(newBinding))
                {
                    // Either this is for initialization, or we are setting the same-component old binding back:
                    // No "cloning" of the binding object is necessary
                    newBindingList.Add(newBinding);

                    // Set the target if needed
                    var valueTarget = newBinding.ValueTarget;
                    // Only an empty target is filled in; a binding that already names a component
                    // keeps it.
                    if (valueTarget.TargetComponent == null)
                        valueTarget.TargetComponent = component;
                    continue;
                }

                // Is the newBinding a component that is already in the container?
                if (newBinding is Component newBindingComponent && Container?.Components != null && Container.Components.Cast<IComponent>().ContainsReference(newBindingComponent))
                {
                    // The new binding component is already in the container:
                    // We allow non-cloning in this case only if the component is unused or already used by the same target component.
                    if (newBinding.ValueTarget.TargetComponent == null || ReferenceEquals(newBinding.ValueTarget.TargetComponent, component))
                    {
                        // No "cloning" of the binding object is necessary
                        var valueTarget = newBinding.ValueTarget;
                        // Here the target is either empty or already this component, so filling an
                        // empty one is all that is needed.
                        if (valueTarget.TargetComponent == null)
                            valueTarget.TargetComponent = component;
                        newBindingList.Add(newBinding);

                        continue;
                    }
                }

                // In all other cases a clone is used, so the instance the caller passed, which may
                // serve another component, is not retargeted.
                IAbstractBinding newClonedBinding = newBinding.WeakClone();
                newClonedBinding.ValueTarget.TargetComponent = component;   // Note: this must be done before adding to the container (Properties[] need to be unique).
                newBindingList.Add(newClonedBinding);

                // If possible, add the binding to the container
                if (Container != null && newClonedBinding is IComponent newComponent)
                {
                    // Keep the original name, if not taken
                    string siteName = (newBinding as IComponent)?.Site?.Name;
                    // The original site name is kept only if no component in the container already
                    // has it. Otherwise the clone is added without a name.
                    if (siteName != null && Container.Components != null && Container.Components.Cast<IComponent>().Any(c => string.Equals(c?.Site?.Name, siteName)))
                        siteName = null;

                    if (siteName == null)
                        Container.Add(newComponent);
                    else
                        Container.Add(newComponent, siteName);
                }
            }

            // Other components' bindings come first and this component's follow. For example,
            // composed [A1, B1, A2] with A replaced by [A3] becomes [B1, A3].
            var newBindings = oldBindingList.Concat(newBindingList).ToArray();

            // While initializing nothing is bound here; EndInit binds the whole bag at once.
            if (!_initializing)
                ChangeBindings(_composedBindingBag.Bindings, newBindings);

            // The existing bag's Bindings are replaced rather than the bag itself, so its provider
            // link stays and no sanitizing runs.
            _composedBindingBag.Bindings = newBindings;
        }

        /// <summary>
        /// Precondition: the provider is offline. Its bindings are broken in one error batch before
        /// it is removed from the composite, so the composite still holds it when Unbind is called.
        /// </summary>
        public void UnregisterBindingProvider([NotNull] IBindingProvider bindingProvider)
        {
            bindingProvider.RequiresNotNull(nameof(bindingProvider));
            Always.Requires(!bindingProvider.Online, Resource1.BindingExtender_UnregisterBindingProvider_Binding_provider_must_not_be_online_when_unregistering_with_the_binding_extender_);

            bindingProvider.Online = false;

            if (!_initializing)
            {
                LockBindingExceptions();
                try
                {
                    var bindingTypes = bindingProvider.GetBindingTypes().ToArray();

                    foreach (var binding in _composedBindingBag.Bindings)
                    {
                        if (!bindingTypes.ContainsReference(binding.GetType()))
                            continue;

                        BreakBinding(binding);
                    }
                }
                finally
                {
                    UnlockBindingExceptions();
                }
            }

            _compositeBindingProvider.Remove(bindingProvider);
            RaiseBindingProvidersChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Compares the base state, the bag by value, the composite, OnlineRuntime and both event
        /// sources. The current Online and OnlineDesign values are not compared.
        /// </summary>
        public bool ValueEquals([CanBeNull] BindingExtenderCore other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(other, this))
                return true;

            return base.ValueEquals(other)
                && _composedBindingBag.ValueEquals(other._composedBindingBag)
                && _compositeBindingProvider.Equals(other._compositeBindingProvider)
                && _onlineRuntime == other._onlineRuntime
                && OfflineEventSource.Equals(other.OfflineEventSource)
                && OnlineEventSource.Equals(other.OnlineEventSource);
        }

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a clone of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Delegates to the copy constructor, so the clone has its own bag and event sources
            // but shares the provider instances.
            return DeepClone();
        }

        #endregion

        #region Implementation of IExtenderProvider

        /// <summary>
        /// Binding properties are offered on any object except bindings, binding groups, extenders
        /// and providers.
        /// </summary>
        public bool CanExtend([NotNull] object extendee)
        {
            extendee.RequiresNotNull(nameof(extendee));

            return ((extendee is AbstractBinding) == false)
                && ((extendee is AbstractBindingGroup) == false)
                && ((extendee is BindingExtenderCore) == false)
                && ((extendee is IBindingProvider) == false)
                ;
        }

        #endregion

        #region Implementation of ISerializable

        /// <summary>
        /// The keys must match those read by the deserialization constructor. Only OnlineRuntime is
        /// stored of the three online flags.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.RequiresNotNull(nameof(info));

            base.GetObjectData(info, context);

            info.AddValue("ComposedBindingBag", _composedBindingBag);
            info.AddValue("CompositeBindingProvider", _compositeBindingProvider);
            info.AddValue("OfflineEventSource", OfflineEventSource);
            info.AddValue("OnlineEventSource", OnlineEventSource);
            info.AddValue("OnlineRuntime", OnlineRuntime);
        }

        #endregion

        #region Implementation of ISupportInitialize

        /// <summary>
        /// Not counted: repeated BeginInit calls are ignored, and a single EndInit ends
        /// initialization.
        /// </summary>
        public void BeginInit()
        {
            if (_initializing)
                return;

            _initializing = true;
        }

        /// <summary>
        /// The flag is cleared first, so the steps below run as they would at normal run time.
        /// </summary>
        public void EndInit()
        {
            if (!_initializing)
                return;

            _initializing = false;

            // With an empty old list, every stored binding of a known type is treated as new and
            // bound in one error batch.
            ChangeBindings(Array.Empty<IAbstractBinding>(), _composedBindingBag.Bindings);

            // Runtime event handlers are linked only now, after the deserialized event sources
            // have been assigned.
            MakeLinks(true);

            // Finalize Online state explicitly
            Online = DesignMode ? OnlineDesign : OnlineRuntime;
            // Pushed explicitly because the Online setter does nothing when the value is
            // unchanged. For example, if OnlineRuntime already set Online to true during
            // initialization, when the push was skipped, the providers would otherwise never be
            // told.
            SetProvidersOnline(Online);
        }

        #endregion

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <returns>true if <c>obj</c> and this instance are the same type and represent the same value; otherwise, false. </returns>
        /// <param name="other">An object to compare to this instance. </param><filterpriority>2</filterpriority>
        public bool ValueEquals(object other)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a
            // base-class instance.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            if (other.GetType() != GetType())
                return false;
            return ValueEquals((BindingExtenderCore) other);
        }

        /// <summary>
        /// Occurs when there is one more binding errors.
        /// </summary>
        [Description("Raised when there is one more binding errors.")]
        [DisplayName("Binding Errors")]
        [field: NonSerialized]
        public event EventHandler<BindingErrorsEventArgs> BindingErrors;

        /// <summary>
        /// Occurs when a binding provider is registered or unregistered.
        /// </summary>
        [Description("Raised when a binding provider is registered or unregistered.")]
        [Browsable(false)]  // To exclude from the Visual Studio Properties window
        [field: NonSerialized]
        public event EventHandler BindingProvidersChanged;

        /// <summary>
        /// Occurs when an event linking failure occurs.
        /// </summary>
        [Description("Raised when an event linking failure occurs.")]
        [DisplayName("Event Linking Failure")]
        [field: NonSerialized]
        public event EventHandler<EventLinkingFailureEventArgs> EventLinkingFailure;

        /// <summary>
        /// Occurs when the Online property changes a value.
        /// </summary>
        [Description("Raised when the Online property changes a value.")]
        [DisplayName("Online Changed")]
        [field: NonSerialized]
        public event EventHandler OnlineChanged;

        #region Partial Interface : AbstractComponent

        /// <summary>
        /// Goes offline first, which pushes false to the providers unless initializing, then
        /// unlinks runtime event handlers before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Online = false;

            MakeLinks(false);

            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        // Does not call IBindingProvider::Unbind method if the binding is not bound.
        private void BreakBinding([NotNull] IAbstractBinding binding)
        {
            // Failures are not thrown but added to the current error batch. Every caller runs
            // inside LockBindingExceptions and UnlockBindingExceptions.
            if (!_compositeBindingProvider.IsBound(binding))
                return;

            try
            {
                _compositeBindingProvider.Unbind(binding);
            }
            catch (BindingException bindingException)
            {
                OnBindingError(bindingException);
            }
        }

        /// <summary>
        /// Diffs the two lists with Enumerable.Except. For example, old [A, B] and new [B, C]
        /// unbind A and bind C, leaving B untouched. Bindings whose type no provider reports are
        /// skipped.
        /// </summary>
        private void ChangeBindings([NotNull, ItemNotNull] IAbstractBinding[] oldBindings, [NotNull, ItemNotNull] IAbstractBinding[] newBindings)
        {
            LockBindingExceptions();
            try
            {
                var bindingTypes = _compositeBindingProvider.GetBindingTypes().ToArray();

                foreach (var binding in oldBindings.Except(newBindings))
                {
                    if (!bindingTypes.ContainsReference(binding.GetType()))
                        continue;

                    BreakBinding(binding);
                }

                foreach (var binding in newBindings.Except(oldBindings))
                {
                    if (!bindingTypes.ContainsReference(binding.GetType()))
                        continue;

                    MakeBinding(binding);
                }
            }
            finally
            {
                UnlockBindingExceptions();
            }
        }

        /// <summary>
        /// Returned typed so the copy constructor's result can be used without a cast.
        /// </summary>
        [NotNull]
        private BindingExtenderCore DeepClone()
        {
            return new BindingExtenderCore(this);
        }

        /// <summary>
        /// Goes through the property setters, so both event sources start as fresh non-null
        /// objects.
        /// </summary>
        private void Construct()
        {
            ResetOfflineEventSource();
            ResetOnlineEventSource();

            _composedBindingBag.BindingProvider = _compositeBindingProvider;
        }

        /// <summary>
        /// Starts a new error batch by discarding any errors left from an earlier one.
        /// </summary>
        private void LockBindingExceptions()
        {
            _bindingExceptionsLock = true;

            _bindingExceptions.Clear();
        }

        /// <summary>
        /// A linking failure is reported through EventLinkingFailure instead of being thrown, so a
        /// failure on one source does not stop the other source from being linked.
        /// </summary>
        private void LinkEventSource(bool link, [NotNull] EventSource eventSource, [NotNull] EventHandler eventHandler)
        {
            try
            {
                eventSource.Link(link, eventHandler);
            }
            catch (MemberLinkingException eventLinkingException)
            {
                RaiseEventLinkingFailure(new EventLinkingFailureEventArgs(eventLinkingException));
            }
        }

        // Does not call IBindingProvider::Bind method on call if the binding is already bound.
        private void MakeBinding([NotNull] IAbstractBinding binding)
        {
            // Already-bound bindings are skipped, so rebinding the same bag is harmless. Failures
            // join the current error batch.
            if (_compositeBindingProvider.IsBound(binding))
                return;

            try
            {
                _compositeBindingProvider.Bind(binding);
            }
            catch (BindingException bindingException)
            {
                OnBindingError(bindingException);
            }
        }

        /// <summary>
        /// In design mode nothing is linked, and _runtimeLinked is left untouched.
        /// </summary>
        private void MakeLinks(bool make)
        {
            // Link events only in a non-design mode.  (Otherwise this will probably find its way into the Visual Studio's Properties list.)

            if (!DesignMode)
            {
                // An unlink runs only after a link. For example, disposing an extender that never
                // reached EndInit at runtime leaves the sources alone.
                if (make || _runtimeLinked)
                {
                    LinkEventSource(make, OnlineEventSource, OnlineEventHandler);
                    LinkEventSource(make, OfflineEventSource, OfflineEventHandler);
                }

                _runtimeLinked = make;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Only collects. The errors are reported together when UnlockBindingExceptions ends the
        /// batch.
        /// </summary>
        private void OnBindingError([NotNull] BindingException bindingException)
        {
            _bindingExceptions.Add(bindingException);
        }

        /// <summary>
        /// Handler linked to the offline event source by MakeLinks.
        /// </summary>
        private void OfflineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Online = false;
        }

        /// <summary>
        /// Handler linked to the online event source by MakeLinks.
        /// </summary>
        private void OnlineEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Online = true;
        }

        /// <summary>
        /// During initialization the providers are not updated here; EndInit pushes the final state
        /// to them. The event is raised either way.
        /// </summary>
        private void OnOnlineChanged()
        {
            if (!_initializing)
                SetProvidersOnline(Online);

            RaiseOnlineChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Raised once per batch with every error that batch collected.
        /// </summary>
        private void RaiseBindingErrors([NotNull] BindingErrorsEventArgs e)
        {
            BindingErrors?.Invoke(this, e);
        }

        private void RaiseBindingProvidersChanged([NotNull] EventArgs e)
        {
            BindingProvidersChanged?.Invoke(this, e);
        }

        private void RaiseEventLinkingFailure([NotNull] EventLinkingFailureEventArgs eventLinkingFailureEventArgs)
        {
            EventLinkingFailure?.Invoke(this, eventLinkingFailureEventArgs);
        }

        private void RaiseOnlineChanged([NotNull] EventArgs e)
        {
            OnlineChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Removes from a binding bag all bindings whose target component is not in the container.
        /// </summary>
        private void SanitizeBindingBag([NotNull] BindingBag bindingBag)
        {
            // No sanitizing when either not in design or initializing
            if (Container == null)
                return;
            if (_initializing)
                return;

            // A binding is kept only if its target component is one of the container's components.
            // A dropped binding that is itself a component is also removed from the container.
            var modified = false;
            List<IAbstractBinding> bindingList = new List<IAbstractBinding>();

            foreach (var binding in bindingBag.Bindings)
            {
                IComponent component = binding.ValueTarget.TargetComponent;
                if (Container.Components.Cast<IComponent>().ContainsReference(component))
                    bindingList.Add(binding);
                else
                {
                    modified = true;
                    if (binding is IComponent bindingComponent)
                        Container.Remove(bindingComponent);
                }
            }

            // The bag's Bindings are reassigned only when something was dropped.
            if (modified)
                bindingBag.Bindings = bindingList.ToArray();
        }

        /// <summary>
        /// Sets each registered provider to the same online state.
        /// </summary>
        private void SetProvidersOnline(bool online)
        {
            foreach (var bindingProvider in _compositeBindingProvider)
            {
                bindingProvider.Online = online;
            }
        }

        /// <summary>
        /// Ends the batch and, if any errors were collected, raises BindingErrors with them.
        /// </summary>
        private void UnlockBindingExceptions()
        {
            _bindingExceptionsLock = false;
            if (_bindingExceptions.Any())
                RaiseBindingErrors(new BindingErrorsEventArgs(_bindingExceptions));
        }

        /// <summary>
        /// Goes through the setter, so the old bindings are unbound and their components are
        /// removed from the container.
        /// </summary>
        private void ResetComposedBindingBag()
        {
            ComposedBindingBag = new BindingBag();
        }

        // Resets to default value.
        private void ResetOfflineEventSource()
        {
            OfflineEventSource = new EventSource();
        }

        // Resets to default value.
        private void ResetOnlineEventSource()
        {
            OnlineEventSource = new EventSource();
        }

        /// <summary>
        /// Used by designer serialization for the per-component Binding property: it is written
        /// only when the component has a binding.
        /// </summary>
        [UsedImplicitly]
        private bool ShouldSerializeBinding([NotNull] IComponent component)
        {
            return GetBinding(component) != null;
        }

        [UsedImplicitly]
        private bool ShouldSerializeBindingBag([NotNull] IComponent component)
        {
            // The per-component BindingBag property is written only when the component has at
            // least one binding.
            return !GetBindingBag(component).IsEmpty;
        }

        private bool ShouldSerializeBindingProviders()
        {
            // Serialized only when at least one provider is registered.
            return BindingProviders.Any();
        }

        private bool ShouldSerializeBindingTypes()
        {
            // Serialized only when the registered providers report at least one binding type.
            return BindingTypes.Any();
        }

        private bool ShouldSerializeComposedBindingBag()
        {
            // Reading ComposedBindingBag sanitizes first, so bindings whose target has left the
            // container do not count.
            return !ComposedBindingBag.IsEmpty;
        }

        private bool ShouldSerializeOfflineEventSource()
        {
            // An event source that reports IsNull is not serialized.
            return !OfflineEventSource.IsNull;
        }

        private bool ShouldSerializeOnlineEventSource()
        {
            // Same rule as the offline source.
            return !OnlineEventSource.IsNull;
        }

        #endregion
    }
}
