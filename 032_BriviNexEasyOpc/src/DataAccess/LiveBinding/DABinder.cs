/*
 * Adapts the generic live-binding machinery of CommonBinder to OPC Data Access. It creates
 * DAItemBinding and DAPropertyBinding objects, attaches them, and passes get, read, subscribe and
 * write requests over binding groups to the base class, but only while the binder is online. Each
 * new binding copies its node descriptor, property descriptor, group parameters and read
 * parameters from four per-binder templates. Construct and BeginInit reset those templates to
 * fresh instances built from static defaults. The base class gets its binding groups, default
 * group and mapper through the Create* overrides. CreateMapper returns the same DAClientMapper
 * that Mapper exposes, so the base class and callers share one object. In design mode, going
 * online or offline briefly swaps the mapper's fastest update rate and lowest percent deadband for
 * the Design* values and restores them afterwards.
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
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.EasyOpc.LiveBinding;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    /// <summary>
    ///     OBSOLETE: Provides binding to OPC Data Access items and properties.
    /// </summary>
    /// <seealso cref="EasyDAClient" />
    /// <seealso cref="DABindingGroup" />
    /// <seealso cref="DAItemBinding" />
    /// <seealso cref="DAPropertyBinding" />
    /// <seealso cref="DAGroupParameters" />
    /// <seealso cref="DANodeDescriptor" />
    /// <seealso cref="DAPropertyDescriptor" />
    /// <seealso cref="DAReadParameters" />
    /// <remarks>
    ///     <para>
    ///         Instances of this component can be created using
    ///         <see cref="IBriviNexContainer.Create(Type[])" />
    ///         or <see cref="IBriviNexContainer.Create(Type[],IContainer)" />
    ///         from <see cref="IBriviNexContainer" />. Many individual BriviNex components can thus be grouped together
    ///         from multiple assemblies, in any mixture of compiled BriviNex assemblies.
    ///     </para>
    /// </remarks>
    [Description("OBSOLETE: Provides binding to OPC Data Access items and properties.")]
    [Designable]
    [Designer("BriviNex.EasyOpc.Design.DataAccess.DABinderDesigner, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(DABinder))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.CommonBinderToolboxItem, BriviNex.EasyOpcClassicToolbox, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DABinder : CommonBinder, ISupportInitialize
    {
        // Backing store for BindingGroups. CreateBindingGroups returns this same instance rather
        // than a snapshot, so groups added through BindingGroups are what the base class sees.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Collection<DABindingGroup> _bindingGroups = new Collection<DABindingGroup>();

        // Null until a client is assigned. The Client setter refuses to change it while the mapper
        // still has subscribed items.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAClient _client;

        // Group parameters template. It is never null after Construct, because
        // ResetGroupParametersTemplate assigns it there and ObjectInvariant checks it.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAGroupParameters _groupParametersTemplate;

        // The single mapper this binder owns. It is readonly, so Mapper and CreateMapper always
        // return this one instance. It is marked NonSerialized, so it is not part of the binder's
        // runtime serialized state. OptionName is fixed to "LiveBinding" when the field is
        // created.
        [NonSerialized]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly DAClientMapper _mapper = new DAClientMapper { OptionName = "LiveBinding" };

        // Node descriptor template. CreateItemBinding builds each new item binding's descriptor
        // from it.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DANodeDescriptor _nodeDescriptorTemplate;

        // Property descriptor template. CreatePropertyBinding builds each new property binding's
        // descriptor from it.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyDescriptor _propertyDescriptorTemplate;

        // Read parameters template. Both binding kinds build their read parameters from it.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAReadParameters _readParametersTemplate;

        // Shared by every DABinder. The Reset* methods build new objects from it, and the
        // ShouldSerialize* methods compare the current template against it to decide whether the
        // designer writes the template out.
        [NotNull]
        private static readonly DAGroupParameters DefaultGroupParametersTemplate = new DAGroupParameters(1000);

        [NotNull]
        private static readonly DANodeDescriptor DefaultNodeDescriptorTemplate = DANodeDescriptor.Null;

        [NotNull]
        private static readonly DAPropertyDescriptor DefaultPropertyDescriptorTemplate = DAPropertyDescriptor.Null;

        [NotNull]
        private static readonly DAReadParameters DefaultReadParametersTemplate = DAReadParameters.Default;

        // Matches the DefaultValue attribute on DesignFastestUpdateRate and the value Construct
        // assigns. Keeping them equal lets the designer treat an untouched value as default and
        // skip serializing it.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const int DefaultDesignFastestUpdateRate = 1000;

        // Same pairing as above, for DesignLowestPercentDeadband. Construct assigns this value and
        // the property's DefaultValue attribute names it.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public const float DefaultDesignLowestPercentDeadband = 0.001f;

        public const int DefaultTemplateRequestedUpdateRate = 1000;

        // Holds the mapper's own fastest update rate while a design-mode online change is in
        // progress. OnOnlineChanging fills it and OnOnlineChanged writes it back.
        private int _saveFastestUpdateRate;

        // Holds the mapper's own lowest percent deadband across a design-mode online change, in
        // the same way as _saveFastestUpdateRate.
        private float _saveLowestPercentDeadband;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DABinder" /> class. </summary>
        /// <param name="container">Container to use.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public DABinder([NotNull] IContainer container)
            : base(container)
        {
            // Rejects a null container through the contract helper.
            ContractUtils.RequiresNotNull(container, "container");
        }

        // Code Contracts invariant method for the static default templates. All four are assigned
        // once in field initializers, so these conditions hold from type initialization on.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(DefaultGroupParametersTemplate != null);
            Contract.Invariant(DefaultNodeDescriptorTemplate != null);
            Contract.Invariant(DefaultPropertyDescriptorTemplate != null);
            Contract.Invariant(DefaultReadParametersTemplate != null);
        }

        /// <summary>
        ///     Gets the collection of binding groups associated with this binder.
        /// </summary>
        /// <remarks>
        ///     Binding groups can be used to define common properties for similar bindings.
        /// </remarks>
        [NotNull]
        [Description("A collection of binding groups that define common properties for similar bindings.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public Collection<DABindingGroup> BindingGroups
        {
            get
            {
                // Returns the live backing collection, not a copy. Changes made through it affect
                // the groups the base class works with.
                ContractUtils.EnsuresNotNullResult<Collection<DABindingGroup>>();
                return _bindingGroups;
            }
        }

        /// <summary>
        ///     Gets or sets the EasyDAClient component to use with this binder.
        /// </summary>
        /// <seealso cref="EasyDAClient" />
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The EasyDAClient component to use with this binder. A default client component will be used if none specified.")]
        [PropertyBehavior(true)]
        [TypeConverter(typeof (ReferenceConverter))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
        public EasyDAClient Client
        {
            get { return _client; }
            set
            {
                // The client can be reassigned to the value it already has at any time. Assigning
                // a different client is only allowed while the mapper has zero subscribed items.
                // This keeps existing subscriptions from being left on a client the binder no
                // longer uses.
                Contract.Requires((value == Client) || (Mapper.SubscribedItemCount == 0));
                _client = value;
            }
        }

        /// <summary>
        ///     Gets the default binding group used with bindings that have no <see cref="CommonBinding.BindingGroup" /> specified.
        /// </summary>
        [NotNull]
        [Description("The binding group used with bindings that have no binding group specified.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DABindingGroup DefaultBindingGroup
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DABindingGroup>();
                // The cast succeeds because the base default group comes from
                // CreateDefaultBindingGroup, which returns a DABindingGroup.
                return (DABindingGroup) BaseDefaultBindingGroup;
            }
        }

        /// <summary>
        ///     OBSOLETE: Gets or sets the fastest update rate to use when the design is made online.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [DefaultValue(DefaultDesignFastestUpdateRate)]
        [Description("Fastest update rate used when the design is made online.")]
        [PropertyBehavior(true)]
        public int DesignFastestUpdateRate { get; set; }

        /// <summary>
        ///     Gets or sets the lowest percent deadband to use when the design is made online.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Design")]
        [DefaultValue(DefaultDesignLowestPercentDeadband)]
        [Description("Lowest percent deadband used when the design is made online.")]
        [PropertyBehavior(true)]
        public float DesignLowestPercentDeadband { get; set; }

        /// <summary>
        ///     Gets or sets the template used for the OPC group parameters in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC group parameters in newly added bindings.")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DAGroupParameters GroupParametersTemplate
        {
            [NotNull]
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                return _groupParametersTemplate;
            }
            [DebuggerStepThrough]
            set
            {
                // Null is refused, so the non-null invariant on _groupParametersTemplate holds
                // after every assignment.
                ContractUtils.RequiresNotNull(value, "value");
                _groupParametersTemplate = value;
            }
        }

        /// <summary>
        ///     Gets the client mapper used by this binder.
        /// </summary>
        [NotNull]
        [Description("The client mapper used by this binder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Category("Misc")]
        public DAClientMapper Mapper
        {
            [NotNull]
            [DebuggerStepThrough]
            get
            {
                // Returns the readonly field, the same object CreateMapper hands to the base
                // class.
                ContractUtils.EnsuresNotNullResult<DAClientMapper>();
                return _mapper;
            }
        }

        /// <summary>
        ///     Gets or sets the template used for the OPC node descriptor in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC node descriptor in newly added bindings.")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DANodeDescriptor NodeDescriptorTemplate
        {
            [NotNull]
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return _nodeDescriptorTemplate;
            }
            [DebuggerStepThrough]
            set
            {
                // Null is refused, so CreateItemBinding always has a descriptor to build from.
                ContractUtils.RequiresNotNull(value, "value");
                _nodeDescriptorTemplate = value;
            }
        }

        /// <summary>
        ///     Gets or sets the template used for the OPC property descriptor in newly added bindings.
        /// </summary>
        [Category("Templates")]
        [Description("Template for OPC property descriptor in newly added bindings.")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DAPropertyDescriptor PropertyDescriptorTemplate
        {
            [NotNull]
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
                return _propertyDescriptorTemplate;
            }
            [DebuggerStepThrough]
            set
            {
                // Null is refused, so CreatePropertyBinding always has a descriptor to build from.
                ContractUtils.RequiresNotNull(value, "value");
                _propertyDescriptorTemplate = value;
            }
        }

        /// <summary>
        ///     Gets or sets the template used for the OPC read parameters in newly added bindings.
        /// </summary>
        /// <remarks>
        ///     Please note that <strong>this property won't be effective</strong> unless there is an
        ///     <see cref="EasyDAReader" /> connected to the <see cref="Client" /> property.
        /// </remarks>
        [Category("Templates")]
        [Description("Template for OPC read parameters in newly added bindings.")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DAReadParameters ReadParametersTemplate
        {
            [NotNull]
            [DebuggerStepThrough]
            get
            {
                ContractUtils.EnsuresNotNullResult<DAReadParameters>();
                return _readParametersTemplate;
            }
            [DebuggerStepThrough]
            set
            {
                // Null is refused, so both binding factories always have read parameters to build
                // from.
                ContractUtils.RequiresNotNull(value, "value");
                _readParametersTemplate = value;
            }
        }

        public void Get()
        {
            // Fails with InvalidOperationException and the resource message when Online is false.
            // Otherwise it passes to the base class to get values for the bindings.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            base.Get();
        }

        public void Get([CanBeNull] DABindingGroup bindingGroup)
        {
            // Same online requirement as the parameterless overload. The group may be null, and
            // that null is passed to the base class unchanged.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            base.Get(bindingGroup);
        }

        public void Get([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            // A null sequence is rejected before the online state is checked, so a null argument
            // is reported even when the binder is offline.
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Get_NotOnline);

            base.Get(bindingGroups);
        }

        public void Read()
        {
            // Reading is refused with InvalidOperationException unless the binder is online.
            // Otherwise it delegates to the base class.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            base.Read();
        }

        public void Read([CanBeNull] DABindingGroup bindingGroup)
        {
            // Same online requirement. A null group is allowed and passed to the base class as is.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            base.Read(bindingGroup);
        }

        public void Read([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            // The sequence is checked for null first, then the online state.
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Read_NotOnline);

            base.Read(bindingGroups);
        }

        public void Subscribe(bool active)
        {
            // The active flag is passed to the base class unchanged. The only check made here is
            // that the binder is online.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            base.Subscribe(active);
        }

        public void Subscribe(bool active, [CanBeNull] DABindingGroup bindingGroup)
        {
            // Same online requirement. The group may be null.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            base.Subscribe(active, bindingGroup);
        }

        public void Subscribe(bool active, [NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            // A null sequence is rejected, then the online state is checked, before delegating
            // with the active flag.
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Subscribe_NotOnline);

            base.Subscribe(active, bindingGroups);
        }

        public void Write()
        {
            // Writing is refused with InvalidOperationException unless the binder is online.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);

            base.Write();
        }

        public void Write([CanBeNull] DABindingGroup bindingGroup)
        {
            // Same online requirement. A null group is passed to the base class as is.
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);

            base.Write(bindingGroup);
        }

        public void Write([NotNull] IEnumerable<DABindingGroup> bindingGroups)
        {
            Contract.Requires<InvalidOperationException>(Online, Resource1.DABinder_Write_NotOnline);
            ContractUtils.RequiresNotNull(bindingGroups, "bindingGroups");

            base.Write(bindingGroups);
        }

        /// <summary>
        ///     Binds a binder to a value-providing object.
        /// </summary>
        /// <param name="binding">Binding to perform.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void Bind([NotNull] IAbstractBinding binding)
        {
            // Dispatches on the runtime type of the binding. Item bindings are tried first, then
            // property bindings, and each goes to the matching AttachBinding overload.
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

            // Any binding that is neither a DAItemBinding nor a DAPropertyBinding is rejected with
            // ArgumentException. The message includes the binding's actual type.
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DABinder_Bind_InvalidBindingType, binding.GetType()), "binding");
        }

        public override IAbstractBinding CreateBinding(Type bindingType)
        {
            // Compares exact Type objects, so a type derived from DAItemBinding or
            // DAPropertyBinding does not match either branch and ends in the ArgumentException
            // below.
            if (bindingType == typeof (DAItemBinding))
            {
                return CreateItemBinding();
            }
            if (bindingType == typeof (DAPropertyBinding))
            {
                return CreatePropertyBinding();
            }
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DABinder_CreateBinding_InvalidBindingType, bindingType), "bindingType");
        }

        public override IEnumerable<Type> GetBindingTypes()
        {
            // Returns a new array on every call, listing item bindings before property bindings.
            // These are the two types CreateBinding accepts.
            return new[] { typeof (DAItemBinding), typeof (DAPropertyBinding) };
        }

        public void BeginInit()
        {
            // Before serialized property values are applied, every template is reset to a fresh
            // default instance. Templates absent from the serialized data therefore stay at their
            // defaults rather than keeping earlier values.
            ResetGroupParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetPropertyDescriptorTemplate();
            ResetReadParametersTemplate();
        }

        public void EndInit()
        {
        }

        /// <summary>
        ///     Construct this instance.
        /// </summary>
        protected override void Construct()
        {
            // The base class is constructed first. The design values, the mapper event handler and
            // the templates are set up after it.
            base.Construct();

            // Uses the same constants as the DefaultValue attributes, so freshly built binders
            // serialize neither Design* property.
            DesignFastestUpdateRate = DefaultDesignFastestUpdateRate;
            DesignLowestPercentDeadband = DefaultDesignLowestPercentDeadband;

            // Subscribes MapperOnUpdateFailure to the mapper's UpdateFailure event. The mapper
            // field is readonly, so this hookup stays attached to the one mapper for the binder's
            // lifetime.
            Mapper.UpdateFailure += MapperOnUpdateFailure;

            // Gives all four templates their starting values here, which establishes the non-null
            // invariants checked by ObjectInvariant.
            ResetGroupParametersTemplate();
            ResetNodeDescriptorTemplate();
            ResetPropertyDescriptorTemplate();
            ResetReadParametersTemplate();

            // Limits the binder to the Data Access server family.
            ServerFamilies = EasyOpc.ServerFamilies.Da;
        }

        protected override IEnumerable<AbstractBindingGroup> CreateBindingGroups()
        {
            // Returns the instance field itself, so the base class and BindingGroups share one
            // collection.
            return _bindingGroups;
        }

        /// <summary>
        ///     Create default binding group.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        protected override AbstractBindingGroup CreateDefaultBindingGroup()
        {
            ContractUtils.EnsuresNotNullResult<AbstractBindingGroup>();
            // A new DABindingGroup is created on each call. DefaultBindingGroup relies on this
            // concrete type when it casts BaseDefaultBindingGroup.
            return new DABindingGroup();
        }

        /// <summary>
        ///     Create mapper to use with this binder.
        /// </summary>
        protected override AbstractMapper CreateMapper()
        {
            ContractUtils.EnsuresNotNullResult<AbstractMapper>();
            // Returns the readonly mapper field rather than creating one, so the base class uses
            // the same mapper that Mapper exposes and Construct subscribed to.
            return _mapper;
        }

        /// <summary>
        ///     On Online changed.
        /// </summary>
        /// <param name="newValue">New value.</param>
        protected override void OnOnlineChanged(bool newValue)
        {
            // Runs in every mode. The restore below applies only in design mode and runs after the
            // base class has processed the new online state. For example, if the mapper's rate was
            // 250 and DesignFastestUpdateRate is 1000, the base sees 1000 during the change and
            // the mapper is back at 250 afterwards.
            base.OnOnlineChanged(newValue);

            if (DesignMode)
            {
                // Restore values changed when "onlining" the controls
                Mapper.FastestUpdateRate = _saveFastestUpdateRate;
                // Applied in both directions, going online and going offline, because nothing here
                // checks newValue.
                Mapper.LowestPercentDeadband = _saveLowestPercentDeadband;
            }
        }

        /// <summary>
        ///     The on online changing.
        /// </summary>
        /// <param name="newValue">
        ///     The new value.
        /// </param>
        protected override void OnOnlineChanging(bool newValue)
        {
            // Only design-mode changes are altered. At run time the mapper's own rate and deadband
            // are used unchanged.
            if (DesignMode)
            {
                // Save values that may get changed when "onlining" the control
                _saveFastestUpdateRate = Mapper.FastestUpdateRate;
                // The current values are saved before they are overwritten. OnOnlineChanged relies
                // on these fields to put the mapper back.
                _saveLowestPercentDeadband = Mapper.LowestPercentDeadband;
                // Change them to suit the online design time
                Mapper.FastestUpdateRate = DesignFastestUpdateRate;
                // Substituted before the base call, so the base class's handling of the change
                // sees the design values.
                Mapper.LowestPercentDeadband = DesignLowestPercentDeadband;
            }
            // Do this last!
            base.OnOnlineChanging(newValue);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeBindingGroups()
        {
            // The groups are serialized only when at least one exists. An empty collection is left
            // out of the designer output.
            return (BindingGroups.Count != 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
        protected bool ShouldSerializeDefaultBindingGroup()
        {
            // Defers to the base decision. A ShouldSerialize method named after the property is
            // what the component model looks up for DefaultBindingGroup.
            return base.ShouldSerializeDefaultBindingGroup();
        }

        // Help control serialization of this component at design time.  
        protected void ResetGroupParametersTemplate()
        {
            // A new object is assigned each time, so the field never holds the shared static
            // default itself.
            GroupParametersTemplate = new DAGroupParameters(DefaultGroupParametersTemplate);
        }

        // Help control serialization of this component at design time.  
        protected void ResetNodeDescriptorTemplate()
        {
            // Builds a new DANodeDescriptor from the static default rather than storing the
            // default instance.
            NodeDescriptorTemplate = new DANodeDescriptor(DefaultNodeDescriptorTemplate);
        }

        // Help control serialization of this component at design time.  
        protected void ResetPropertyDescriptorTemplate()
        {
            // Builds a new DAPropertyDescriptor from the static default rather than storing the
            // default instance.
            PropertyDescriptorTemplate = new DAPropertyDescriptor(DefaultPropertyDescriptorTemplate);
        }

        // Help control serialization of this component at design time.  
        protected void ResetReadParametersTemplate()
        {
            // Builds a new DAReadParameters from the static default rather than storing the
            // default instance.
            ReadParametersTemplate = new DAReadParameters(DefaultReadParametersTemplate);
        }

        protected bool ShouldSerializeGroupParametersTemplate()
        {
            // The designer writes the template out only when it compares unequal to the static
            // default under DAGroupParameters' != operator.
            return (GroupParametersTemplate != DefaultGroupParametersTemplate);
        }

        protected bool ShouldSerializeNodeDescriptorTemplate()
        {
            // Same rule for the node descriptor template, using DANodeDescriptor's != operator.
            return (NodeDescriptorTemplate != DefaultNodeDescriptorTemplate);
        }

        protected bool ShouldSerializePropertyDescriptorTemplate()
        {
            // Same rule for the property descriptor template, using DAPropertyDescriptor's !=
            // operator.
            return (PropertyDescriptorTemplate != DefaultPropertyDescriptorTemplate);
        }

        protected bool ShouldSerializeReadParametersTemplate()
        {
            // Same rule for the read parameters template, using DAReadParameters' != operator.
            return (ReadParametersTemplate != DefaultReadParametersTemplate);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAItemBinding CreateItemBinding()
        {
            ContractUtils.EnsuresNotNullResult<DAItemBinding>();

            // Item bindings default to bidirectional automatic direction. Each parameter object is
            // a new instance built from the current template, so the binding never holds a
            // template object itself. SyncWrite takes DAItemBinding.DefaultSyncWrite.
            var result = new DAItemBinding
            {
                Direction = BindingDirection.BidirectionalAutomatic,
                NodeDescriptor = new DANodeDescriptor(NodeDescriptorTemplate),
                GroupParameters = new DAGroupParameters(GroupParametersTemplate),
                ReadParameters = new DAReadParameters(ReadParametersTemplate),
                SyncWrite = DAItemBinding.DefaultSyncWrite
            };
            return result;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAPropertyBinding CreatePropertyBinding()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyBinding>();

            // Property bindings default to one-way-to-property direction. No node descriptor is
            // set here; the property descriptor template is used instead. The group and read
            // parameters come from the same templates as item bindings.
            var result = new DAPropertyBinding
            {
                Direction = BindingDirection.OneWayToProperty,
                PropertyDescriptor = new DAPropertyDescriptor(PropertyDescriptorTemplate),
                GroupParameters = new DAGroupParameters(GroupParametersTemplate),
                ReadParameters = new DAReadParameters(ReadParametersTemplate),
                SyncWrite = DAPropertyBinding.DefaultSyncWrite
            };
            return result;
        }

        // Code Contracts invariant method for instance state. Every reference field listed must be
        // non-null, which Construct and the null-checking setters maintain.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_bindingGroups != null);
            Contract.Invariant(_groupParametersTemplate != null);
            Contract.Invariant(_mapper != null);
            Contract.Invariant(_nodeDescriptorTemplate != null);
            Contract.Invariant(_propertyDescriptorTemplate != null);
            Contract.Invariant(_readParametersTemplate != null);
        }
    }
}
