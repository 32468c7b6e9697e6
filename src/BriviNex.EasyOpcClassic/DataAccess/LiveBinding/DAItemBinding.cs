namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.LiveBinding.Internal;
using BriviNex.EasyOpc.DataAccess.LiveMapping;

    /// <summary>
    /// A binding class for objects in LiveBinding components that represents an OPC-DA item.
    /// </summary>
    /// <seealso cref="DAClientMapping"/>
    /// <seealso cref="DAReadParameters"/>
    [ToolboxItem(false)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(DAItemBindingTypeConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [Obsolete("This class is only made available to assist in migrating older code.")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class DAItemBinding : DABinding, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemBinding"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding()
        {
            // The fields are set directly rather than through the properties, so no
            // PropertyChanged is raised while the object is being built. The asserts below expect
            // every settings object to be non-null by now, although this constructor assigns none
            // of them, so they must be filled during base construction.
            this._mappingKind = DefaultMappingKind;
            this._mappingOperations = DefaultMappingOperations;
            Contract.Assume(_groupParameters != null);
            Contract.Assert(_itemDescriptor != null);
            Contract.Assert(_readParameters != null);
            Contract.Assert(ReadEventSource != null);
            Contract.Assert(WriteEventSource != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemBinding"/> class
        /// based on the information in a <see cref="DAItemBinding"/> object.
        /// </summary>
        /// <param name="itemBinding">The item binding object that the new item binding will be based on.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding([NotNull] DAItemBinding itemBinding)
            : base(itemBinding)
        {
            Contract.Requires<ArgumentNullException>(itemBinding != null, "itemBinding");

            // Reset the fields to their defaults before copying, so each setter below compares
            // against the default and raises PropertyChanged only for values that differ from it.
            this._mappingKind = DefaultMappingKind;
            this._mappingOperations = DefaultMappingOperations;
            this.MappingKind = itemBinding.MappingKind;
            this.MappingOperations = itemBinding.MappingOperations;
            // The descriptor and parameter objects are copied rather than shared, so the clone and
            // the source never change each other's settings or raise each other's nested
            // PropertyChanged events.
            this.ItemDescriptor = new DAItemDescriptor(itemBinding.ItemDescriptor);
            this.GroupParameters = new DAGroupParameters(itemBinding.GroupParameters);
            // The event sources are copied too, so linking or unlinking one binding's events does
            // not touch the other's.
            this.ReadEventSource = new EventSource(itemBinding.ReadEventSource);
            this.ReadParameters = new DAReadParameters(itemBinding.ReadParameters);
            this.WriteEventSource = new EventSource(itemBinding.WriteEventSource);
            Contract.Assert(_groupParameters != null);
            Contract.Assert(_itemDescriptor != null);
            Contract.Assert(_readParameters != null);
            Contract.Assert(ReadEventSource != null);
            Contract.Assert(WriteEventSource != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemBinding"/> class with the specified container.
        /// </summary>
        /// <param name="container">An System.ComponentModel.IContainer to which the new item binding will be added.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding([NotNull] IContainer container)
            : base(container)
        {
            Contract.Requires<ArgumentNullException>(container != null, "container");

            // Same default setup as the parameterless constructor. The base call adds the instance
            // to the container.
            this._mappingKind = DefaultMappingKind;
            this._mappingOperations = DefaultMappingOperations;
            Contract.Assume(_groupParameters != null);
            Contract.Assert(_itemDescriptor != null);
            Contract.Assert(_readParameters != null);
            Contract.Assert(ReadEventSource != null);
            Contract.Assert(WriteEventSource != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemBinding"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor for the new instance.</param>
        /// <param name="itemDescriptor">The item descriptor for the new instance.</param>
        /// <param name="groupParameters">The group parameters for the new instance.</param>
        /// <param name="readParameters">The read parameters for the new instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBinding(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [NotNull] DAReadParameters readParameters)
            : base(serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(itemDescriptor != null, "itemDescriptor");
            Contract.Requires<ArgumentNullException>(groupParameters != null, "groupParameters");
            Contract.Requires<ArgumentNullException>(readParameters != null, "readParameters");

            this._mappingKind = DefaultMappingKind;
            this._mappingOperations = DefaultMappingOperations;
            // These three objects are stored as given, not copied. Later changes the caller makes
            // to them show through this binding and raise nested PropertyChanged events here.
            this.ItemDescriptor = itemDescriptor;
            this.GroupParameters = groupParameters;
            this.ReadParameters = readParameters;
            Contract.Assert(_groupParameters != null);
            Contract.Assert(_itemDescriptor != null);
            Contract.Assert(_readParameters != null);
            Contract.Assert(ReadEventSource != null);
            Contract.Assert(WriteEventSource != null);
        }
        #endregion // Constructors

        #region Constants

        /// <summary>
        /// The value normally assumed for the <see cref="MappingKind"/> property,
        /// in the absence of explicit initialization.
        /// </summary>
        public const DAItemMappingKind DefaultMappingKind = DAItemMappingKind.Value;
        /// <summary>
        /// The value normally assumed for the <see cref="MappingOperations"/> property,
        /// in the absence of explicit initialization.
        /// </summary>
        public const DAItemMappingOperations DefaultMappingOperations = DAItemMappingOperations.ReadAndSubscribe;
        #endregion // Constants

        /// <summary>
        /// Overloads the equality operator (<c>==</c>).
        /// </summary>
        /// <returns>
        /// <c>true</c> if the selected-property values of the left parameter are the same
        /// as the selected-property values of the right parameter; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAItemBinding left,
            [CanBeNull] DAItemBinding right)
        {
            // The static object.Equals gives true when both sides are null and false when only one
            // is. Otherwise it dispatches to the virtual Equals, so the operator never
            // dereferences a null side.
            return Equals(left, right);
        }

        /// <summary>
        /// Overloads the inequality operator (<c>!=</c>).
        /// </summary>
        /// <returns>
        /// <c>true</c> if the selected-property values of the left parameter are not the same
        /// as the selected-property values of the right parameter; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] DAItemBinding left,
            [CanBeNull] DAItemBinding right)
        {
            return !Equals(left, right);
        }

        #region BindingBase Members

        #region Protected Methods

        /// <summary>
        /// Performs the main actions necessary to construct this instance.
        /// This method should be called in the constructor.
        /// </summary>
        protected override void Construct()
        {
            // All five settings objects are replaced with fresh instances. The nested-change
            // handlers are attached through the property setters, never to the shared static
            // defaults.
            base.Construct();
            ResetItemDescriptor();
            ResetGroupParameters();
            ResetReadParameters();
            ResetReadEventSource();
            ResetWriteEventSource();
        }

        /// <summary>
        /// When overridden in inherited class, it creates an instance of
        /// a class supporting the abstract <see href="BriviNex.BaseLib.LiveMapping.AbstractMapping">AbstractMapping</see> class,
        /// that represents the actual interface to the client mapping this object represents.
        /// </summary>
        /// <returns>An instance of a class supporting the abstract <see href="BriviNex.BaseLib.LiveMapping.AbstractMapping">AbstractMapping</see> class; or
        /// <c>null</c> (<c>Nothing</c> in Visual Basic) if not applicable in the inherited class.</returns>
        /// <postcondition>Result != null</postcondition>
        [NotNull]
        protected override AbstractMapping CreateMapping()
        {
            Contract.Ensures(Contract.Result<AbstractMapping>() != null);
            // The kind and operations are taken as they stand when the mapping is created. The
            // mapped type is always Object.
            return new DAClientItemMapping(typeof(Object), MappingKind, MappingOperations);
        }

        /// <summary>
        /// When overridden in inherited class, it creates an instance of
        /// a class supporting the abstract <see href="BriviNex.BaseLib.LiveMapping.AbstractMappingSource">AbstractMappingSource</see> class,
        /// that contains information that is necessary to create an instance of the class supporting the abstract Mapping class.
        /// </summary>
        /// <returns>An instance of a class supporting the abstract
        /// <see href="BriviNex.BaseLib.LiveMapping.AbstractMappingSource">AbstractMappingSource</see> class; or
        /// <c>null</c> (<c>Nothing</c> in Visual Basic) if not applicable in the inherited class.</returns>
        /// <postcondition>Result != null</postcondition>
        [NotNull]
        protected override AbstractMappingSource CreateMappingSource()
        {
            Contract.Ensures(Contract.Result<AbstractMappingSource>() != null);
            // This captures the current server, item, group and read settings into a new source
            // object at the moment of the call.
            AbstractMappingSource result = new DAClientItemSource(
                this.ServerDescriptor, ItemDescriptor, this.GroupParameters, this.ReadParameters);
            return result;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current
        /// object; otherwise, <c>false</c>.
        /// </returns>
        protected override bool Equals2([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact runtime type must match, not merely be assignable, so a binding of a
            // derived or sibling type is never equal to this one.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((DAItemBinding)obj);
        }

        /// <summary>
        /// Calculates the hash code for this instance.
        /// </summary>
        /// <returns>Returns the hash code based on item properties.</returns>
        protected override int GetHashCode2()
        {
            // Only the item descriptor is mixed into the base hash. Bindings that are equal always
            // have equal descriptors, so the hash stays consistent with Equals. Bindings for the
            // same item with different settings share a hash.
            return base.GetHashCode2() ^ ItemDescriptor.GetHashCode();
        }

        /// <summary>
        /// When overridden in inherited class, it creates or removes links for events or properties on the given binder.
        /// </summary>
        /// <param name="binder">The binder.</param>
        /// <param name="make">If set to <c>true</c>, the links are created; otherwise, they are removed.</param>
        /// <precondition>binder != null</precondition>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void MakeLinks([NotNull] BinderBase binder, Boolean make)
        {
            Contract.Requires<ArgumentNullException>(binder != null, "binder");

            // The same make flag drives both links, so one call with false removes exactly what
            // the call with true created.
            base.MakeLinks(binder, make);
            // Firing the read source calls ReadEventHandler, which runs ExecuteRead. Firing the
            // write source runs ExecuteWrite.
            binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        #endregion // Protected Methods

        #endregion

        #region Private Methods

        [NotNull, SuppressMessage("Microsoft.Reliability", "CA2000")]
        private DAItemBinding Clone()
        {
            Contract.Ensures(Contract.Result<DAItemBinding>() != null);
            // A deep copy built by the copy constructor. It is reachable only through the explicit
            // ICloneable implementation.
            return new DAItemBinding(this);
        }

        private void GroupParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

            // The nested property name is prefixed with the property path, so a change to a member
            // X of the group parameters is reported as "GroupParameters.X". Listeners can tell
            // which settings object changed.
            OnPropertyChanged(("GroupParameters." + propertyChangedEventArgs.PropertyName));
        }

        private void ItemDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

            OnPropertyChanged(("ItemDescriptor." + propertyChangedEventArgs.PropertyName));
        }

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
            // A fired event can only perform the operation while this binding is attached to a
            // mapper. These conditions repeat those of ExecuteRead, so a violation is reported
            // from the handler.
            Contract.Requires(IsAttached,
                "The OPC-DA item binding must be attached in the event handler for Read.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null,
                Resource1.DAItemBinding_ReadEventHandler_CurrentMapper_Null);

            ExecuteRead();
        }

        private void ReadParametersOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(propertyChangedEventArgs != null, "propertyChangedEventArgs");

            OnPropertyChanged(("ReadParameters." + propertyChangedEventArgs.PropertyName));
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
            // Same preconditions as ExecuteWrite, checked at the point where the linked event
            // arrives.
            Contract.Requires(IsAttached,
                "The OPC-DA item binding must be attached in the event handler for Write.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null,
                Resource1.DAItemBinding_WriteEventHandler_CurrentMapper_Null);

            ExecuteWrite();
        }

        #endregion

        #region Design-Time

        /// <summary>
        /// The shared defaults act only as templates. The Reset methods copy them, so editing a
        /// binding's settings never changes the defaults used by other bindings.
        /// </summary>
        [NotNull]
        private static readonly DAItemDescriptor DefaultItemDescriptor = DAItemDescriptor.Null;
        [NotNull]
        private static readonly DAGroupParameters DefaultGroupParameters = DAGroupParameters.Default;
        [NotNull]
        private static readonly DAReadParameters DefaultReadParameters = DAReadParameters.Default;

        private void ResetItemDescriptor()
        {
            this.ItemDescriptor = new DAItemDescriptor(DefaultItemDescriptor);
        }

        private void ResetGroupParameters()
        {
            this.GroupParameters = new DAGroupParameters(DefaultGroupParameters);
        }

        private void ResetReadEventSource()
        {
            this.ReadEventSource = new EventSource();
        }

        private void ResetReadParameters()
        {
            this.ReadParameters = new DAReadParameters(DefaultReadParameters);
        }

        private void ResetWriteEventSource()
        {
            this.WriteEventSource = new EventSource();
        }

        /// <summary>
        /// Called by the designer serializer through its naming pattern. The descriptor is written
        /// out only when it differs from the default.
        /// </summary>
        private bool ShouldSerializeItemDescriptor()
        {
            return this.ItemDescriptor != DefaultItemDescriptor;
        }

        private bool ShouldSerializeGroupParameters()
        {
            return this.GroupParameters != DefaultGroupParameters;
        }

        /// <summary>
        /// An event source is serialized only when it is linked to something, meaning it is not
        /// null-valued.
        /// </summary>
        private bool ShouldSerializeReadEventSource()
        {
            return !this.ReadEventSource.IsNull;
        }

        private bool ShouldSerializeReadParameters()
        {
            return this.ReadParameters != DefaultReadParameters;
        }

        private bool ShouldSerializeWriteEventSource()
        {
            return !this.WriteEventSource.IsNull;
        }

        #endregion

        #region Invariants

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Every settings field and shared default must be non-null at all times. The setters
            // reject null for the four properties that take a settings object.
            Contract.Invariant(DefaultItemDescriptor != null);
            Contract.Invariant(DefaultGroupParameters != null);
            Contract.Invariant(DefaultReadParameters != null);
            Contract.Invariant(_groupParameters != null);
            Contract.Invariant(_itemDescriptor != null);
            Contract.Invariant(_readEventSource != null);
            Contract.Invariant(_readParameters != null);
            Contract.Invariant(_writeEventSource != null);
        }

        #endregion

        #region Members
        /// <summary>
        /// Related current mapping.
        /// </summary>
        [CanBeNull, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DAClientItemMapping CurrentMapping
        {
            // The cast assumes the base mapping was created by CreateMapping, which always builds
            // a DAClientItemMapping. It yields null when there is no current mapping.
            get { return (DAClientItemMapping)base.CurrentMapping; }
        }

        // ----------------------------------------
        // MappingKind
        // ----------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemMappingKind _mappingKind;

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
            get { return this._mappingKind; }
            set
            {
                // PropertyChanged is raised only when the value actually changes, so assigning the
                // same kind again notifies nobody.
                DAItemMappingKind oldValue = this._mappingKind;
                this._mappingKind = value;
                if (this._mappingKind != oldValue)
                    OnPropertyChanged("MappingKind");
            }
        }

        // ----------------------------------------
        // MappingOperations
        // ----------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemMappingOperations _mappingOperations;

        /// <summary>
        /// The operations this binding will be involved in, such as Read, Write, or Subscribe.
        /// </summary>
        [Category("Binding")]
        [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
        [DefaultValue(DefaultMappingOperations)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public DAItemMappingOperations MappingOperations
        {
            get { return this._mappingOperations; }
            set
            {
                DAItemMappingOperations oldValue = this._mappingOperations;
                this._mappingOperations = value;
                // RefreshProperties.All on this property makes the designer re-query the whole
                // property grid after the event, since other properties may depend on the chosen
                // operations.
                if (this._mappingOperations != oldValue)
                    OnPropertyChanged("MappingOperations");
            }
        }

        // ----------------------------------------
        // ItemDescriptor
        // ----------------------------------------

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAItemDescriptor _itemDescriptor;

        /// <summary>
        /// Contains information necessary to identify an OPC item, such as its Item Id.
        /// </summary>
        [Category("Source")]
        [Description("Contains information necessary to identify an OPC item, such as its Item Id.")]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAItemDescriptor ItemDescriptor
        {
            get
            {
                Contract.Ensures(Contract.Result<DAItemDescriptor>() != null);
                return this._itemDescriptor;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                DAItemDescriptor oldValue = this._itemDescriptor;
                // Unhook the old object first. Otherwise it keeps forwarding its changes here
                // after replacement and holds a reference to this binding. The check also covers
                // the first assignment during construction, when the field is still null.
                if (ObjectUtilities.IsNotNull(this._itemDescriptor))
                    this._itemDescriptor.PropertyChanged -= this.ItemDescriptorOnPropertyChanged;
                this._itemDescriptor = value;
                // After the swap the new object's changes are forwarded as "ItemDescriptor.X"
                // events.
                this._itemDescriptor.PropertyChanged += this.ItemDescriptorOnPropertyChanged;
                // The comparison uses the descriptor type's own inequality operator. An equivalent
                // replacement object raises no PropertyChanged, but the handlers are still moved
                // to it.
                if (this.ItemDescriptor != oldValue)
                    OnPropertyChanged("ItemDescriptor");
            }
        }

        // ----------------------------------------
        // GroupParameters
        // ----------------------------------------

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAGroupParameters _groupParameters;

        /// <summary>
        /// OPC group parameters, such as the requested update rate, to be used for this binding.
        /// </summary>
        [Category("Source")]
        [Description("OPC group parameters, such as the requested update rate, to be used for this binding.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAGroupParameters GroupParameters
        {
            get
            {
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);
                return this._groupParameters;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Ensures(this._groupParameters != null);

                DAGroupParameters oldValue = this._groupParameters;
                if (ObjectUtilities.IsNotNull(this._groupParameters))
                    this._groupParameters.PropertyChanged -= this.GroupParametersOnPropertyChanged;
                // Same unhook, swap, hook order as ItemDescriptor, so exactly one handler is
                // attached to the current group parameters at any time.
                this._groupParameters = value;
                this._groupParameters.PropertyChanged += this.GroupParametersOnPropertyChanged;
                if (this.GroupParameters != oldValue)
                    OnPropertyChanged("GroupParameters");
            }
        }

        // ----------------------------------------
        // ReadEventSource
        // ----------------------------------------

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _readEventSource;

        /// <summary>
        /// Event triggered by this source executes the Read operation.
        /// </summary>
        /// <seealso cref="ExecuteRead()"/>
        /// <seealso cref="ReadParameters"/>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Read operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EventSource ReadEventSource
        {
            get
            {
                Contract.Ensures(Contract.Result<EventSource>() != null);
                return this._readEventSource;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Unlike the settings objects, event sources raise no PropertyChanged and get no
                // subscription; they take effect only through MakeLinks.
                this._readEventSource = value;
            }
        }

        /// <summary>
        /// Executes the Read operation.
        /// </summary>
        /// <seealso cref="ReadEventSource"/>
        /// <seealso cref="ReadParameters"/>
        public void ExecuteRead()
        {
            Contract.Requires(IsAttached,
                "The OPC-DA item binding must be attached in order to execute the Read operation.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.DAItemBinding_ExecuteRead_CurrentMapper_Null);

            // Only this binding's mapping is passed to the mapper, as a one-element array. The
            // read runs only against the mapper it is attached to.
            CurrentMapper.Read(new[] { CurrentMapping });
        }

        // ----------------------------------------
        // ReadParameters
        // ----------------------------------------

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAReadParameters _readParameters;

        /// <summary>
        /// Parameters for OPC reading, such the source of the value and its age.
        /// </summary>
        [Category("Source")]
        [Description("Parameters for OPC reading, such the source of the value and its age.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAReadParameters ReadParameters
        {
            get
            {
                Contract.Ensures(Contract.Result<DAReadParameters>() != null);
                return this._readParameters;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                DAReadParameters oldValue = this._readParameters;
                // Same unhook, swap, hook order, so the previous read parameters stop reporting
                // "ReadParameters.X" changes.
                if (ObjectUtilities.IsNotNull(this._readParameters))
                    this._readParameters.PropertyChanged -= this.ReadParametersOnPropertyChanged;
                this._readParameters = value;
                this._readParameters.PropertyChanged += this.ReadParametersOnPropertyChanged;
                if (this.ReadParameters != oldValue)
                    OnPropertyChanged("ReadParameters");
            }
        }

        // ----------------------------------------
        // WriteEventSource
        // ----------------------------------------

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventSource _writeEventSource;

        /// <summary>
        /// Event triggered by this source executes the Write operation.
        /// </summary>
        /// <seealso cref="ExecuteWrite()"/>
        /// <seealso cref="ReadParameters"/>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Write operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EventSource WriteEventSource
        {
            get
            {
                Contract.Ensures(Contract.Result<EventSource>() != null);
                return this._writeEventSource;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // A new write source takes effect only the next time links are made; links created
                // earlier were made with the previous source.
                this._writeEventSource = value;
            }
        }

        /// <summary>
        /// Executes the Write operation.
        /// </summary>
        /// <seealso cref="WriteEventSource"/>
        /// <seealso cref="ReadParameters"/>
        public void ExecuteWrite()
        {
            Contract.Requires(IsAttached,
                "The OPC-DA item binding must be attached in order to execute the Write operation.");
            Contract.Requires<InvalidOperationException>(CurrentMapper != null, Resource1.DAItemBinding_ExecuteWrite_CurrentMapper_Null);

            // Writes only this binding's mapping, through the mapper it is currently attached to.
            CurrentMapper.Write(new[] { CurrentMapping });
        }

        #endregion // Members

        #region ICloneable Members

        object ICloneable.Clone()
        {
            Contract.Ensures(Contract.Result<object>() != null);
            return Clone();
        }

        #endregion

        /// <summary>
        /// Gets the description for the mapping. The description is typically used to identify
        /// the mapping in a user interface.
        /// </summary>
        /// <returns>
        /// The description of the mapping.
        /// </returns>
        public override string GetMappingDescription(string format, IFormatProvider formatProvider)
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // With the defaults this gives "Value (ReadAndSubscribe)", since enum values format as
            // their names.
            string result = string.Format(
                CultureInfo.CurrentCulture,
                "{0} ({1})",
                MappingKind, MappingOperations);
            return result;
        }

        [ContractVerification(false)]
        [NotNull]
        public override string GetSourceDescription(string format, IFormatProvider formatProvider)
        {
            Contract.Ensures(Contract.Result<string>() != null);
            DAItemDescriptor itemDescriptor = this.ItemDescriptor;
            // The null branch can only be reached if the invariant is broken; the property never
            // returns null otherwise. It keeps the non-null result promised by the postcondition.
            return (itemDescriptor != null ? itemDescriptor.ToString() : "");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAItemBinding other)
        {
            // Every serialized setting takes part, including both event sources. Two bindings for
            // the same item that differ only in update rate or linked events are therefore
            // unequal.
            if (other == null)
                return false;
            return
                base.Equals(other) &&
                this.ItemDescriptor.Equals(other.ItemDescriptor) &&
                this.MappingKind == other.MappingKind &&
                this.MappingOperations == other.MappingOperations &&
                this.GroupParameters.Equals(other.GroupParameters) &&
                this.ReadEventSource.Equals(other.ReadEventSource) &&
                this.ReadParameters.Equals(other.ReadParameters) &&
                this.WriteEventSource.Equals(other.WriteEventSource);
        }
    }
}
