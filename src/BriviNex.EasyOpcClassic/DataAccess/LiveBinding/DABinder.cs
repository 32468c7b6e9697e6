using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.EasyOpc.LiveBinding;
using static System.Diagnostics.Contracts.Contract;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    /// <summary>
    /// OBSOLETE: Provides binding to OPC Data Access items and properties.
    /// </summary>
    [Serializable]
    [Description("OBSOLETE: Provides binding to OPC Data Access items and properties.")]
    [ToolboxBitmap(typeof(DABinder))]
    [Designer("BriviNex.EasyOpc.Design.DataAccess.DABinderDesigner, BriviNex.EasyOpcVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [InheritTesters(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [ToolboxItem(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DABinder : CommonBinder, ISupportInitialize
    {
        /// <summary>
        /// Fastest update rate used when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestUpdateRate = 1000;

        /// <summary>
        /// Lowest percent deadband used when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const float DefaultDesignLowestPercentDeadband = 0.001f;

        /// <summary>
        /// Requested update rate used as the template when a new item binding is added.
        /// </summary>
        public const int DefaultTemplateRequestedUpdateRate = 1000;

        /// <summary>
        /// Fastest update rate used when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [PropertyBehavior(true)]
        [DefaultValue(DefaultDesignFastestUpdateRate)]
        [Description("Fastest update rate used when the design is made online.")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public int DesignFastestUpdateRate { get; set; }

        /// <summary>
        /// Lowest percent deadband used when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [PropertyBehavior(true)]
        [DefaultValue(DefaultDesignLowestPercentDeadband)]
        [Description("Lowest percent deadband used when the design is made online.")]
        public float DesignLowestPercentDeadband { get; set; }

        /// <summary>
        /// OPC DA binding group collection.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<DABindingGroup> _bindingGroups = new Collection<DABindingGroup>();

        /// <summary>
        /// The IEasyDAClient component to use with this binder. A default client component will be used if
        /// none specified.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IEasyDAClient _client;

        /// <summary>
        /// Data Access client mapper.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NonSerialized]
        [NotNull]
        private readonly DAClientMapper _mapper = new DAClientMapper { OptionName = "LiveBinding" };

        /// <summary>
        /// Saved fastest update rate, while in the design mode.
        /// </summary>
        private int _saveFastestUpdateRate;

        /// <summary>
        /// Saved lowest percent deadband, while in the design mode.
        /// </summary>
        private float _saveLowestPercentDeadband;

        /// <summary>
        /// Template for OPC group parameters in new bindings.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAGroupParameters _groupParametersTemplate;

        /// <summary>
        /// Template for OPC node descriptor in new bindings.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DANodeDescriptor _nodeDescriptorTemplate;

        /// <summary>
        /// Template for OPC property descriptor in new bindings.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyDescriptor _propertyDescriptorTemplate;

        /// <summary>
        /// Template for OPC read parameters in new bindings.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAReadParameters _readParametersTemplate;

        /// <summary>
        /// Creates an instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public DABinder()
        {
            // The templates are not assigned in this constructor, so these asserts hold only if
            // they were already set before this point, as Construct does through the Reset
            // methods.
            // These four asserts must stay in line with the object invariant, which requires every
            // template to be non-null for the life of the binder.
            Assert(GroupParametersTemplate != null);
            Assert(NodeDescriptorTemplate != null);
            Assert(PropertyDescriptorTemplate != null);
            Assert(ReadParametersTemplate != null);
        }

        /// <summary>
        /// Creates an instance of the class, attaching it to the specified <see cref="IContainer"/>.
        /// </summary>
        /// <param name="container">
        /// A container to attach to.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public DABinder([NotNull] IContainer container) : base(container)
        {
            // The same setup as the parameterless constructor, after the container is checked.
            // The fields are made by their initializers, before the base constructor runs
            // Construct, which uses the mapper.
            Contract.Requires<ArgumentNullException>(container != null);
            Assert(GroupParametersTemplate != null);
            Assert(NodeDescriptorTemplate != null);
            Assert(PropertyDescriptorTemplate != null);
            Assert(ReadParametersTemplate != null);
        }

        /// <summary>
        /// OPC DA binding groups.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<DABindingGroup> BindingGroups
        {
            get
            {
                Ensures(Result<Collection<DABindingGroup>>() != null);
                return _bindingGroups;
            }
        }

        /// <summary>
        /// The client component used by this binder.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(null)]
        [CanBeNull]
        [TypeConverter(typeof(ReferenceConverter))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
        [Description("The IEasyDAClient component to use with this binder. A default client component will be used if none specified.")]
        public IEasyDAClient Client
        {
            get { return _client; }
            set
            {
                // The client may be changed only while the mapper has no subscribed items.
                // Assigning the same value is always allowed, even with live subscriptions.
                Requires(value == Client || Mapper.SubscribedItemCount == 0);

                 // Returning early on an equal value keeps the mapper untouched, so re-assigning
                 // the current client does not re-bind it.
                 if (value == _client)
                     return;

                _client = value;
                // A null client is stored as null, so it serializes as the default value of null,
                // but the mapper is given DAClientMapper.DefaultClient. The mapper therefore
                // always has a client, even when none is set here.
                var mapperClient = _client ?? DAClientMapper.DefaultClient;
                Assert(mapperClient != null);
                // The precondition above, with the early return, leaves only the case where no
                // items are subscribed, so the mapper client can be swapped here.
                Assume(Mapper.SubscribedItemCount == 0);
                Mapper.Client = mapperClient;
            }
        }

        /// <summary>
        /// Default OPC binding group.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new DABindingGroup DefaultBindingGroup
        {
            get
            {
                Ensures(Result<DABindingGroup>() != null);
                // The base property is cast to DABindingGroup. This holds because
                // CreateDefaultBindingGroup below only ever creates a DABindingGroup.
                return (DABindingGroup) base.DefaultBindingGroup;
            }
        }

        /// <summary>
        /// The client mapper used by this binder.
        /// </summary>
        [NotNull]
        [Category("Misc")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("The client mapper used by this binder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public DAClientMapper Mapper
        {
            get
            {
                Ensures(Result<DAClientMapper>() != null);
                return _mapper;
            }
        }

        /// <summary>
        /// Template for OPC group parameters in new bindings.
        /// </summary>
        [PropertyBehavior(true)]
        [Category("Templates")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Template for OPC group parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DAGroupParameters GroupParametersTemplate
        {
            get
            {
                Ensures(Result<DAGroupParameters>() != null);
                return _groupParametersTemplate;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _groupParametersTemplate = value;
            }
        }

        /// <summary>
        /// Template for OPC node descriptor in new bindings.
        /// </summary>
        [PropertyBehavior(true)]
        [Category("Templates")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Template for OPC node descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DANodeDescriptor NodeDescriptorTemplate
        {
            get
            {
                Ensures(Result<DANodeDescriptor>() != null);
                return _nodeDescriptorTemplate;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _nodeDescriptorTemplate = value;
            }
        }

        /// <summary>
        /// Template for OPC property descriptor in new bindings.
        /// </summary>
        [PropertyBehavior(true)]
        [Category("Templates")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Template for OPC property descriptor in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DAPropertyDescriptor PropertyDescriptorTemplate
        {
            get
            {
                Ensures(Result<DAPropertyDescriptor>() != null);
                return _propertyDescriptorTemplate;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _propertyDescriptorTemplate = value;
            }
        }

        /// <summary>
        /// Template for OPC read parameters in new bindings.
        /// </summary>
        [PropertyBehavior(true)]
        [Category("Templates")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Template for OPC read parameters in newly added bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DAReadParameters ReadParametersTemplate
        {
            get
            {
                Ensures(Result<DAReadParameters>() != null);
                return _readParametersTemplate;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                _readParametersTemplate = value;
            }
        }

        /// <summary>
        /// Puts all online nodes in sync with the OPC data source.
        /// </summary>
        public void Get()
        {
            // Every Get, Read, Subscribe and Write overload requires the binder to be online and
            // throws InvalidOperationException otherwise.
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            _mapper.Get();
        }

        /// <summary>
        /// Puts all online nodes in the specified binding group in sync with the OPC data source.
        /// </summary>
        /// <param name="bindingGroup">
        ///    OPC binding group whose nodes are to be processed.
        /// </param>
        public void Get([CanBeNull] DABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            // The single group is wrapped in a one-element array, so it goes through the same
            // mapping lookup as the overload that takes many groups. A null group is passed on as
            // it is.
            _mapper.Get(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(new[] { bindingGroup }));
        }

        /// <summary>
        /// Puts all online nodes in the specified binding groups in sync with the OPC data source.
        /// </summary>
        /// <param name="bindingGroups">
        /// OPC binding groups whose nodes are to be processed.
        /// </param>
        public void Get([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            Requires<ArgumentNullException>(bindingGroups != null);
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            // Only the mappings of bindings in the given groups are processed. An empty sequence
            // yields no mappings.
            _mapper.Get(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(bindingGroups));
        }

        /// <summary>
        /// Immediately reads all online nodes.
        /// </summary>
        public void Read()
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            _mapper.Read();
        }

        /// <summary>
        /// Immediately reads online nodes in the specified binding group.
        /// </summary>
        /// <param name="bindingGroup">
        /// OPC binding group whose nodes are to be read.
        /// </param>
        public void Read([CanBeNull] DABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            _mapper.Read(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(new[] { bindingGroup }));
        }

        /// <summary>
        /// Immediately reads online nodes in the specified binding groups.
        /// </summary>
        /// <param name="bindingGroups">
        /// OPC binding groups whose nodes are to be read.
        /// </param>
        public void Read([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            Requires<ArgumentNullException>(bindingGroups != null);
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            _mapper.Read(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(bindingGroups));
        }

        /// <summary>
        /// Activates or deactivates item subscription for online nodes.
        /// </summary>
        /// <param name="active">
        /// True to activate the subscription, false to deactivate it.
        /// </param>
        public void Subscribe(bool active)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            _mapper.Subscribe(active);
        }

        /// <summary>
        /// Activates or deactivates item subscription for online nodes in the specified binding group.
        /// </summary>
        /// <param name="active">
        /// True to activate the subscription, false to deactivate it.
        /// </param>
        /// <param name="bindingGroup">
        /// OPC binding group whose nodes are to be subscribed or unsubscribed.
        /// </param>
        public void Subscribe(bool active, [CanBeNull] DABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            _mapper.Subscribe(active, GetMappingsForGroups<IDAClientMapping, DABindingGroup>(new[] { bindingGroup }));
        }

        /// <summary>
        /// Activates or deactivates item subscription for online nodes in the specified binding groups.
        /// </summary>
        /// <param name="active">
        /// True to activate the subscription, false to deactivate it.
        /// </param>
        /// <param name="bindingGroups">
        /// OPC binding groups whose nodes are to be subscribed or unsubscribed.
        /// </param>
        public void Subscribe(bool active, [NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            Requires<ArgumentNullException>(bindingGroups != null);
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            _mapper.Subscribe(active, GetMappingsForGroups<IDAClientMapping, DABindingGroup>(bindingGroups));
        }

        /// <summary>
        /// Updates item values in the data source.
        /// </summary>
        public void Write()
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);

            _mapper.Write();
        }

        /// <summary>
        /// Updates item values in the specified binding group in the data source.
        /// </summary>
        /// <param name="bindingGroup">
        /// OPC binding group whose nodes are to be written.
        /// </param>
        public void Write([CanBeNull] DABindingGroup bindingGroup)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);

            _mapper.Write(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(new[] { bindingGroup }));
        }

        /// <summary>
        /// Updates item values in the specified binding groups in the data source.
        /// </summary>
        /// <param name="bindingGroups">
        /// OPC binding groups whose nodes are to be written.
        /// </param>
        public void Write([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);
            // This overload checks the online state before the argument, so a null argument on an
            // offline binder raises InvalidOperationException.
            Requires<ArgumentNullException>(bindingGroups != null);

            _mapper.Write(GetMappingsForGroups<IDAClientMapping, DABindingGroup>(bindingGroups));
        }

        /// <summary>
        /// Connect the specified binding to the data source.
        /// </summary>
        /// <param name="binding">
        /// A binding instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            // Checks
            Requires<ArgumentNullException>(binding != null);

            // Item bindings are tried first and property bindings second. Any other binding type
            // is rejected with ArgumentException.
            var itemBinding = binding as DAItemBinding;
            if (itemBinding != null)
            {
                AttachBinding(itemBinding);
                return;
            }

            var propertyBinding = binding as DAPropertyBinding;
            if (propertyBinding != null)
            {
                AttachBinding(propertyBinding);
                return;
            }

            throw new ArgumentException(
                string.Format(CultureInfo.CurrentCulture, Resource1.DABinder_Bind_InvalidBindingType, binding.GetType()),
                "binding")
                ;
        }

        /// <summary>
        /// Creates a new binding with the specified binding type.
        /// </summary>
        /// <param name="bindingType">
        /// Type of binding to create.
        /// </param>
        /// <returns>
        /// The requested binding.
        /// </returns>
        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            // Checks
            Requires<ArgumentNullException>(bindingType != null);
            Ensures(Result<IAbstractBinding>() != null);

            // Do it
            IAbstractBinding result;
            // Only the two types listed in GetBindingTypes can be created here. Any other type,
            // including a derived one, throws ArgumentException.
            if (bindingType == typeof(DAItemBinding))
                result = CreateItemBinding();
            else
                if (bindingType == typeof(DAPropertyBinding))
                    result = CreatePropertyBinding();
                else
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture, Resource1.DABinder_CreateBinding_InvalidBindingType, bindingType),
                        "bindingType")
                        ;

            // Return the result
            return result;
        }

        /// <summary>
        /// Returns a collection of types that are acceptable as bindings for this binder.
        /// </summary>
        /// <returns>
        /// A collection of types.
        /// </returns>
        public override IEnumerable<Type> GetBindingTypes()
        {
            Ensures(Result<IEnumerable<Type>>() != null);
            Ensures(Contract.ForAll(Result<IEnumerable<Type>>(), type => type != null));
            // This list must match the types that CreateBinding and Bind accept.
            return new[] { typeof(DAItemBinding), typeof(DAPropertyBinding) };
        }

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            // All four templates are reset to their defaults before a designer loads the
            // component. Template values set during initialization then replace the defaults
            // instead of mixing with earlier ones.
            ResetGroupParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetPropertyDescriptorTemplate();
            ResetReadParametersTemplate();
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
        }

        /// <summary>
        /// Initializes the binder.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();

            // The design properties start at the same constants as their DefaultValue attributes,
            // so a new binder does not serialize them.
            DesignFastestUpdateRate = DefaultDesignFastestUpdateRate;
            DesignLowestPercentDeadband = DefaultDesignLowestPercentDeadband;
            // The mapper's update failures are handled by this binder from construction on.
            Mapper.UpdateFailure += MapperOnUpdateFailure;
            // After these resets every template field is non-null, which the constructor asserts
            // and the object invariant require.
            ResetGroupParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetPropertyDescriptorTemplate();
            ResetReadParametersTemplate();
            // This binder works only with OPC Data Access servers.
            ServerFamilies = ServerFamilies.OpcDataAccess;
        }

        /// <summary>
        /// Creates a new collection of binding groups.
        /// </summary>
        /// <returns>
        /// A new collection of binding groups.
        /// </returns>
        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            Ensures(Result<IEnumerable<AbstractBindingGroup>>() != null);
            // This returns the binder's own BindingGroups collection, not a new one. Groups added
            // to BindingGroups are therefore the groups the base class sees.
            return _bindingGroups;
        }

        /// <summary>
        /// Creates a new instance of default binding group.
        /// </summary>
        /// <returns>
        /// A new instance of default binding group.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            Ensures(Result<AbstractBindingGroup>() != null);
            // A fresh, unshared default group. ShouldSerializeDefaultBindingGroup also uses it as
            // the reference for the default state.
            return new DABindingGroup();
        }

        /// <summary>
        /// Creates a new mapper instance.
        /// </summary>
        /// <returns>
        /// A new mapper instance.
        /// </returns>
        protected override AbstractMapper CreateMapper()
        {
            Ensures(Result<AbstractMapper>() != null);
            // This returns the single mapper made in the constructor, so the base class and the
            // Get, Read, Subscribe and Write methods all use the same instance.
            return _mapper;
        }

        /// <summary>
        /// Restores the saved update rate and deadband of the mapper after the online state has changed in design mode.
        /// </summary>
        protected override void OnOnlineChanged(bool newValue)
        {
            // The base handler runs first, and the saved values are restored only afterwards. The
            // online change is therefore made with the design values set in OnOnlineChanging.
            base.OnOnlineChanged(newValue);

            if (DesignMode)
            {
                // Both values were saved in OnOnlineChanging under the same DesignMode check.
                // Outside design mode neither method touches the mapper.
                _mapper.FastestUpdateRate = _saveFastestUpdateRate;
                _mapper.LowestPercentDeadband = _saveLowestPercentDeadband;
            }
        }

        /// <summary>
        /// Saves the update rate and deadband of the mapper and applies the design values before the online state changes in design mode.
        /// </summary>
        protected override void OnOnlineChanging(bool newValue)
        {
            if (DesignMode)
            {
                // The mapper's own rate and deadband are saved before the base handler runs.
                // OnOnlineChanged restores them after the change, so the design values apply only
                // while the state is changing.
                _saveFastestUpdateRate = _mapper.FastestUpdateRate;
                _saveLowestPercentDeadband = _mapper.LowestPercentDeadband;
                // The constants are applied, not the DesignFastestUpdateRate and
                // DesignLowestPercentDeadband properties.
                _mapper.FastestUpdateRate = DefaultDesignFastestUpdateRate;
                _mapper.LowestPercentDeadband = DefaultDesignLowestPercentDeadband;
            }

            // The base handler runs last, so it already sees the design rate and deadband on the
            // mapper.
            base.OnOnlineChanging(newValue);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAItemBinding CreateItemBinding()
        {
            Ensures(Result<DAItemBinding>() != null);
            // Every new item binding gets new descriptor and parameter objects built from the
            // current templates, so bindings never hold the template objects themselves.
            var result = new DAItemBinding(
                new ServerDescriptor(ServerDescriptorTemplate),
                new DAItemDescriptor(NodeDescriptorTemplate),
                new DAGroupParameters(GroupParametersTemplate),
                new DAReadParameters(ReadParametersTemplate));
            return result;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeBindingGroups()
        {
            // An empty collection is not serialized.
            return BindingGroups.Count != 0;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAPropertyBinding CreatePropertyBinding()
        {
            Ensures(Result<DAPropertyBinding>() != null);
            // Property bindings take the node and property templates but no group or read
            // parameters.
            var result = new DAPropertyBinding(
                new ServerDescriptor(ServerDescriptorTemplate),
                new DANodeDescriptor(NodeDescriptorTemplate),
                new DAPropertyDescriptor(PropertyDescriptorTemplate));
            return result;
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        private bool ShouldSerializeDefaultBindingGroup()
        {
            // The default group is written only when it differs by Equals from a newly created
            // default group.
            return !DefaultBindingGroup.Equals(CreateDefaultBindingGroup());
        }

        private void ResetGroupParametersTemplate()
        {
            // Each reset gives the binder a new instance built from the shared static default, so
            // the static value is never the object that gets edited.
            GroupParametersTemplate = new DAGroupParameters(DefaultGroupParametersTemplate);
        }

        private void ResetNodeDescriptorTemplate()
        {
            NodeDescriptorTemplate = new DANodeDescriptor(DefaultNodeDescriptorTemplate);
        }

        private void ResetPropertyDescriptorTemplate()
        {
            PropertyDescriptorTemplate = new DAPropertyDescriptor(DefaultPropertyDescriptorTemplate);
        }

        private void ResetReadParametersTemplate()
        {
            ReadParametersTemplate = new DAReadParameters(DefaultReadParametersTemplate);
        }

        private bool ShouldSerializeGroupParametersTemplate()
        {
            // The template is serialized only when it is not the shared default instance. The same
            // rule applies to the three methods below.
            return GroupParametersTemplate != DefaultGroupParametersTemplate;
        }

        private bool ShouldSerializeNodeDescriptorTemplate()
        {
            return NodeDescriptorTemplate != DefaultNodeDescriptorTemplate;
        }

        private bool ShouldSerializePropertyDescriptorTemplate()
        {
            return PropertyDescriptorTemplate != DefaultPropertyDescriptorTemplate;
        }

        private bool ShouldSerializeReadParametersTemplate()
        {
            return ReadParametersTemplate != DefaultReadParametersTemplate;
        }

        /// <summary>
        /// Default value of the group parameters template.
        /// </summary>
        [NotNull]
        private static readonly DAGroupParameters DefaultGroupParametersTemplate = new DAGroupParameters(DABinder.DefaultTemplateRequestedUpdateRate);

        /// <summary>
        /// Default value of the node descriptor template.
        /// </summary>
        [NotNull]
        private static readonly DANodeDescriptor DefaultNodeDescriptorTemplate = DANodeDescriptor.Null;

        /// <summary>
        /// Default value of the property descriptor template.
        /// </summary>
        [NotNull]
        private static readonly DAPropertyDescriptor DefaultPropertyDescriptorTemplate = DAPropertyDescriptor.Null;

        /// <summary>
        /// Default value of the read parameters template.
        /// </summary>
        [NotNull]
        private static readonly DAReadParameters DefaultReadParametersTemplate = DAReadParameters.Default;

        #region Object Invariant

        /// <summary>
        /// The static defaults and all instance fields must stay non-null. Any new assignment path
        /// has to keep this true.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Invariant(DefaultGroupParametersTemplate != null);
            Invariant(DefaultNodeDescriptorTemplate != null);
            Invariant(DefaultPropertyDescriptorTemplate != null);
            Invariant(DefaultReadParametersTemplate != null);
            Invariant(_bindingGroups != null);
            Invariant(_groupParametersTemplate != null);
            Invariant(_mapper != null);
            Invariant(_nodeDescriptorTemplate != null);
            Invariant(_propertyDescriptorTemplate != null);
            Invariant(_readParametersTemplate != null);
        }

        #endregion
    }
}
