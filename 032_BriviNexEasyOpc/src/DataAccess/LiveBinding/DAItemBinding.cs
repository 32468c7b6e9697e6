using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    /// <summary>
    /// Live binding between OPC-DA source(s) and target(s).
    /// </summary>
    /// <remarks>
    /// <para>To use this component, set <see cref="ItemDescriptor"/> and <see cref="BaseBinding{TMapping}.Sources"/>
    /// or <see cref="BaseBinding{TMapping}.Targets"/> or both, and execute method <see cref="BaseBinding{TMapping}.Attach"/>.</para>
    /// </remarks>
    [ToolboxItem(false)]
    [Designable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [TypeConverter(typeof(DAItemBindingTypeConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DAItemBinding : DABinding, ICloneable
    {
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance by cloning the specified item binding instance.
        /// </summary>
        /// <param name="itemBinding">An existing instance to clone.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding([NotNull] DAItemBinding itemBinding) : base(itemBinding)
        {
            // The base copy constructor has already run by this point, so this check only takes
            // effect after the base has used the argument.
            ContractUtils.RequiresNotNull(itemBinding, nameof(itemBinding));
        }

        /// <summary>
        /// Initializes a new instance and adds it to the container specified.
        /// </summary>
        /// <param name="container">The container to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding([NotNull] IContainer container) : base(container)
        {
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        /// <summary>
        /// Initializes a new instance with parameters.
        /// </summary>
        /// <param name="serverDescriptor">OPC server instance descriptor.</param>
        /// <param name="itemDescriptor">OPC item instance descriptor.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="readParameters">OPC read parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [NotNull] DAReadParameters readParameters)
            : base(serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            // These assignments run after the base constructor and its Construct call, so they
            // replace the defaults that Construct installed rather than being replaced by them.
            ItemDescriptor = itemDescriptor;
            GroupParameters = groupParameters;
            ReadParameters = readParameters;
        }

        #endregion

        #region Public constants and read-only variables

        /// <summary>
        /// The default mapping kind
        /// </summary>
        public const DAItemMappingKind DefaultMappingKind = DAItemMappingKind.ValueOrErrorResultCode;

        /// <summary>
        /// The default mapping operations
        /// </summary>
        public const DAItemMappingOperations DefaultMappingOperations =
            DAItemMappingOperations.Read | DAItemMappingOperations.Subscribe;

        /// <summary>
        /// Shared default used both as the source for resets and as the reference value when
        /// deciding serialization.
        /// </summary>
        [NotNull]
        private static readonly DAItemDescriptor DefaultItemDescriptor = DAItemDescriptor.Null;

        [NotNull]
        private static readonly DAGroupParameters DefaultGroupParameters = DAGroupParameters.Default;

        [NotNull]
        private static readonly DAReadParameters DefaultReadParameters = DAReadParameters.Default;
        #endregion

        #region Operator overloading

        /// <summary>
        /// Performs an equality check on two instances.
        /// </summary>
        /// <param name="left">The instance that is to the left of the equality operator.</param>
        /// <param name="right">The instance that is to the right of the equality operator.</param>
        /// <returns>
        /// 	<c>true</c> if object instances are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemBinding left, [CanBeNull] DAItemBinding right)
        {
            // Delegates to the static object equality, so two null references are equal and a
            // single null is unequal without calling instance code.
            return Equals(left, right);
        }

        ///<summary>
        ///Overrides the != operator to support the comparison of value objects. It is overridden as per the design guidelines.
        ///</summary>
        ///<param name="left">The object instance to the left of the operator.</param>
        ///<param name="right">>The object instance to the right of the operator.</param>
        ///<returns>true if the specified objects are unequal, otherwise, false.</returns>
        public static bool operator !=([CanBeNull] DAItemBinding left, [CanBeNull] DAItemBinding right)
        {
            // Defined as the exact negation of the equality operator so the two can never
            // disagree.
            return !Equals(left, right);
        }

        #endregion

        #region Class invariant

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // The shared defaults are assigned once at type initialization and must stay non-null,
            // since reset and serialization checks depend on them.
            Contract.Invariant(DefaultItemDescriptor != null);
            Contract.Invariant(DefaultGroupParameters != null);
            Contract.Invariant(DefaultReadParameters != null);
        }

        #endregion

        #region Private variables

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAGroupParameters _groupParameters;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemDescriptor _itemDescriptor;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _readEventSource;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAReadParameters _readParameters;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _writeEventSource;

        /// <summary>
        /// Starts at the public default constant so the DefaultValue attribute on MappingKind
        /// matches a fresh instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemMappingKind _mappingKind = DefaultMappingKind;

        /// <summary>
        /// Starts at Read and Subscribe, matching the DefaultValue attribute, so Write is off until
        /// requested.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemMappingOperations _mappingOperations = DefaultMappingOperations;

        #endregion

        #region Public properties

        /// <summary>
        /// The current data binding mapping.
        /// </summary>
        [Browsable(false)]
        [CanBeNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DAClientItemMapping CurrentMapping => (DAClientItemMapping)base.CurrentMapping;

        /// <summary>
        /// The kind of mapping for this OPC-DA item, e.g. a Value, Timestamp, ErrorMessage, or other.
        /// </summary>
        [Category("Binding")]
        [Description("The kind of mapping for this OPC-DA item, e.g. a Value, Timestamp, ErrorMessage, or other.")]
        [DefaultValue(DefaultMappingKind)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ErrorMessage")]
        public DAItemMappingKind MappingKind
        {
            set
            {
                // The old value is kept so a change notification is raised only when the value
                // differs; assigning the same kind is silent.
                var oldValue = _mappingKind;
                _mappingKind = value;
                if (_mappingKind != oldValue)
                {
                    OnPropertyChanged(nameof(MappingKind));
                }
            }
            get { return _mappingKind; }
        }

        /// <summary>
        /// The operations this binding will be involved in, such as Read, Write, or Subscribe.
        /// </summary>
        [Category("Binding")]
        [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
        [DefaultValue(DefaultMappingOperations)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public DAItemMappingOperations MappingOperations
        {
            set
            {
                // Raises a change notification only on a real change; the RefreshProperties
                // attribute makes designers reread all properties when it does.
                var oldValue = _mappingOperations;
                _mappingOperations = value;
                if (_mappingOperations != oldValue)
                {
                    OnPropertyChanged(nameof(MappingOperations));
                }
            }
            get { return _mappingOperations; }
        }

        /// <summary>
        /// Contains information necessary to identify an OPC item, such as its Item Id.
        /// </summary>
        [Category("Source")]
        [Description("Contains information necessary to identify an OPC item, such as its Item Id.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAItemDescriptor ItemDescriptor
        {
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected here, which is what keeps the backing field non-null as the
                // object invariant demands.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _itemDescriptor = value;
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                return _itemDescriptor;
            }
        }

        /// <summary>
        /// OPC group parameters, such as the requested update rate, to be used for this binding.
        /// </summary>
        [Category("Source")]
        [Description("OPC group parameters, such as the requested update rate, to be used for this binding.")]
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAGroupParameters GroupParameters
        {
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // States that after the assignment the backing field is never null, which follows
                // from the check above.
                Contract.Ensures(_groupParameters != null);
                _groupParameters = value;
            }

            get
            {
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                return _groupParameters;
            }
        }

        /// <summary>
        /// Event triggered by this source executes the Read operation.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Read operation.")]
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EventSource ReadEventSource
        {
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _readEventSource = value;
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return _readEventSource;
            }
        }

        /// <summary>
        /// Parameters for OPC reading, such the source of the value and its age.
        /// </summary>
        [Category("Source")]
        [Description("Parameters for OPC reading, such the source of the value and its age.")]
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAReadParameters ReadParameters
        {
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _readParameters = value;
            }

            get
            {
                ContractUtils.EnsuresNotNullResult<DAReadParameters>();
                return _readParameters;
            }
        }

        /// <summary>
        /// Event triggered by this source executes the Write operation.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Write operation.")]
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EventSource WriteEventSource
        {
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _writeEventSource = value;
            }
            get
            {
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return _writeEventSource;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes OPC-DA Read operation on the item binding, reading from the source and writing to target(s) as appropriate.
        /// </summary>
        public void ExecuteRead()
        {
            // Read may run only on an attached binding that has a current mapper; either condition
            // failing stops the call.
            Contract.Requires(IsAttached, "The OPC-DA item binding must be attached in order to execute the Read operation.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAItemBinding_ExecuteRead_CurrentMapper_Null);
        }

        /// <summary>
        /// Executes OPC-DA Write operation on the item binding, reading from source(s) as appropriate and writing to the OPC-DA target.
        /// </summary>
        public void ExecuteWrite()
        {
            // Write has the same preconditions as Read: attached and a current mapper.
            Contract.Requires(IsAttached, "The OPC-DA item binding must be attached in order to execute the Write operation.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAItemBinding_ExecuteWrite_CurrentMapper_Null);
        }
        #endregion

        #region Public methods overriding base class

        /// <summary>
        /// Retrieves the description of the mapping.
        /// </summary>
        /// <returns>Description text; can be empty.</returns>
        public override string GetMappingDescription()
        {
            // The mapping kind is followed by the operations in parentheses, for example with the
            // defaults the text starts with "ValueOrErrorResultCode (" followed by the operations
            // value.
            return String.Format(CultureInfo.CurrentCulture, "{0} ({1})", MappingKind, MappingOperations);
        }

        /// <summary>
        /// Retrieves the description of the binding source.
        /// </summary>
        /// <returns>Description text; can be empty.</returns>
        [NotNull]
        [ContractVerification(false)]
        public override string GetSourceDescription()
        {
            var itemDescriptor = ItemDescriptor;
            // When no descriptor is present the result is an empty string rather than null,
            // matching the NotNull result; otherwise the text includes the server URL.
            return (itemDescriptor == null) ? "" : itemDescriptor.MakeArgumentString(includeServerUrl: true);
        }

        #endregion

        #region ICloneable members

        /// <summary>
        /// Explicit implementation keeps the untyped Clone off the public surface while the private
        /// typed Clone returns a DAItemBinding.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Constructs the instance after it has been constructed. It should be overridden rather than the main constructor.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();
            // Each reset goes through the public setter, which rejects null, so after this
            // sequence all five backing fields satisfy the object invariant.
            ResetItemDescriptor();
            ResetGroupParameters();
            ResetReadParameters();
            ResetReadEventSource();
            ResetWriteEventSource();
        }

        /// <summary>
        /// Creates a new instance of the mapping corresponding to this binding.
        /// </summary>
        /// <returns>A new mapping.</returns>
        protected override AbstractMapping CreateMapping()
        {
            // Mappings are always typed as object, so the data type does not depend on the item or
            // its kind.
            var dataType = typeof(object);

            // The mapping is created from the current kind and operations, so changes to them take
            // effect only for mappings created afterwards.
            return new DAClientItemMapping(dataType, MappingKind, MappingOperations);
        }

        /// <summary>
        /// Creates a new instance of the mapping source corresponding to this binding.
        /// </summary>
        /// <returns>A new source.</returns>
        protected override AbstractMappingSource CreateMappingSource()
        {
            // The source captures the descriptor and parameter objects held at this moment
            // together with the server descriptor from the base.
            return new DAClientItemSource(ServerDescriptor, ItemDescriptor, GroupParameters, ReadParameters);
        }

        /// <summary>
        /// Implements generated behavior of <see cref="Equals(object)"/>.
        /// </summary>
        /// <remarks><para>Only to be overridden by the generated code. Never base your own code on this method.</para></remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemBinding other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return false;
        }

        /// <summary>
        /// Implements generated behavior of <see cref="Object.Equals(object)"/>.
        /// </summary>
        /// <remarks><para>Only to be overridden by the generated code.</para></remarks>
        /// <remarks><para>Never base your own code on this method.</para></remarks>
        protected override bool Equals2(Object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type is required, so an instance of a derived class never compares
            // equal to a plain DAItemBinding even when the cast would succeed.
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAItemBinding)obj);
        }

        /// <summary>
        /// Implements generated behavior of <see cref="Object.GetHashCode"/>.
        /// </summary>
        /// <remarks><para>Only to be overridden by the generated code.</para></remarks>
        /// <remarks><para>Never base your own code on this method.</para></remarks>
        protected override int GetHashCode2()
        {
            // The item descriptor is folded in with XOR on top of the base hash; two bindings
            // differing only in their item get different hashes whenever the descriptor hashes
            // differ.
            var hashCode = base.GetHashCode2();
            hashCode ^= ItemDescriptor.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Make (or break) event links.
        /// </summary>
        /// <remarks><para>Only to be overridden by the generated code. Never base your own code on this method.</para></remarks>
        /// <param name="binder">Binder instance to make or break the links on.</param>
        /// <param name="make"><c>True</c> to make, <c>false</c> to break the links.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void MakeLinks([NotNull] BinderBase binder, bool make)
        {
            // The base links are handled first; both event sources then use the same make flag, so
            // a call with false undoes exactly the links a call with true made.
            base.MakeLinks(binder, make);
            binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        #endregion

        #region Own properties "short hand" methods

        /// <summary>
        /// Resets <see cref="ItemDescriptor" /> to its default value.
        /// </summary>
        protected void ResetItemDescriptor()
        {
            // A new descriptor is built from the shared default instead of storing the default
            // itself, so each binding holds its own object.
            ItemDescriptor = new DAItemDescriptor(DefaultItemDescriptor);
        }

        /// <summary>
        /// Resets <see cref="GroupParameters" /> to its default value.
        /// </summary>
        protected void ResetGroupParameters()
        {
            GroupParameters = new DAGroupParameters(DefaultGroupParameters);
        }

        /// <summary>
        /// Resets <see cref="ReadEventSource" /> to its default value.
        /// </summary>
        protected void ResetReadEventSource()
        {
            ReadEventSource = new EventSource();
        }

        /// <summary>
        /// Resets <see cref="ReadParameters" /> to its default value.
        /// </summary>
        protected void ResetReadParameters()
        {
            ReadParameters = new DAReadParameters(DefaultReadParameters);
        }

        /// <summary>
        /// Resets <see cref="WriteEventSource" /> to its default value.
        /// </summary>
        protected void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="ItemDescriptor"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the property should be serialized; <see langword="false" /> if the value is its default value.
        /// </returns>
        protected bool ShouldSerializeItemDescriptor()
        {
            // The default is compared against the current value to decide serialization; a value
            // equal to the default is left out of the designer's generated code.
            return ItemDescriptor != DefaultItemDescriptor;
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="GroupParameters"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the property should be serialized; <see langword="false" /> if the value is its default value.
        /// </returns>
        protected bool ShouldSerializeGroupParameters()
        {
            return GroupParameters != DefaultGroupParameters;
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="ReadEventSource"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the property should be serialized; <see langword="false" /> if the value is its default value.
        /// </returns>
        protected bool ShouldSerializeReadEventSource()
        {
            // Event sources reset to a new EventSource and are written out only when they are not
            // null-valued, so an unlinked event adds nothing to serialized output.
            return !ReadEventSource.IsNull;
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="ReadParameters"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the property should be serialized; <see langword="false" /> if the value is its default value.
        /// </returns>
        protected bool ShouldSerializeReadParameters()
        {
            return ReadParameters != DefaultReadParameters;
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="WriteEventSource"/> should be serialized.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the property should be serialized; <see langword="false" /> if the value is its default value.
        /// </returns>
        protected bool ShouldSerializeWriteEventSource()
        {
            return !WriteEventSource.IsNull;
        }

        #endregion

        #region Misc. helpers

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAItemBinding Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemBinding>();
            // The copy constructor is used, so the clone starts from this instance's base state.
            var newInstance = new DAItemBinding(this);
            return newInstance;
        }

        // ReSharper disable UnusedParameter.Local

        private void GroupParametersOnPropertyChanged
        (
            [NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Property change handlers require both a sender and arguments; a null for either
            // fails the precondition.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        private void ItemDescriptorOnPropertyChanged
        (
            [NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        // ReSharper restore UnusedParameter.Local

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every public property getter promises a non-null result, which relies on these
            // fields never being null after construction.
            Contract.Invariant(_groupParameters != null);
            Contract.Invariant(_itemDescriptor != null);
            Contract.Invariant(_readEventSource != null);
            Contract.Invariant(_readParameters != null);
            Contract.Invariant(_writeEventSource != null);
        }

        // ReSharper disable UnusedParameter.Local

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // The Read event link may fire only while attached; links are made and broken through
            // MakeLinks, so firing after detach fails this check.
            Contract.Requires(IsAttached, "The OPC-DA item binding must be attached in the event handler for Read.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAItemBinding_ReadEventHandler_CurrentMapper_Null);
        }

        private void ReadParametersOnPropertyChanged
        (
            [NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // Same rule as the Read handler: the Write event must arrive while the binding is
            // attached and has a mapper.
            Contract.Requires(IsAttached, "The OPC-DA item binding must be attached in the event handler for Write.");
            ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAItemBinding_WriteEventHandler_CurrentMapper_Null);
        }
        #endregion
    }
}
