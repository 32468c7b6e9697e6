using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.LiveBinding.Internal;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.EasyOpc.DataAccess.Utilities;
using BriviNex.EasyOpc.LiveBinding;

// Code Analysis does not understand CodeContracts well at all; e.g. issues CA1062
[module: SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Scope = "member", Target = "BriviNex.EasyOpc.DataAccess.LiveBinding.DAPropertyBinding.#.ctor(BriviNex.EasyOpc.DataAccess.LiveBinding.DAPropertyBinding)", Justification = "CC")]
[module: SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Scope = "member", Target = "BriviNex.EasyOpc.DataAccess.LiveBinding.DAPropertyBinding.#Clone()", Justification = "This object is being returned, so R# is wrong.")]
[module: SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Scope = "member", Target = "BriviNex.EasyOpc.DataAccess.LiveBinding.DAPropertyBinding.#Equals(BriviNex.EasyOpc.DataAccess.LiveBinding.DAPropertyBinding)", Justification = "CC")]

namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
    #region Class DAPropertyBinding

    /// <summary>
    /// OPC-DA property binding.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A property binding component allows keeping the property of another component synchronized with a value of
    /// an OPC-DA property.
    /// </para>
    /// </remarks>
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [TypeConverter(typeof(DAPropertyBindingTypeConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [ToolboxItem(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class DAPropertyBinding : DABinding, ICloneable
    {
        #region Constants

        /// <summary>
        /// Default value for the <see cref="MappingKind"/>.
        /// </summary>
        public const DAPropertyMappingKind DefaultMappingKind = DAPropertyMappingKind.Value;

        #endregion

        #region Fields

        /// <summary>
        /// Default value of <see cref="NodeDescriptor" />.
        /// </summary>
        [NotNull]
        private static readonly DANodeDescriptor DefaultNodeDescriptor = DANodeDescriptor.Null;

        /// <summary>
        /// Default value of <see cref="PropertyDescriptor" />.
        /// </summary>
        [NotNull]
        private static readonly DAPropertyDescriptor DefaultPropertyDescriptor = DAPropertyDescriptor.Null;

        /// <summary>
        /// Backer store of <see cref="GetEventSource" />.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _getEventSource;

        /// <summary>
        /// Backer store of <see cref="MappingKind" />.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyMappingKind _mappingKind;

        /// <summary>
        /// Backer store of <see cref="NodeDescriptor" />.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DANodeDescriptor _nodeDescriptor;

        /// <summary>
        /// Backer store of <see cref="PropertyDescriptor" />.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAPropertyDescriptor _propertyDescriptor;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyBinding" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAPropertyBinding()
        {
            _mappingKind = DefaultMappingKind;
            Contract.Assume(_nodeDescriptor != null);
            Contract.Assume(_propertyDescriptor != null);
            Contract.Assert(GetEventSource != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyBinding" /> class as a copy of the specified
        /// <see cref="DAPropertyBinding" />.
        /// </summary>
        /// <param name="propertyBinding">
        /// The <see cref="DAPropertyBinding" /> object
        /// whose properties are used to initialize the new <see cref="DAPropertyBinding" />.
        /// Must not be <c>null</c>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "CC")]
        public DAPropertyBinding([NotNull] DAPropertyBinding propertyBinding)
            : base(propertyBinding)
        {
            Contract.Requires<ArgumentNullException>(propertyBinding != null, "propertyBinding");

            // Set before MappingKind is assigned, so the setter compares against the default and
            // raises a change notification only when the copied kind differs.
            _mappingKind = DefaultMappingKind;
            // The event source and both descriptors are copied rather than shared, so editing the
            // clone never changes the original or fires its change handlers.
            GetEventSource = new EventSource(propertyBinding.GetEventSource);
            MappingKind = propertyBinding.MappingKind;
            NodeDescriptor = new DANodeDescriptor(propertyBinding.NodeDescriptor);
            PropertyDescriptor = new DAPropertyDescriptor(propertyBinding.PropertyDescriptor);

            Contract.Assert(_nodeDescriptor != null);
            Contract.Assert(_propertyDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyBinding" /> class with the specified container.
        /// </summary>
        /// <param name="container">The <see cref="T:System.ComponentModel.IContainer" /> to which the component adds itself.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "N/A.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAPropertyBinding([NotNull] IContainer container)
            : base(container)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");

            _mappingKind = DefaultMappingKind;
            Contract.Assume(_nodeDescriptor != null);
            Contract.Assume(_propertyDescriptor != null);
            Contract.Assert(GetEventSource != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyBinding" /> class.
        /// </summary>
        /// <param name="serverDescriptor">The server.</param>
        /// <param name="nodeDescriptor">The node.</param>
        /// <param name="propertyDescriptor">The property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAPropertyBinding(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
            : base(serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Requires<ArgumentNullException>(propertyDescriptor != null, "propertyDescriptor");

            _mappingKind = DefaultMappingKind;
            NodeDescriptor = nodeDescriptor;
            PropertyDescriptor = propertyDescriptor;
            Contract.Assert(_nodeDescriptor != null);
            Contract.Assert(_propertyDescriptor != null);
            Contract.Assume(GetEventSource != null);
        }

        #endregion

        #region Operator overloading

        /// <summary>
        /// Determines whether two specified objects have the same value.
        /// </summary>
        /// <param name="left">The left <see cref="DAPropertyBinding" />.</param>
        /// <param name="right">The right <see cref="DAPropertyBinding" />.</param>
        /// <returns>
        /// True if two instances of <see cref="DAPropertyBinding" /> have the same values of members, otherwise false.
        /// </returns>
        public static bool operator ==(
            [CanBeNull] DAPropertyBinding left,
            [CanBeNull] DAPropertyBinding right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="DAPropertyBinding" /> objects have different values.
        /// </summary>
        /// <param name="left">The left <see cref="DAPropertyBinding" />.</param>
        /// <param name="right">The right <see cref="DAPropertyBinding" />.</param>
        /// <returns>
        /// True if two instances of <see cref="DAPropertyBinding" /> have different values of members, otherwise false.
        /// </returns>
        public static bool operator !=(
            [CanBeNull] DAPropertyBinding left,
            [CanBeNull] DAPropertyBinding right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the current mapping.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public new DAClientPropertyMapping CurrentMapping
        {
            // Throws InvalidCastException if the base holds a mapping of another type; returns
            // null when the base has none.
            get { return (DAClientPropertyMapping)base.CurrentMapping; }
        }

        /// <summary>
        /// Event to trigger the Get operation.
        /// </summary>
        [Description("Event triggered by this source executes the Get operation.")]
        [Category("Event Links")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public new EventSource GetEventSource
        {
            get
            {
                Contract.Ensures(Contract.Result<EventSource>() != null);
                return _getEventSource;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _getEventSource = value;
            }
        }

        /// <summary>
        /// The kind of mapping for this OPC-DA property, e.g. a Value, ErrorMessage, or other.
        /// </summary>
        [Description("The kind of mapping for this OPC-DA property, e.g. a Value, ErrorMessage, or other.")]
        [Category("Binding")]
        [DefaultValue(DefaultMappingKind)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ErrorMessage")]
        public DAPropertyMappingKind MappingKind
        {
            get { return _mappingKind; }
            set
            {
                var oldValue = _mappingKind;
                _mappingKind = value;
                // The field is written even when unchanged; only the notification is skipped for
                // an equal value.
                if (_mappingKind != oldValue)
                    OnPropertyChanged("MappingKind");
            }
        }

        /// <summary>
        /// The OPC-DA node to get the value of the property from.
        /// </summary>
        [Description("Contains information necessary to identify an OPC node, such as its Item Id.")]
        [NotNull]
        [Category("Source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DANodeDescriptor NodeDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<DANodeDescriptor>() != null);
                return _nodeDescriptor;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                var oldValue = _nodeDescriptor;
                // The old descriptor is unhooked first so a replaced descriptor can no longer
                // raise change notifications on this binding.
                if (ObjectUtilities.IsNotNull(_nodeDescriptor))
                    _nodeDescriptor.PropertyChanged -= NodeDescriptorOnPropertyChanged;
                _nodeDescriptor = value;
                // Each assigned descriptor is subscribed once; without the unhook above,
                // reassigning the same instance would subscribe it twice and report every nested
                // change twice.
                _nodeDescriptor.PropertyChanged += NodeDescriptorOnPropertyChanged;
                // Compares by value through the descriptor's equality operator, so assigning an
                // equal but distinct descriptor rebinds the handler without raising a change
                // notification.
                if (NodeDescriptor != oldValue)
                    OnPropertyChanged("NodeDescriptor");
            }
        }

        /// <summary>
        /// The OPC-DA property to get the value of.
        /// </summary>
        [Description("Contains information necessary to identify an OPC property, such as its Property Id.")]
        [Category("Source")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public DAPropertyDescriptor PropertyDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<DAPropertyDescriptor>() != null);
                return _propertyDescriptor;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                var oldValue = _propertyDescriptor;
                // Same unhook-then-hook order as NodeDescriptor, keeping exactly one subscription
                // on the current descriptor.
                if (ObjectUtilities.IsNotNull(_propertyDescriptor))
                    _propertyDescriptor.PropertyChanged -= PropertyDescriptorOnPropertyChanged;
                _propertyDescriptor = value;
                _propertyDescriptor.PropertyChanged += PropertyDescriptorOnPropertyChanged;
                // Raises a notification only when the new descriptor differs in value from the old
                // one.
                if (PropertyDescriptor != oldValue)
                    OnPropertyChanged("PropertyDescriptor");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "CC")]
        public bool Equals([CanBeNull] DAPropertyBinding other)
        {
            if (other == null)
                return false;

            // MappingKind and GetEventSource take part in equality but not in the hash code;
            // objects equal here still hash alike because the hash uses a subset of the compared
            // members.
            return base.Equals(other)
                && NodeDescriptor.Equals(other.NodeDescriptor)
                && MappingKind == other.MappingKind
                && PropertyDescriptor.Equals(other.PropertyDescriptor)
                && GetEventSource.Equals(other.GetEventSource);
        }

        /// <summary>
        /// Executes the Get function, providing one-time retrieval of the value of the connected property.
        /// </summary>
        public void ExecuteGet()
        {
            // Both conditions are preconditions only; when contracts are not enforced at runtime,
            // a null mapper fails on the call below instead.
            Contract.Requires(IsAttached, "The OPC-DA property binding must be attached in order to execute the Get operation.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.DAPropertyBinding_ExecuteGet_CurrentMapper_Null);

            // The mapper always receives a one-element array holding the current mapping;
            // CurrentMapping may be null if no mapping exists.
            CurrentMapper.Get(new DAClientPropertyMapping[] { CurrentMapping });
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents the current mapping.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String" /> that represents the current mapping.
        /// </returns>
        public override string GetMappingDescription(string format, IFormatProvider formatProvider)
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // For the default kind this yields "Value (Get)".
            return string.Format(CultureInfo.CurrentCulture, "{0} (Get)", MappingKind);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents the current source.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String" /> that represents the current source.
        /// </returns>
        public override string GetSourceDescription(string format, IFormatProvider formatProvider)
        {
            Contract.Ensures(Contract.Result<string>() != null);

            var stringList = new List<string>();

            // Node descriptor
            var nodeDescriptor = NodeDescriptor;
            if (ObjectUtilities.IsNotNull(nodeDescriptor))
                stringList.Add(nodeDescriptor.ToString());

            // Property descriptor
            var propertyDescriptor = PropertyDescriptor;
            if (ObjectUtilities.IsNotNull(propertyDescriptor))
                stringList.Add(propertyDescriptor.ToString());

            // Descriptors are joined with commas and no spaces; with both present this yields two
            // argument strings separated by one comma.
            return string.Join(",", stringList);
        }

        #endregion

        #region Explicit interface implementations

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            Contract.Ensures(Contract.Result<object>() != null);
            return Clone();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Constructs the object.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();
            // Construct fills the descriptors and event source with fresh defaults, which is why
            // the parameterless and container constructors can only assume them non-null.
            ResetNodeDescriptor();
            ResetPropertyDescriptor();
            ResetGetEventSource();
            Contract.Assert(_nodeDescriptor != null);
            Contract.Assert(_propertyDescriptor != null);
            Contract.Assert(GetEventSource != null);
        }

        /// <summary>
        /// Creates a new object that is the mapping to be processed.
        /// </summary>
        /// <returns>Newly created object.</returns>
        protected override AbstractMapping CreateMapping()
        {
            Contract.Ensures(Contract.Result<AbstractMapping>() != null);
            // The mapping targets type object, so the value read is not converted to a specific
            // type here.
            return new DAClientPropertyMapping(typeof(object), MappingKind);
        }

        /// <summary>
        /// Creates a new object that is the source of the mapping.
        /// </summary>
        /// <returns>Newly created object.</returns>
        protected override AbstractMappingSource CreateMappingSource()
        {
            Contract.Ensures(Contract.Result<AbstractMappingSource>() != null);
            // The source is built from the descriptors current at creation time; later descriptor
            // changes affect only sources created afterwards.
            return new DAClientPropertySource(ServerDescriptor, NodeDescriptor, PropertyDescriptor);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to the current
        /// <see cref="T:System.Object" />; otherwise, <c>false</c>.
        /// </returns>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match is required, so a binding never equals an instance of a different
            // type even if the shared members agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((DAPropertyBinding)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        protected override int GetHashCode2()
        {
            // Hash combines only base state and the two descriptors; adding a member here requires
            // it to be compared in Equals as well.
            return base.GetHashCode2()
                ^ NodeDescriptor.GetHashCode()
                ^ PropertyDescriptor.GetHashCode();
        }

        /// <summary>
        /// Makes the links (eventsource-eventhandler) to the provided binder.
        /// </summary>
        /// <param name="binder">The target binder.</param>
        /// <param name="make">If set to <c>true</c>, the links are established. If set to <c>false</c>, the links are broken.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void MakeLinks([NotNull] BinderBase binder, bool make)
        {
            Contract.Requires<ArgumentNullException>(binder != null, "binder");
            base.MakeLinks(binder, make);
            // When make is false the same call removes the link, so Get triggers stop reaching
            // this binding after detaching.
            binder.LinkEventSource(make, GetEventSource, GetEventHandler);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>New instance of <see cref="DAPropertyBinding" />.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "This object is being returned, so R# is wrong.")]
        private DAPropertyBinding Clone()
        {
            Contract.Ensures(Contract.Result<DAPropertyBinding>() != null);
            return new DAPropertyBinding(this);
        }

        /// <summary>
        /// Event handler for the get event trigger.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void GetEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
            Contract.Requires(IsAttached, "The OPC-DA property binding must be attached in the event handler for Get.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.DAPropertyBinding_GetEventHandler_CurrentMapper_Null);

            ExecuteGet();
        }

        /// <summary>
        /// Called when the node descriptor property changes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="propertyChangedEventArgs"><see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void NodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
            // Nested changes are reported as a dotted path, for example a change of "ItemId" on
            // the node descriptor is raised as "NodeDescriptor.ItemId".
            OnPropertyChanged("NodeDescriptor" + "." + propertyChangedEventArgs.PropertyName);
        }

        /// <summary>
        /// Called when the property descriptor property changes.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="propertyChangedEventArgs"><see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void PropertyDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");
            // Reported as a dotted path under "PropertyDescriptor", matching the node descriptor
            // handler.
            OnPropertyChanged("PropertyDescriptor" + "." + propertyChangedEventArgs.PropertyName);
        }

        /// <summary>
        /// Resets the get event source to its default value.
        /// </summary>
        private void ResetGetEventSource()
        {
            GetEventSource = new EventSource();
        }

        /// <summary>
        /// Determines whether the value of the property should be persisted.
        /// </summary>
        /// <returns><c>true</c> or <c>false</c>, depending on whether the value of the property should be persisted.</returns>
        private bool ShouldSerializeGetEventSource()
        {
            // An event source that is null-valued is left out of serialization.
            return !GetEventSource.IsNull;
        }

        /// <summary>
        /// Resets this node descriptor to its default value.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            // A copy of the shared default is assigned so that edits to this binding's descriptor
            // never alter the static default seen by other instances.
            NodeDescriptor = new DANodeDescriptor(DefaultNodeDescriptor);
        }

        /// <summary>
        /// Determines whether the value of the node descriptor property should be persisted.
        /// </summary>
        /// <returns><c>true</c> or <c>false</c>, depending on whether the value of the node descriptor property should be persisted.</returns>
        private bool ShouldSerializeNodeDescriptor()
        {
            // Value comparison against the default, so a descriptor equal to the default is not
            // persisted even though it is a separate instance.
            return NodeDescriptor != DefaultNodeDescriptor;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        private void ResetPropertyDescriptor()
        {
            // Copied from the shared default for the same reason as the node descriptor.
            PropertyDescriptor = new DAPropertyDescriptor(DefaultPropertyDescriptor);
        }

        /// <summary>
        /// Determines whether the value of the property descriptor property should be persisted.
        /// </summary>
        /// <returns><c>true</c> or <c>false</c>, depending on whether the value of the property descriptor property should be persisted.</returns>
        private bool ShouldSerializePropertyDescriptor()
        {
            return PropertyDescriptor != DefaultPropertyDescriptor;
        }

        #endregion

        #region Object Invariant

        /// <summary>
        /// For CodeContracts - defines contract invariants for this class.
        /// </summary>
        [ContractInvariantMethod]
        protected override void ContractInvariantMethod()
        {
            base.ContractInvariantMethod();
            Contract.Invariant(DefaultNodeDescriptor != null);
            Contract.Invariant(DefaultPropertyDescriptor != null);
            Contract.Invariant(_getEventSource != null);
            Contract.Invariant(_nodeDescriptor != null);
            Contract.Invariant(_propertyDescriptor != null);
        }

        #endregion
    }
    #endregion
}
