/*
 * A component-model binder that connects UADataBinding objects to a single UAClientMapper. It also
 * holds per-binder defaults that the designer edits and serializes. The base MappingBinder gets
 * its mapper, binding groups and default group through the Create overrides, which return the
 * instance fields held here, so the BindingGroups and Mapper properties expose the same objects
 * the base works with. Five template objects are rebuilt from static defaults in Construct and
 * again in BeginInit, and the ShouldSerialize and Reset method pairs let the designer persist only
 * values that differ from those defaults. In design mode the mapper's fastest sampling interval is
 * swapped for a constant around each Online transition and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.LiveMapping;

// ReSharper disable InvokeAsExtensionMethod

namespace BriviNex.EasyOpc.UA.LiveBinding
{
    /// <summary>
    ///  OBSOLETE: A binder for OPC Unified Architecture (OPC-UA) specifications.
    /// </summary>
#pragma warning disable 0618, 0619

    [ComVisible(false)]
    [CLSCompliant(true)]
    [Serializable]
    [Description("OBSOLETE: A binder for OPC Unified Architecture (OPC-UA) specifications.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType",
        Justification = "Base implementation is just fine for binders.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "Only exists to support DesignTime serialization.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface",
        Justification = "Base class that this class implements, actually has the ComVisible attribute.")]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [Designable]
    [Designer("BriviNex.EasyOpc.UA.Design.UABinderDesigner, BriviNex.AlleRoDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(UABinder))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.UABinderToolboxItem, BriviNex.AlleRoToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InheritTesters(false)] // This causes the below testers to be the complete list.
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UABinder : MappingBinder, ISupportInitialize
#pragma warning restore 0618, 0619
    {
        // Default for DesignFastestSamplingInterval. It is also the fixed value OnOnlineChanging
        // writes into the mapper in design mode, whatever DesignFastestSamplingInterval currently
        // holds.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestSamplingInterval = 1000;
        // Sampling interval given to the static default monitoring parameters, so every
        // MonitoringParametersTemplate starts from it after a reset.
        public const int DefaultTemplateSamplingInterval = 1000;
        // Backing store returned both by BindingGroups and by CreateBindingGroups, so groups added
        // through the property are the same ones handed to the base binder. It is created inline,
        // so it exists before any constructor body runs.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Collection<UABindingGroup> _bindingGroups = new Collection<UABindingGroup>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private EasyUAClient _client;
        // The one mapper of this binder: CreateMapper hands it to the base, Construct wires its
        // UpdateFailure event, the design-time Online hooks change its FastestSamplingInterval,
        // and Dispose disposes it. Its field initializer runs before the base constructor, so it
        // is already set when any overridden member is reached from there.
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAClientMapper _mapper = new UAClientMapper() { OptionName = "LiveBinding" };
        // Static defaults shared by every instance. The Reset methods build a new object from each
        // of them instead of assigning the shared instance, and the ShouldSerialize methods
        // compare the current template against them.
        [NotNull]
        private static readonly UAEndpointDescriptor DefaultEndpointDescriptorTemplate = new UAEndpointDescriptor();
        [NotNull]
        private static readonly UAMonitoringParameters DefaultMonitoringParametersTemplate =
            new UAMonitoringParameters(DefaultTemplateSamplingInterval);
        [NotNull]
        private static readonly UANodeDescriptor DefaultNodeDescriptorTemplate = UANodeDescriptor.Null;
        [NotNull]
        private static readonly UAReadParameters DefaultReadParametersTemplate = UAReadParameters.Default;
        [NotNull]
        private static readonly UASubscriptionParameters DefaultSubscriptionParametersTemplate =
            UASubscriptionParameters.Default;
        // Set on the first Dispose call, whichever value disposing has, so every later call skips
        // the mapper block.
        private bool _disposed;
        // Holds the mapper's FastestSamplingInterval from OnOnlineChanging until OnOnlineChanged
        // puts it back, in design mode only.
        private int _saveFastestSamplingInterval;
        // The five template fields have no initializer; the Reset methods called from Construct
        // and BeginInit give them values, and ObjectInvariant then requires each of them to be
        // non-null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAEndpointDescriptor _endpointDescriptorTemplate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAMonitoringParameters _monitoringParametersTemplate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeDescriptor _nodeDescriptorTemplate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAReadParameters _readParametersTemplate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UASubscriptionParameters _subscriptionParametersTemplate;

        /// <summary>
        ///  Constructs the object.
        /// </summary>
        /// <param name="container">Container in which to place this component.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Object instance passed to container.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors",
            Justification = "Used just to keep design-time visible properties short.")]
        public UABinder([NotNull] IContainer container)
            : base(container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        // Static contract invariant: the shared default templates must be non-null, because every
        // Reset method builds from them and every ShouldSerialize method compares against them.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(DefaultEndpointDescriptorTemplate != null, "DefaultEndpointDescriptorTemplate != null");
            Contract.Invariant(DefaultMonitoringParametersTemplate != null,
                "DefaultMonitoringParametersTemplate != null");
            Contract.Invariant(DefaultNodeDescriptorTemplate != null, "DefaultNodeDescriptorTemplate != null");
            Contract.Invariant(DefaultReadParametersTemplate != null, "DefaultReadParametersTemplate != null");
            Contract.Invariant(DefaultSubscriptionParametersTemplate != null,
                "DefaultSubscriptionParametersTemplate != null");
        }

        // Exposes the live backing list, not a snapshot. With
        // DesignerSerializationVisibility.Content the designer writes out the groups it contains,
        // and ShouldSerializeBindingGroups leaves it out when empty.
        [NotNull]
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<UABindingGroup> BindingGroups
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Collection<UABindingGroup>>();
                return _bindingGroups;
            }
        }

        [CanBeNull]
        [Description("The EasyUAClient component to use with this binder. " +
#pragma warning disable 618
                     "A default client component will be used if none specified.")]
#pragma warning restore 618
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient",
            Justification = "Name of the type matches the product.")]
        [TypeConverter(typeof(ReferenceConverter))]
        public EasyUAClient Client
        {
            get { return _client; }
            set
            {
                Contract.Requires((value == Client)
                                  || (Mapper.SubscribedMonitoredItemCount == 0));
                // Do nothing until it starts using the underlying mapper (again).
            }
        }

        // The cast matches what CreateDefaultBindingGroup produces, which is always a
        // UABindingGroup.
        [NotNull]
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UABindingGroup DefaultBindingGroup
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UABindingGroup>();
                return (UABindingGroup)GetUntypedDefaultBindingGroup();
            }
        }

        // Auto-property with no initializer; Construct assigns
        // DefaultDesignFastestSamplingInterval, the same value as the DefaultValue attribute, so
        // the designer omits it until it is changed.
        [DefaultValue(DefaultDesignFastestSamplingInterval)]
        [Description("Fastest sampling interval used when the design is made online.")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Category("Design")]
        [PropertyBehavior(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int DesignFastestSamplingInterval { get; set; }

        [DefaultValue(typeof(UAEndpointDescriptor), "")]
        [Description("Template for OPC endpoint descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods",
            Justification = "It is a non-static method that properly serializes the property value.")]
        [Category("Templates")]
        public UAEndpointDescriptor EndpointDescriptorTemplate
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return _endpointDescriptorTemplate;
            }
            [UsedImplicitly]
            set
            {
                // All five template setters reject null this way, and together with the Reset
                // methods this keeps ObjectInvariant true for the template fields.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _endpointDescriptorTemplate = value;
            }
        }

        // Getter only, so the mapper instance cannot be replaced. Content visibility makes the
        // designer serialize its properties into the existing object.
        [Description("The client mapper used by this binder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport",
            Justification = "Designer-visible property set at constructor time which causes it to be serialized.")]
        [Category("Misc")]
        public UAClientMapper Mapper
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientMapper>();
                return _mapper;
            }
        }

        [Description("Template for OPC-UA monitoring parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Category("Templates")]
        public UAMonitoringParameters MonitoringParametersTemplate
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
                return _monitoringParametersTemplate;
            }
            [UsedImplicitly]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _monitoringParametersTemplate = value;
            }
        }

        [Description("Template for OPC-UA node descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Category("Templates")]
        public UANodeDescriptor NodeDescriptorTemplate
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return _nodeDescriptorTemplate;
            }
            [UsedImplicitly]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _nodeDescriptorTemplate = value;
            }
        }

        [Description("Template for OPC-UA read parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Category("Templates")]
        public UAReadParameters ReadParametersTemplate
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();
                return _readParametersTemplate;
            }
            [UsedImplicitly]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _readParametersTemplate = value;
            }
        }

        [Description("Template for OPC-UA subscription parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [Category("Templates")]
        public UASubscriptionParameters SubscriptionParametersTemplate
        {
            [UsedImplicitly]
            get
            {
                ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
                return _subscriptionParametersTemplate;
            }
            [UsedImplicitly]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _subscriptionParametersTemplate = value;
            }
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Read()
        {
            // Each Read, Subscribe and Write overload starts by requiring Online, throwing
            // InvalidOperationException with the message for that operation when the binder is
            // offline.
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Read([CanBeNull] UABindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Read([NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            // The null check comes before the Online check here, so a null collection on an
            // offline binder reports the null argument first.
            ContractUtils.RequiresNotNull(bindingGroups, nameof(bindingGroups));
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);
        }

        /// <param name="active">
        ///  Specifies whether the monitored item should be activated or deactivated (frozen).
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Subscribe(bool active)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);
        }

        /// <param name="active">
        ///  Specifies whether the monitored item should be activated or deactivated (frozen).
        /// </param>
        /// <param name="bindingGroup">
        ///  The binding group. Only bindings with this binding group are affected.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Subscribe(bool active, [CanBeNull] UABindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);
        }

        /// <param name="active">
        ///  Specifies whether the monitored item should be activated or deactivated (frozen).
        /// </param>
        /// <param name="bindingGroups">
        ///  The binding groups. Only bindings with these binding groups are affected.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Subscribe(bool active, [NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            ContractUtils.RequiresNotNull(bindingGroups, nameof(bindingGroups));
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Write()
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Write([CanBeNull] UABindingGroup bindingGroup)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);
        }

        /// <exception cref="InvalidOperationException">
        ///  The binder is not online.
        /// </exception>
        public void Write([NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            // In this overload the Online check comes first, the reverse of the Read and Subscribe
            // collection overloads, so a null collection on an offline binder raises
            // InvalidOperationException instead of the null-argument error.
            Contract.Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);
            ContractUtils.RequiresNotNull(bindingGroups, nameof(bindingGroups));
        }

        // Accepts a UADataBinding or any type derived from it, because the test is an as-cast, and
        // passes it to AttachBinding. Any other binding type gets an ArgumentException whose
        // message includes the binding's runtime type.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            UADataBinding normalBinding = binding as UADataBinding;
            if (normalBinding != null)
            {
                AttachBinding(normalBinding);
                return;
            }

            throw new ArgumentException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    Resource1.UABinder_Bind_InvalidBindingType,
                    binding.GetType()),
                nameof(binding));
        }

        // Unlike Bind, this match is exact: only typeof equality is tested, so a type derived from
        // UADataBinding is rejected. For example, CreateBinding(typeof(UADataBinding)) returns a
        // new UADataBinding, while any other Type raises ArgumentException naming that type.
        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            if (bindingType == typeof(UADataBinding))
                return CreateDataBinding();
            throw new ArgumentException(
                string.Format(
                    CultureInfo.CurrentCulture,
                    Resource1.UABinder_CreateBinding_InvalidBindingType,
                    bindingType),
                nameof(bindingType));
        }

        // Iterator method, so the body, including the result contract, runs only when the sequence
        // is enumerated. It yields exactly one type, the same one CreateBinding accepts.
        public override IEnumerable<Type> GetBindingTypes()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
            yield return typeof(UADataBinding);
        }

        // Replaces all five templates with new objects built from the static defaults. Values
        // assigned between BeginInit and EndInit, as designer-generated initialization code does,
        // therefore start from defaults rather than from whatever the instance held before.
        public void BeginInit()
        {
            ResetEndpointDescriptorTemplate();
            ResetMonitoringParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetReadParametersTemplate();
            ResetSubscriptionParametersTemplate();
        }

        public void EndInit()
        {
        }

        /// <summary>
        ///  Initializes all properties, fields etc. to their default values.
        /// </summary>
        protected override void Construct()
        {
            // Base initialization runs first, then this class sets its own defaults on top of it.
            base.Construct();

            DesignFastestSamplingInterval = DefaultDesignFastestSamplingInterval;
            // The handler is attached to _mapper, the instance created inline. CreateMapper
            // returns this same instance, so the base uses the mapper this handler is wired to.
            Mapper.UpdateFailure += MapperOnUpdateFailure;
            // Gives the template fields their first values; this is the same reset sequence that
            // BeginInit runs.
            ResetEndpointDescriptorTemplate();
            ResetMonitoringParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetReadParametersTemplate();
            ResetSubscriptionParametersTemplate();
        }

        /// <summary>
        ///  Returns the binding groups.
        /// </summary>
        /// <returns>
        ///  The binding groups.
        /// </returns>
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            // Returns the same collection object that BindingGroups exposes, so groups added later
            // are visible through it as well.
            return _bindingGroups;
        }

        /// <summary>
        ///  Creates new instance of the default binding group.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBindingGroup>();
            // Builds a new group on each call; the DefaultBindingGroup getter casts the base's
            // group back to UABindingGroup.
            return new UABindingGroup();
        }

        /// <summary>
        ///  Returns the mapper instance of this binder.
        /// </summary>
        /// <returns><see cref="AbstractMapper" />-derived instance to be associated with the binder.</returns>
        protected override AbstractMapper CreateMapper()
        {
            ContractUtils.EnsuresNotNullResult<AbstractMapper>();
            // Hands back the inline instance instead of creating one, keeping Mapper, CreateMapper
            // and Dispose on a single object.
            return _mapper;
        }

        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "components",
            Justification = "Container is responsible for this.")]
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // With disposing false only the flag is set, so the mapper is not disposed here,
                // nor by any later call, because the flag is already set.
                if (disposing)
                {
                    _mapper?.Dispose();
                }
                _disposed = true;
            }
            // base.Dispose runs on every call, including repeated ones, whether or not the mapper
            // block ran.
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Called when the Online property is changed.
        /// </summary>
        protected override void OnOnlineChanged(bool newValue)
        {
            // Runs after the base has handled the change. In design mode it puts back the interval
            // saved in OnOnlineChanging. Example: mapper at 250; OnOnlineChanging saves 250 and
            // sets 1000; here the mapper returns to 250.
            base.OnOnlineChanged(newValue);
            if (DesignMode)
                _mapper.FastestSamplingInterval = _saveFastestSamplingInterval;
        }

        /// <summary>
        ///  Called before the Online property is changed.
        /// </summary>
        protected override void OnOnlineChanging(bool newValue)
        {
            // Both directions of the switch, going online and going offline, take this path. The
            // save happens before the base call, so the value kept is the one in place before the
            // transition started.
            if (DesignMode)
            {
                _saveFastestSamplingInterval = _mapper.FastestSamplingInterval;
                // Do not substitute _mapper.FastestSamplingInterval = DesignFastestSamplingInterval,
                // since we want the property to be serialized as constant regardless what the user sets it to.
                _mapper.FastestSamplingInterval = DefaultDesignFastestSamplingInterval;
            }
            base.OnOnlineChanging(newValue);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeBindingGroups()
        {
            // An empty collection is left out of the designer output; any group in it causes the
            // whole collection to be written.
            return BindingGroups.Count != 0;
        }

        // Picked up by name by the designer's reset command, as are the other Reset methods.
        // Assigning through the property setter keeps the non-null rule, and a new object is built
        // from the static default so the shared instance is never assigned to a binder.
        protected void ResetEndpointDescriptorTemplate()
        {
            EndpointDescriptorTemplate = new UAEndpointDescriptor(DefaultEndpointDescriptorTemplate);
        }

        protected void ResetMonitoringParametersTemplate()
        {
            // Built from DefaultMonitoringParametersTemplate, which carries
            // DefaultTemplateSamplingInterval.
            MonitoringParametersTemplate = new UAMonitoringParameters(DefaultMonitoringParametersTemplate);
        }

        protected void ResetNodeDescriptorTemplate()
        {
            // Built from UANodeDescriptor.Null, held as the static default node descriptor.
            NodeDescriptorTemplate = new UANodeDescriptor(DefaultNodeDescriptorTemplate);
        }

        protected void ResetReadParametersTemplate()
        {
            ReadParametersTemplate = new UAReadParameters(DefaultReadParametersTemplate);
        }

        protected void ResetSubscriptionParametersTemplate()
        {
            SubscriptionParametersTemplate = new UASubscriptionParameters(DefaultSubscriptionParametersTemplate);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeDefaultBindingGroup()
        {
            // Forwards the decision for DefaultBindingGroup to the base implementation unchanged.
            return base.ShouldSerializeDefaultBindingGroup();
        }

        protected bool ShouldSerializeEndpointDescriptorTemplate()
        {
            // True when the template differs from the static default under UAEndpointDescriptor's
            // != operator. After a reset the field holds a separate object built from the default,
            // so the result then depends on how that operator compares.
            return EndpointDescriptorTemplate != DefaultEndpointDescriptorTemplate;
        }

        protected bool ShouldSerializeMonitoringParametersTemplate()
        {
            // Same comparison for the monitoring parameters, against the default carrying
            // DefaultTemplateSamplingInterval.
            return MonitoringParametersTemplate != DefaultMonitoringParametersTemplate;
        }

        protected bool ShouldSerializeNodeDescriptorTemplate()
        {
            // Compares against UANodeDescriptor.Null, held as the static default.
            return NodeDescriptorTemplate != DefaultNodeDescriptorTemplate;
        }

        protected bool ShouldSerializeReadParametersTemplate()
        {
            // Same comparison for the read parameters, against UAReadParameters.Default.
            return ReadParametersTemplate != DefaultReadParametersTemplate;
        }

        protected bool ShouldSerializeSubscriptionParametersTemplate()
        {
            // Same comparison for the subscription parameters, against
            // UASubscriptionParameters.Default.
            return SubscriptionParametersTemplate != DefaultSubscriptionParametersTemplate;
        }

        // Builds a new binding on each call; it is reached only from CreateBinding with an exact
        // UADataBinding type.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private UADataBinding CreateDataBinding()
        {
            ContractUtils.EnsuresNotNullResult<UADataBinding>();
            return new UADataBinding();
        }

        // Per-instance contract invariant. The template fields satisfy it only after Construct has
        // run the Reset methods, and the non-null setters keep it true afterwards.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_bindingGroups != null);
            Contract.Invariant(_endpointDescriptorTemplate != null);
            Contract.Invariant(_mapper != null);
            Contract.Invariant(_monitoringParametersTemplate != null);
            Contract.Invariant(_readParametersTemplate != null);
            Contract.Invariant(_subscriptionParametersTemplate != null);
            Contract.Invariant(_nodeDescriptorTemplate != null);
        }
    }
}
