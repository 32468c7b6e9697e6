using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
    #region Class DAServerLeaf

    /// <summary>
    /// Represents a leaf in OPC Data Access (OPC-DA) address space of the OPC server.
    /// </summary>
    // The Default Value tester checks that you did specify (or did not specify, as required) default values.
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // The Should Serialize tester checks that ShouldSerializeNNN methods are present in all the cases in which default
    // values are specified for properties in the NodeBase object hierarchy.
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [ComVisible(false)]
    [Description("Represents a leaf in OPC Data Access (OPC-DA) address space of the OPC server.")]
    [DisplayName("OPC-DA Server Leaf")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(DAServerLeafConverter))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling",
        Justification = "Too many types are needed to express one complied unit with many features.")]
    [SuppressMessage("Microsoft.Design", "CA1051: Do not declare visible instance fields")]
    [SuppressMessage("Microsoft.Naming", "CA1720: Identifier contains type name",
        Justification = "Backwards compatibility.")]
    public class DAServerLeaf : DALeafFrontEnd
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAServerLeaf()
            : this("")
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Starts at the default so that the property is never null, even before a constructor body
        /// runs; the setter keeps it non-null afterwards.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAAccessRight _accessRights = DefaultAccessRights;

        /// <summary>
        /// Starts at the default so that the property is never null; the setter keeps it non-null
        /// afterwards.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private VarType _canonicalDataType = DefaultCanonicalDataType;

        /// <summary>
        /// Stamped only by the ReadValue setter, so it stays at the DateTime default until a read
        /// value is first assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _readTimestamp;

        /// <summary>
        /// Served to OPC reads as is; it is never filled in by a write, so read and write values
        /// stay independent unless handlers copy between them.
        /// </summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _readValue;

        /// <summary>
        /// Only stored here; OPC writes are passed to the Write event and never assign this field.
        /// </summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _writeValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Copy constructor. Creates this object as a deep copy of another object.
        /// </summary>
        /// <param name="serverLeaf">The object to be copied to this object.</param>
        /// <seealso cref="IDeepCloneable{T}.DeepClone">IDeepCloneable.DeepClone</seealso>
        public DAServerLeaf([NotNull] DAServerLeaf serverLeaf)
            : base(Always.PassThroughNonNull(serverLeaf, nameof(serverLeaf)))
        {
            CanonicalDataType = new VarType(serverLeaf.CanonicalDataType);
            AccessRights = new DAAccessRight(serverLeaf.AccessRights);
            _readValue = serverLeaf._readValue;
            _readTimestamp = serverLeaf._readTimestamp;
            _writeValue = serverLeaf._writeValue;
        }

        /// <summary>
        /// Constructor with the specified <see cref="NodeBase.Name"/>, and default values of other properties.
        /// </summary>
        public DAServerLeaf([NotNull] string name)
            : this(Always.PassThroughNonNull(name, nameof(name)), DefaultCanonicalDataType)
        {
        }

        /// <summary>
        /// Constructor with the specified <see cref="NodeBase.Name"/> and <see cref="CanonicalDataType"/>,
        /// and default values of other properties.
        /// </summary>
        public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType)
            : this(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(canonicalDataType, nameof(canonicalDataType)), DefaultAccessRights)
        {
        }

        /// <summary>
        /// Constructor with the specified <see cref="NodeBase.Name"/>, <see cref="CanonicalDataType"/>
        /// and <see cref="AccessRights"/>, and default values of other properties.
        /// </summary>
        public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType, [NotNull] DAAccessRight accessRights)
            : base(Always.PassThroughNonNull(name, nameof(name)))
        {
            // These checks run after the base constructor, so a null argument fails only once the
            // base part has been built.
            Always.RequiresNotNull(canonicalDataType, nameof(canonicalDataType));
            Always.RequiresNotNull(accessRights, nameof(accessRights));

            // Assigning through the setters rather than the fields subscribes to the change
            // notifications of the new values and pushes them to the back-end, if one is present.
            CanonicalDataType = canonicalDataType;
            AccessRights = accessRights;
        }

        #endregion

        #region Partial Fields

        /// <summary>
        /// The default value of the <see cref="AccessRights"/> property, whose run-time default is determined
        /// by the property itself.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAAccessRight DefaultAccessRights => (DAAccessRight)DAAccessRights.Both;

        /// <summary>
        /// The default value of the <see cref="CanonicalDataType"/> property, whose run-time default is determined
        /// by the property itself.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static VarType DefaultCanonicalDataType => (VarType)VarTypes.Empty;

        #endregion

        #region Public Properties

        /// <summary>
        /// The access rights of this leaf (e.g. readable, writeable).
        /// </summary>
        /// <remarks>
        /// This property is invariant-ensured.
        /// </remarks>
        [Description("The access rights of this leaf (e.g. readable, writeable).")]
        [DisplayName("Access Rights")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public DAAccessRight AccessRights
        {
            // Never null, because the field initializer and the setter both guarantee a value.
            get => _accessRights;
            set
            {
                // A null value throws here, before any state changes.
                Always.RequiresNotNull(value, nameof(value));
                DAAccessRight oldValue = _accessRights;
                _accessRights = value;
                // Only a different instance triggers rewiring; assigning the same instance again
                // does not resubscribe, so the handler is never attached twice.
                if (_accessRights != oldValue)
                {
                    // Unhooking the old instance stops a shared or discarded access-rights object
                    // from still pushing its changes into this leaf's back-end.
                    if (oldValue != null) oldValue.PropertyChanged -= AccessRightsOnPropertyChanged;
                    OnAccessRightsChange(oldValue);
                    // Subscribing to the new instance lets later in-place edits of it reach the
                    // back-end through AccessRightsOnPropertyChanged.
                    if (_accessRights != null) _accessRights.PropertyChanged += AccessRightsOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// The canonical data type of this leaf.
        /// </summary>
        /// <remarks>
        /// This property is implemented with a check-only validation.
        /// </remarks>
        [Description("The canonical data type of this leaf.")]
        [DisplayName("Canonical Data Type")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public VarType CanonicalDataType
        {
            // Never null, because the field initializer and the setter both guarantee a value.
            get => _canonicalDataType;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Validation runs before the field is assigned, so a rejected value leaves both
                // the old type and its subscription untouched.
                ValidateCanonicalDataType(value);
                VarType oldValue = _canonicalDataType;
                _canonicalDataType = value;
                // Uses the same rewiring rule as AccessRights: only a different instance moves the
                // change subscription and updates the back-end.
                if (_canonicalDataType != oldValue)
                {
                    if (oldValue != null) oldValue.PropertyChanged -= CanonicalDataTypeOnPropertyChanged;
                    OnCanonicalDataTypeChange(oldValue);
                    if (_canonicalDataType != null) _canonicalDataType.PropertyChanged += CanonicalDataTypeOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Determines whether the value type of the OPC leaf is CLS-compliant.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the value type of the OPC leaf is CLS-compliant.")]
        [DisplayName("Is CLS-compliant")]
        public virtual bool IsClsCompliant => true;

        /// <summary>
        /// The back-end of this node.
        /// </summary>
        /// <remarks>
        /// This property is not intended for normal usage;
        /// it is useful only in implementation of back-ends.
        /// </remarks>
        [Browsable(false)]
        [CanBeNull, DefaultValue(null)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        public new IDALeafBackEnd NodeBackEnd
        {
            // The casts assume that every back-end assigned to a leaf implements IDALeafBackEnd;
            // any other back-end makes the getter throw InvalidCastException.
            get => (IDALeafBackEnd)base.NodeBackEnd;
            set => base.NodeBackEnd = (INodeBackEnd)value;
        }

        /// <summary>
        /// The leaf value seen by OPC reads.
        /// </summary>
        [CanBeNull, DefaultValue(null)]
        [Category("Online"), Description("The leaf value seen by OPC reads."), DisplayName("Read Value")]
        [PropertyBehavior(true)]
        public virtual object ReadValue
        {
            // May be null, which is served to readers as a null value.
            get => _readValue;
            set
            {
                // Validation comes first, so a rejected value leaves both the value and its
                // timestamp unchanged.
                ValidateValue(value);
                // The timestamp is taken in UTC at assignment time and is the one reported to OPC
                // reads, even if the same value is assigned again.
                _readTimestamp = DateTime.UtcNow;
                _readValue = value;
            }
        }

        /// <summary>
        /// The leaf value modified by OPC writes.
        /// </summary>
        [CanBeNull, DefaultValue(null)]
        [Category("Online"), Description("The leaf value modified by OPC writes."), DisplayName("Write Value")]
        [PropertyBehavior(true)]
        public virtual object WriteValue
        {
            // May be null.
            get => _writeValue;
            set
            {
                ValidateValue(value);
                _writeValue = value;
            }
        }

        #endregion

        #region Overridden Public Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <remarks>
        /// This method is useful for debugging purposes; it is not intended for other purposes.
        /// </remarks>
        public override string ToString()
        {
            // Intended only for debugging, so the format is not a stable contract.
            return $"{DeclarationString} [{CanonicalDataType}]";
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised to obtain the data for OPC read.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised to obtain the data for OPC read.")]
        [DisplayName("Read")]
        public event EventHandler<DALeafReadEventArgs> Read;

        /// <summary>
        /// Raised to provide the OPC write data.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised to provide the OPC write data.")]
        [DisplayName("Write")]
        public event EventHandler<DALeafWriteEventArgs> Write;

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a deep copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a deep copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Always returns a DAServerLeaf built by the copy constructor; a derived class that
            // does not override Clone is copied as the base type.
            return DeepClone();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates and returns a new "Read" event data object.
        /// </summary>
        /// <param name="quality">
        /// The quality stamp of the value.
        /// </param>
        /// <param name="value">
        /// The value of the leaf.
        /// </param>
        /// <param name="timestamp">
        /// The timestamp of the value.
        /// </param>
        /// <param name="errorCode">
        /// The error code.
        /// </param>
        /// <returns>
        /// A new event data object.
        /// </returns>
        [NotNull]
        protected virtual DALeafReadEventArgs NewLeafReadEventArgs([CanBeNull] object value, DateTime timestamp,
            [NotNull] DAQuality quality, int errorCode)
        {
            // The timestamp is validated even when the caller passes the DateTime default, because
            // _readTimestamp holds that value until ReadValue is first set.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            Always.RequiresNotNull(quality, nameof(quality));

            // The error code is passed on unchanged from the incoming request; only the value,
            // timestamp and quality are supplied here.
            return new DALeafReadEventArgs(new DAVtq(value, timestamp, quality), errorCode);
        }

        /// <summary>
        /// Creates and returns a new "Write" event data object.
        /// </summary>
        /// <param name="value">
        /// The value of the leaf.
        /// </param>
        /// <param name="timestampPresent">
        /// True if the value was provided with the timestamp.
        /// </param>
        /// <param name="timestamp">
        /// The timestamp of the value.
        /// </param>
        /// <param name="qualityPresent">
        /// True if the value was provided with the quality stamp.
        /// </param>
        /// <param name="quality">
        /// The quality stamp of the value.
        /// </param>
        /// <param name="errorCode">
        /// The error code.
        /// </param>
        /// <returns>
        /// A new event data object.
        /// </returns>
        [NotNull]
        protected virtual DALeafWriteEventArgs NewLeafWriteEventArgs(
            [CanBeNull] object value, bool timestampPresent, DateTime timestamp,
            bool qualityPresent, [NotNull] DAQuality quality, int errorCode)
        {
            // The timestamp is validated even when TimestampPresent is false, so the incoming
            // timestamp must still pass this check.
            DAUtilities.ValidateTime(timestamp, nameof(timestamp));
            Always.RequiresNotNull(quality, nameof(quality));

            // The presence flags are kept separate from the VTQ, so handlers can tell supplied
            // stamps from placeholder ones.
            return new DALeafWriteEventArgs(new DAVtq(value, timestamp, quality), timestampPresent, qualityPresent, errorCode);
        }

        #endregion

        #region Protected Void Methods

        /// <summary>
        /// A template method that provides an easy way for derived classes to override the functionality done when
        /// <see cref="NodeBase.NodeBackEnd"/> property has been updated.
        /// </summary>
        /// <param name="oldValue">
        /// The old value of the <see cref="NodeBase.NodeBackEnd"/> property.
        /// </param>
        /// <remarks>
        /// Calls to this method are invariant-ensured for easy implementation of extensions.
        /// </remarks>
        protected override void OnNodeBackEndChange(INodeBackEnd oldValue)
        {
            // The base update runs first, so NodeBackEnd already returns the new back-end when it
            // is read below.
            base.OnNodeBackEndChange(oldValue);

            //
            // Unregister the back end
            //
            if (oldValue != null)
            {
                // The old back-end is unhooked first, so a replaced back-end no longer raises Read
                // or Write on this leaf.
                var oldLeafBackEnd = (IDALeafBackEnd)oldValue;
                oldLeafBackEnd.Read -= LeafBackEndOnRead;
                oldLeafBackEnd.Write -= LeafBackEndOnWrite;
            }

            //
            // Register the new back end
            //
            var leafBackEnd = NodeBackEnd;
            // Switching to no back-end leaves the leaf with no engine hooks.
            if (leafBackEnd != null)
            {
                // Access rights and data type are pushed before the events are hooked, so the
                // back-end holds the current values before it can call in.
                UpdateBackEndAccessRights();
                UpdateBackEndCanonicalDataType();
                leafBackEnd.Read += LeafBackEndOnRead;
                leafBackEnd.Write += LeafBackEndOnWrite;
            }
        }

        /// <summary>
        /// Raises the <see cref="Read"/> event.
        /// </summary>
        /// <param name="e">
        /// The event data object.
        /// </param>
        protected virtual void RaiseRead([NotNull] DALeafReadEventArgs e)
        {
            // Handlers run synchronously, and they may replace the VTQ or the error code on e; the
            // callers copy those results back to the back-end.
            Always.RequiresNotNull(e, nameof(e));

            // With no subscriber, e keeps the values it was created with.
            Read?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the <see cref="Write"/> event.
        /// </summary>
        /// <param name="e">
        /// The event data object.
        /// </param>
        protected virtual void RaiseWrite([NotNull] DALeafWriteEventArgs e)
        {
            // Handlers run synchronously; with no subscriber, the error code stays as it came in.
            Always.RequiresNotNull(e, nameof(e));

            Write?.Invoke(this, e);
        }

        /// <summary>
        /// This method ensures that the <see cref="CanonicalDataType"/> property is set to an allowed value.
        /// </summary>
        /// <remarks>
        /// Every value is allowed by default.
        /// </remarks>
        protected virtual void ValidateCanonicalDataType([NotNull] VarType canonicalDataType)
        {
            // A derived class that overrides this can throw to reject a type, and the property
            // setter then leaves the old type in place.
            Always.RequiresNotNull(canonicalDataType, nameof(canonicalDataType));
        }

        /// <summary>
        /// Ensures that the value passed to <see cref="ReadValue"/> and <see cref="WriteValue"/>
        /// setters does not contain any illegal value.
        /// </summary>
        /// <remarks>
        /// Every value is allowed by default. The purpose of separate <see cref="ReadValue"/> and
        /// <see cref="WriteValue"/> setters is to provide for subsequent validation. For example, a sub-class
        /// can require that read and write values belong to the same CLS data type.
        /// </remarks>
        protected virtual void ValidateValue([CanBeNull] object value)
        {
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Determines whether the specified object is value-equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object. Might be a null reference.
        /// </param>
        /// <remarks>
        /// This method determines the value equality by checking individual properties.
        /// If an implementation uses a different method to compare the contents
        /// of the object, it must provide its own implementation of this method.
        /// </remarks>
        /// <returns>
        /// True if the specified object is value-equal to this object, false otherwise.
        /// </returns>
        /// <seealso href="https://msdn.microsoft.com/en-us/library/ms182326.aspx">Implementing Equals and the Equality Operator (==) (Value Types)</seealso>
        protected bool ValueEquals([NotNull] DAServerLeaf other)
        {
            // A null argument throws here instead of returning false.
            Always.RequiresNotNull(other, nameof(other));

            // Comparing an instance with itself short-circuits and skips the property comparisons.
            if (ReferenceEquals(other, this))
                return true;
            // ReadValue and WriteValue are compared with Equals, so two boxed equal numbers count
            // as equal.
            return
                base.ValueEquals(other) &&
                AccessRights == other.AccessRights &&
                CanonicalDataType == other.CanonicalDataType &&
                IsClsCompliant == other.IsClsCompliant &&
                Equals(ReadValue, other.ReadValue) &&
                Equals(WriteValue, other.WriteValue);
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Fires when the current access-rights object is changed in place, and forwards the new
        /// state to the back-end.
        /// </summary>
        private void AccessRightsOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateBackEndAccessRights();
        }

        /// <summary>
        /// Fires when the current data-type object is changed in place, and forwards the new state
        /// to the back-end.
        /// </summary>
        private void CanonicalDataTypeOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateBackEndCanonicalDataType();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        [NotNull]
        private DAServerLeaf DeepClone()
        {
            // Relies on the copy constructor to do the deep copy.
            return new DAServerLeaf(this);
        }

        /// <summary>
        /// Invokes the Read event.
        /// </summary>
        /// <param name="sender">
        /// The object that raised the event. Might be a null reference.
        /// </param>
        /// <param name="leafReadEventArgs">
        /// The event data object.
        /// </param>
        /// <remarks>
        /// This method is hooked to the <see cref="IDALeafBackEnd.Read"/>
        /// event. For contract, see <see cref="EventHandler{TEventArgs}"/>.
        /// </remarks>
        private void LeafBackEndOnRead([NotNull] object sender, [NotNull] DALeafReadEventArgs leafReadEventArgs)
        {
            // Quality is always reported as GoodNonspecific, and the timestamp is the one from the
            // last ReadValue assignment; a Read handler can replace both.
            DALeafReadEventArgs e =
                NewLeafReadEventArgs(_readValue, _readTimestamp, (DAQuality)DAQualities.GoodNonspecific, leafReadEventArgs.ErrorCode);
            // The error code from the incoming request is kept unless a handler changes it.
            RaiseRead(e);
            DAVtq vtq = e.Vtq;
            // The VTQ and the error code are copied back to the engine.
            leafReadEventArgs.Vtq = vtq;
            leafReadEventArgs.ErrorCode = e.ErrorCode;
        }

        /// <summary>
        /// Invokes the Write event.
        /// </summary>
        /// <param name="sender">
        /// The object that raised the event. Might be a null reference.
        /// </param>
        /// <param name="leafWriteEventArgs">
        /// The event data object.
        /// </param>
        /// <remarks>
        /// This method is hooked to the <see cref="IDALeafBackEnd.Write"/>
        /// event. For contract, see <see cref="EventHandler{TEventArgs}"/>.
        /// </remarks>
        private void LeafBackEndOnWrite([NotNull] object sender, [NotNull] DALeafWriteEventArgs leafWriteEventArgs)
        {
            // The incoming values are copied into fresh event data, so handlers never see the
            // back-end's own object.
            DALeafWriteEventArgs e =
                NewLeafWriteEventArgs(leafWriteEventArgs.Vtq.Value, leafWriteEventArgs.TimestampPresent,
                    leafWriteEventArgs.Vtq.Timestamp, leafWriteEventArgs.QualityPresent, leafWriteEventArgs.Vtq.Quality,
                    leafWriteEventArgs.ErrorCode);
            // The write is only forwarded here; WriteValue is not updated, and storing the value
            // is left to the handlers.
            RaiseWrite(e);
            // Only the error code is copied back, so handlers report success or failure through
            // it.
            leafWriteEventArgs.ErrorCode = e.ErrorCode;
        }

        /// <summary>
        /// Asserts class invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called when <see cref="AccessRights"/> property has been updated.
        /// </summary>
        /// <param name="oldValue">
        /// The old value of the <see cref="AccessRights"/> property.
        /// </param>
        private void OnAccessRightsChange([CanBeNull] DAAccessRight oldValue)
        {
            // The oldValue argument is not used; the back-end always receives the current value.
            UpdateBackEndAccessRights();
        }

        /// <summary>
        /// Called when <see cref="CanonicalDataType"/> property has been updated.
        /// </summary>
        /// <param name="oldValue">
        /// The old value of the <see cref="CanonicalDataType"/> property.
        /// </param>
        private void OnCanonicalDataTypeChange([CanBeNull] VarType oldValue)
        {
            // The oldValue argument is not used; the back-end always receives the current value.
            UpdateBackEndCanonicalDataType();
        }

        /// <summary>
        /// With no back-end nothing is sent; OnNodeBackEndChange sends the value once a back-end is
        /// attached.
        /// </summary>
        private void UpdateBackEndAccessRights()
        {
            // Check that the back-end is present
            if (NodeBackEnd != null)
                NodeBackEnd.AccessRights = _accessRights.InternalValue;
        }

        /// <summary>
        /// With no back-end nothing is sent; OnNodeBackEndChange sends the value once a back-end is
        /// attached.
        /// </summary>
        private void UpdateBackEndCanonicalDataType()
        {
            // Check that the back-end is present
            if (NodeBackEnd != null)
                NodeBackEnd.CanonicalDataType = _canonicalDataType.InternalValue;
        }

        #endregion

        #region Property Default Values Handling Methods


        /// <summary>
        /// Resets <see cref="AccessRights"/> property to its default value.
        /// </summary>
        /// <remarks>
        /// The default value is obtained at run-time by calling the getter of
        /// <see cref="DefaultAccessRights"/>.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1030: Use events where appropriate", Justification = "Generated.")]
        private void ResetAccessRights()
        {
            // Goes through the setter, so the subscriptions and the back-end are updated as for
            // any other assignment.
            AccessRights = DefaultAccessRights;
        }

        /// <summary>
        /// Determines whether property <see cref="AccessRights"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This method checks current property value against the default value, which is obtained at run-time
        /// by calling the getter of <see cref="DefaultAccessRights"/>.
        /// </remarks>
        private bool ShouldSerializeAccessRights()
        {
            // Compares references, so an object that equals the default in value but is a
            // different instance is still serialized.
            return AccessRights != DefaultAccessRights;
        }

        /// <summary>
        /// Resets <see cref="CanonicalDataType"/> property to its default value.
        /// </summary>
        /// <remarks>
        /// The default value is obtained at run-time by calling the getter of
        /// <see cref="DefaultCanonicalDataType"/>.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1030: Use events where appropriate", Justification = "Generated.")]
        private void ResetCanonicalDataType()
        {
            // Goes through the setter, so validation and the back-end update also apply when
            // resetting.
            CanonicalDataType = DefaultCanonicalDataType;
        }

        /// <summary>
        /// Determines whether property <see cref="CanonicalDataType"/> should be serialized.
        /// </summary>
        /// <remarks>
        /// This method checks current property value against the default value, which is obtained at run-time
        /// by calling the getter of <see cref="DefaultCanonicalDataType"/>.
        /// </remarks>
        private bool ShouldSerializeCanonicalDataType()
        {
            // Compares references, so an object that equals the default in value but is a
            // different instance is still serialized.
            return CanonicalDataType != DefaultCanonicalDataType;
        }

        #endregion
    }

    #endregion
}
