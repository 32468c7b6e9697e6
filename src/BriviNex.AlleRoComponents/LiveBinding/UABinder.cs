using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;
using static System.Diagnostics.Contracts.Contract;

namespace BriviNex.EasyOpc.UA.LiveBinding
{
    /// <summary>
    /// OBSOLETE: A binder for OPC Unified Architecture (OPC-UA) specifications.
    /// </summary>
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [Serializable]
    [Description("OBSOLETE: A binder for OPC Unified Architecture (OPC-UA) specifications.")]
    [Designable]
    [Designer("BriviNex.EasyOpc.UA.Design.UABinderDesigner, BriviNex.EasyOpcVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.InheritTestersAttribute(false)]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ToolboxBitmap(typeof(UABinder))]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class UABinder : MappingBinder, ISupportInitialize
    {
        /// <summary>
        /// Default value of <see cref="DesignFastestSamplingInterval"/> property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestSamplingInterval = 1000;

        /// <summary>
        /// Default value of the sampling interval in the <see cref="MonitoringParametersTemplate"/> property.
        /// </summary>
        public const int DefaultTemplateSamplingInterval = 1000;

        /// <summary>
        /// Default value of <see cref="EndpointDescriptorTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly UAEndpointDescriptor DefaultEndpointDescriptorTemplate = new UAEndpointDescriptor();

        /// <summary>
        /// Default value of <see cref="MonitoringParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly UAMonitoringParameters DefaultMonitoringParametersTemplate = new UAMonitoringParameters(DefaultTemplateSamplingInterval);

        /// <summary>
        /// Default value of <see cref="NodeDescriptorTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly UANodeDescriptor DefaultNodeDescriptorTemplate = UANodeDescriptor.Null;
        /// <summary>
        /// Default value of <see cref="ReadParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly UAReadParameters DefaultReadParametersTemplate = UAReadParameters.Default;

        /// <summary>
        /// Default value of <see cref="SubscriptionParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        private static readonly UASubscriptionParameters DefaultSubscriptionParametersTemplate = UASubscriptionParameters.Default;
        private int _designFastestSamplingInterval;

        /// <summary>
        /// Collection backing the <see cref="BindingGroups"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<UABindingGroup> _bindingGroups = new Collection<UABindingGroup>();

        private bool _disposed;

        /// <summary>
        /// Field backing the <see cref="EndpointDescriptorTemplate"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEndpointDescriptor _endpointDescriptorTemplate;

        /// <summary>
        /// Retains the value of the the FastestSamplingInterval property between switching online and offline in design
        /// mode.
        /// </summary>
        private int _saveFastestSamplingInterval;

        /// <summary>
        /// Field backing the <see cref="MonitoringParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAMonitoringParameters _monitoringParametersTemplate;

        /// <summary>
        /// Field backing the <see cref="NodeDescriptorTemplate"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeDescriptor _nodeDescriptorTemplate;

        /// <summary>
        /// Field backing the <see cref="ReadParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAReadParameters _readParametersTemplate;

        /// <summary>
        /// Field backing the <see cref="SubscriptionParametersTemplate"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UASubscriptionParameters _subscriptionParametersTemplate;

        /// <summary>
        /// Field backing the <see cref="Client"/> property.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClient _client;

        /// <summary>
        /// Field backing the <see cref="Mapper"/> property.
        /// </summary>
        [NonSerialized]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly UAClientMapper _mapper = new UAClientMapper {OptionName = "LiveBinding"};

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinder"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public UABinder()
        {
            // The body assigns no template, so these asserts hold only if Construct already ran
            // and reset every template before this point. Adding a template without a Reset call
            // in Construct would fail here.
            using (BeginInternalChange())
            {
                Assert(EndpointDescriptorTemplate != null);
                Assert(MonitoringParametersTemplate != null);
                Assert(NodeDescriptorTemplate != null);
                Assert(ReadParametersTemplate != null);
                Assert(SubscriptionParametersTemplate != null);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABinder"/> class with a specified container.
        /// </summary>
        /// <param name="container">The container to add the new instance to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABinder([NotNull] System.ComponentModel.IContainer container)
            : base(container)
        {
            Requires<ArgumentNullException>(container != null, "container");

            using (BeginInternalChange())
            {
                Assert(EndpointDescriptorTemplate != null);
                Assert(MonitoringParametersTemplate != null);
                Assert(NodeDescriptorTemplate != null);
                Assert(ReadParametersTemplate != null);
                Assert(SubscriptionParametersTemplate != null);
            }
        }

        /// <summary>
        /// Gets a collection of binding groups that define common properties for similar bindings.
        /// </summary>
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public Collection<UABindingGroup> BindingGroups
        {
            get
            {
                Collection<UABindingGroup> result = _bindingGroups;
                Ensures(result != null);
                return result;
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(ReferenceConverter))]
        [Description("The EasyUAClient component to use with this binder. " +
                     "A default client component will be used if none specified.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
        [CanBeNull]
        public EasyUAClient Client
        {
            get
            {
                return _client;
            }
            set
            {
                // The client may only be replaced while the mapper has no subscribed monitored
                // items. Setting the same client again is always allowed, even with live
                // subscriptions.
                Requires(value == Client || Mapper.SubscribedMonitoredItemCount == 0);

                using (BeginInternalChange())
                {
                    // Assigning the current client again is a no-op and leaves the mapper
                    // untouched.
                    if (value == _client)
                        return;

                    _client = value;

                    // A null Client still gives the mapper a client, because it falls back to the
                    // shared default client. The mapper itself never receives null.
                    IEasyUAClient mapperClient = _client ?? UAClientMapper.DefaultClient;
                    Assert(mapperClient != null);
                    // This repeats the precondition above. A change of client never happens while
                    // subscriptions are live.
                    Assume(Mapper.SubscribedMonitoredItemCount == 0);
                    Mapper.Client = mapperClient;
                }
            }
        }

        /// <summary>
        /// Gets the binding group used with bindings that have no binding group specified.
        /// </summary>
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        public UABindingGroup DefaultBindingGroup
        {
            get
            {
                // The cast holds because CreateDefaultBindingGroup always produces a
                // UABindingGroup.
                UABindingGroup result = (UABindingGroup) base.DefaultBindingGroup;
                Ensures(result != null);
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the fastest sampling interval used when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [Description("Fastest sampling interval used when the design is made online.")]
        [DefaultValue(DefaultDesignFastestSamplingInterval)]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        public int DesignFastestSamplingInterval
        {
            get
            {
                return _designFastestSamplingInterval;
            }
            set
            {
                // There is no range check here. The non-zero restriction comes only from the
                // designer editor, so code can still assign zero or negative values.
                _designFastestSamplingInterval = value;
            }
        }

        /// <summary>
        /// Gets a template for OPC-UA endpoint descriptor in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC endpoint descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DefaultValue(typeof (UAEndpointDescriptor), "")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UAEndpointDescriptor EndpointDescriptorTemplate
        {
            get
            {
                UAEndpointDescriptor result = _endpointDescriptorTemplate;
                Ensures(result != null);
                return result;
            }
            set
            {
                // Templates can never be null. Use a fresh default instance to clear one, as the
                // Reset methods do.
                Requires<ArgumentNullException>(value != null, "value");

                _endpointDescriptorTemplate = value;
            }
        }

        /// <summary>
        /// Gets the client mapper used by this binder.
        /// </summary>
        [Category("Misc")]
        [Description("The client mapper used by this binder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public UAClientMapper Mapper
        {
            get
            {
                UAClientMapper result = _mapper;
                Ensures(result != null);
                return result;
            }
        }

        /// <summary>
        /// Gets a template for OPC-UA monitoring parameters in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC-UA monitoring parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UAMonitoringParameters MonitoringParametersTemplate
        {
            get
            {
                UAMonitoringParameters result = _monitoringParametersTemplate;
                Ensures(result != null);
                return result;
            }
            set
            {
                Requires<ArgumentNullException>(value != null, "value");

                _monitoringParametersTemplate = value;
            }
        }

        /// <summary>
        /// Gets a template for OPC-UA node descriptor in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC-UA node descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UANodeDescriptor NodeDescriptorTemplate
        {
            get
            {
                UANodeDescriptor result = _nodeDescriptorTemplate;
                Ensures(result != null);
                return result;
            }
            set
            {
                Requires<ArgumentNullException>(value != null, "value");

                _nodeDescriptorTemplate = value;
            }
        }

        /// <summary>
        /// Gets a template for OPC-UA read parameters in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC-UA read parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UAReadParameters ReadParametersTemplate
        {
            get
            {
                UAReadParameters result = _readParametersTemplate;
                Ensures(result != null);
                return result;
            }
            set
            {
                Requires<ArgumentNullException>(value != null, "value");

                _readParametersTemplate = value;
            }
        }

        /// <summary>
        /// Gets a template for OPC-UA subscription parameters in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC-UA subscription parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UASubscriptionParameters SubscriptionParametersTemplate
        {
            get
            {
                UASubscriptionParameters result = _subscriptionParametersTemplate;
                Ensures(result != null);
                return result;
            }
            set
            {
                Requires<ArgumentNullException>(value != null, "value");

                _subscriptionParametersTemplate = value;
            }
        }

        /// <summary>
        /// Reads values from the server.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Read()
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);

            using (BeginInternalChange())
            {
                _mapper.Read();
            }
        }

        /// <summary>
        /// Reads values from the server for a single binding group.
        /// </summary>
        /// <param name="bindingGroup">
        /// Binding group to read, or <c>null</c> to read the default binding group.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Read([CanBeNull] UABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);

            using (BeginInternalChange())
            {
                // A single null group is passed through in the array. It selects the bindings of
                // the default binding group.
                _mapper.Read(GetMappingsForGroups<UAMapping, UABindingGroup>(new[] {bindingGroup}));
            }
        }

        /// <summary>
        /// Reads values from the server for the specified bindings.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Read([NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            // Here the null check comes before the Online check. Null while offline gives
            // ArgumentNullException.
            Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Read_NotOnline);

            using (BeginInternalChange())
            {
                _mapper.Read(GetMappingsForGroups<UAMapping, UABindingGroup>(bindingGroups));
            }
        }

        /// <summary>
        /// Sets the subscriptions to the desired state for all binding groups and all bindings.
        /// </summary>
        /// <param name="active">Specifies whether the subscription should be active.</param>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Subscribe(bool active)
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);

            using (BeginInternalChange())
            {
                // This covers every binding in the mapper, with no filtering by group.
                _mapper.Subscribe(active);
            }
        }

        /// <summary>
        /// Sets the subscriptions to the desired state for a single binding group.
        /// </summary>
        /// <param name="active">Specifies whether the subscription should be active.</param>
        /// <param name="bindingGroup">Binding group, or <c>null</c> for bindings in the default binding group.</param>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Subscribe(bool active, [CanBeNull] UABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);

            using (BeginInternalChange())
            {
                // A null group stands for the default binding group, as in Read.
                _mapper.Subscribe(active, GetMappingsForGroups<UAMapping, UABindingGroup>(new[] {bindingGroup}));
            }
        }

        /// <summary>
        /// Sets the subscriptions to the desired state for multiple binding groups.
        /// </summary>
        /// <param name="active">Specifies whether the subscription should be active.</param>
        /// <param name="bindingGroups">Collection of binding groups.</param>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Subscribe(bool active, [NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Subscribe_NotOnline);

            using (BeginInternalChange())
            {
                _mapper.Subscribe(active, GetMappingsForGroups<UAMapping, UABindingGroup>(bindingGroups));
            }
        }

        /// <summary>
        /// Writes values to the server.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Write()
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);

            using (BeginInternalChange())
            {
                _mapper.Write();
            }
        }

        /// <summary>
        /// Writes values to the server for a sinle binding group.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Write([CanBeNull] UABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);

            using (BeginInternalChange())
            {
                _mapper.Write(GetMappingsForGroups<UAMapping, UABindingGroup>(new[] {bindingGroup}));
            }
        }

        /// <summary>
        /// Writes values to the server.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Property <see cref="MappingBinder.Online"/> is <c>false</c>.
        /// </exception>
        public void Write([NotNull] IEnumerable<UABindingGroup> bindingGroups)
        {
            // Here Online is checked first. Null bindingGroups while offline gives
            // InvalidOperationException, not ArgumentNullException, unlike Read and Subscribe.
            Requires<InvalidOperationException>(Online, Resource1.UABinder_Write_NotOnline);
            Requires<ArgumentNullException>(bindingGroups != null, "bindingGroups");

            using (BeginInternalChange())
            {
                _mapper.Write(GetMappingsForGroups<UAMapping, UABindingGroup>(bindingGroups));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            // Only UADataBinding instances can be attached. Any other IAbstractBinding is rejected
            // with ArgumentException naming its runtime type.
            Requires<ArgumentNullException>(binding != null, "binding");

            using (BeginInternalChange())
            {
                var uaBinding = binding as UADataBinding;
                if (uaBinding != null)
                {
                    AttachBinding(uaBinding);
                }
                else
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                        Resource1.UABinder_Bind_InvalidBindingType, binding.GetType()), "binding");
                }
            }
        }

        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            Requires<ArgumentNullException>(bindingType != null, "bindingType");
            IAbstractBinding result;
            using (BeginInternalChange())
            {
                // This is an exact type match, so a subclass of UADataBinding is rejected. This
                // agrees with GetBindingTypes.
                if (bindingType == typeof (UADataBinding))
                {
                    result = CreateDataBinding();
                }
                else
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                        Resource1.UABinder_CreateBinding_InvalidBindingType, bindingType), "bindingType");
                }
            }

            Ensures(result != null);
            return result;
        }

        public override IEnumerable<Type> GetBindingTypes()
        {
            IEnumerable<Type> result;
            using (BeginInternalChange())
            {
                // UADataBinding is the only binding type this binder can create. It must stay in
                // step with the check in CreateBinding.
                result = new[] {typeof (UADataBinding)};

                Ensures(result != null);
                Ensures(Contract.ForAll(result, type => type != null));
            }
            return result;
        }

        // This resets all templates to fresh default copies before the designer applies serialized
        // values. Properties not stored in the designer code therefore end up with defaults, not
        // stale values.
        public void BeginInit()
        {
            using (BeginInternalChange())
            {
                ResetEndpointDescriptorTemplate();
                ResetMonitoringParametersTemplate();
                ResetNodeDescriptorTemplate();
                ResetReadParametersTemplate();
                ResetSubscriptionParametersTemplate();
            }
        }

        // Nothing needs finishing after initialization, because the templates take effect only
        // when CreateDataBinding runs.
        public void EndInit()
        {
        }

        // Defaults are set here: design interval, failure handler, and fresh copies of every
        // template. The constructor asserts depend on every template being non-null after this
        // method.
        protected override void Construct()
        {
            base.Construct();
            DesignFastestSamplingInterval = DefaultDesignFastestSamplingInterval;
            // This handler is subscribed once for each Construct call. Calling Construct a second
            // time would attach it twice.
            Mapper.UpdateFailure += MapperOnUpdateFailure;
            ResetEndpointDescriptorTemplate();
            ResetMonitoringParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetReadParametersTemplate();
            ResetSubscriptionParametersTemplate();
        }

        // This returns the live backing collection, not a copy, so the base class sees groups
        // added to BindingGroups later.
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            IEnumerable<AbstractBindingGroup> result = _bindingGroups;
            Ensures(result != null);
            return result;
        }

        // Every call returns a new instance. ShouldSerializeDefaultBindingGroup relies on this to
        // get a pristine group to compare against.
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            AbstractBindingGroup result = new UABindingGroup();
            Ensures(result != null);

            Ensures(result != null);
            return result;
        }

        // The base class gets the same mapper instance this binder exposes through Mapper, so both
        // operate on one set of mappings.
        protected override AbstractMapper CreateMapper()
        {
            AbstractMapper result = _mapper;
            Ensures(result != null);

            Ensures(result != null);
            return result;
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "components")]
        [ContractVerification(false)]
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls release the mapper only once. The base Dispose
            // is still called every time.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The mapper is disposed only on an explicit Dispose, not from a finalizer
                    // path.
                    _mapper?.Dispose();
                }

                _disposed = true;
            }
            base.Dispose(disposing);
        }

        // The saved value is restored only in design mode, matching the save in OnOnlineChanging.
        // Outside design mode, neither method touches FastestSamplingInterval.
        protected override void OnOnlineChanged(bool newValue)
        {
            base.OnOnlineChanged(newValue);

            //
            // Restore any settings saved while online
            //
            if (DesignMode)
                _mapper.FastestSamplingInterval = _saveFastestSamplingInterval;
        }

        // The order matters. The mapper interval is saved and replaced before the base transition
        // runs, so the base switch to the new state already uses the design interval.
        protected override void OnOnlineChanging(bool newValue)
        {
            if (DesignMode)
            {
                //
                // Save all settings that will be changed while transitioning to online state.
                //
                _saveFastestSamplingInterval = _mapper.FastestSamplingInterval;

                //
                // In design mode, make sure the changes while online are as short as possible. 
                // 
                _mapper.FastestSamplingInterval = DesignFastestSamplingInterval;
            }
            base.OnOnlineChanging(newValue);
        }

        /// <summary>
        /// Creates a new data binding.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private UADataBinding CreateDataBinding()
        {
            // Each template is copied into a new instance. Editing a template later does not
            // affect bindings already created, and no two bindings share a descriptor or parameter
            // object.
            UADataBinding result = new UADataBinding(
                new UAEndpointDescriptor(EndpointDescriptorTemplate),
                new UANodeDescriptor(NodeDescriptorTemplate),
                UADataBinding.DefaultAttributeId,
                UAIndexRangeList.Empty,
                new UAMonitoringParameters(MonitoringParametersTemplate),
                new UASubscriptionParameters(SubscriptionParametersTemplate),
                new UAReadParameters(ReadParametersTemplate));

            Ensures(result != null);
            return result;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeBindingGroups()
        {
            // An empty collection is not written to designer code.
            return BindingGroups.Count != 0;
        }

        // Stores a copy of the static default, not the default itself. The shared static instance
        // therefore stays unmodified when the template is edited.
        private void ResetEndpointDescriptorTemplate()
        {
            EndpointDescriptorTemplate = new UAEndpointDescriptor(DefaultEndpointDescriptorTemplate);
        }

        private void ResetMonitoringParametersTemplate()
        {
            MonitoringParametersTemplate = new UAMonitoringParameters(DefaultMonitoringParametersTemplate);
        }

        private void ResetNodeDescriptorTemplate()
        {
            NodeDescriptorTemplate = new UANodeDescriptor(DefaultNodeDescriptorTemplate);
        }

        private void ResetReadParametersTemplate()
        {
            ReadParametersTemplate = new UAReadParameters(DefaultReadParametersTemplate);
        }

        private void ResetSubscriptionParametersTemplate()
        {
            SubscriptionParametersTemplate = new UASubscriptionParameters(DefaultSubscriptionParametersTemplate);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeDefaultBindingGroup()
        {
            // Serialization is needed only when the default group differs from a freshly created
            // UABindingGroup. This relies on UABindingGroup.Equals comparing by value; with
            // reference equality it would always be true.
            return !DefaultBindingGroup.Equals(CreateDefaultBindingGroup());
        }

        private bool ShouldSerializeEndpointDescriptorTemplate()
        {
            return EndpointDescriptorTemplate != DefaultEndpointDescriptorTemplate;
        }

        private bool ShouldSerializeMonitoringParametersTemplate()
        {
            return MonitoringParametersTemplate != DefaultMonitoringParametersTemplate;
        }

        private bool ShouldSerializeNodeDescriptorTemplate()
        {
            return NodeDescriptorTemplate != DefaultNodeDescriptorTemplate;
        }

        private bool ShouldSerializeReadParametersTemplate()
        {
            return ReadParametersTemplate != DefaultReadParametersTemplate;
        }

        private bool ShouldSerializeSubscriptionParametersTemplate()
        {
            return SubscriptionParametersTemplate != DefaultSubscriptionParametersTemplate;
        }

        /// <summary>
        /// Begins an internal change of the binder. The object invariant is a Code Contracts invariant method, which only
        /// the contracts rewriter (not used in this build) checks at the end of a change.
        /// </summary>
        [NotNull]
        private static IDisposable BeginInternalChange() => System.Reactive.Disposables.Disposable.Empty;

        /// <summary>
        /// Object invariant.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // The static defaults are only copied from, never handed out, so these must stay
            // non-null for the Reset methods.
            Invariant(DefaultEndpointDescriptorTemplate != null);
            Invariant(DefaultMonitoringParametersTemplate != null);
            Invariant(DefaultNodeDescriptorTemplate != null);
            Invariant(DefaultReadParametersTemplate != null);
            Invariant(DefaultSubscriptionParametersTemplate != null);

            // These hold after construction because every template setter rejects null and the
            // Reset methods always assign new instances.
            Invariant(_bindingGroups != null);
            Invariant(_endpointDescriptorTemplate != null);
            Invariant(_mapper != null);
            Invariant(_monitoringParametersTemplate != null);
            Invariant(_nodeDescriptorTemplate != null);
            Invariant(_readParametersTemplate != null);
            Invariant(_subscriptionParametersTemplate != null);
        }
    }
}
