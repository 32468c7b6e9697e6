using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

// ReSharper disable DoNotCallOverridableMethodsInConstructor

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    ///
    /// A publicly visible leaf of the OPC Data Access server.
    ///
    /// </summary>

    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(DAServerLeafConverter))]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    public class DAServerLeaf : DALeafFrontEnd
    {
        /// <summary>
        /// UTC time of the last assignment to ReadValue; the object invariant requires it to stay a
        /// valid time as checked by DAUtilities.IsValidTime.
        /// </summary>
        DateTime _readTimestamp;
        /// <summary>
        /// Value returned by ReadValue; null is allowed and is checked only through CheckValue when
        /// assigned.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _readValue;
        /// <summary>
        /// Value returned by WriteValue; kept separately from the read value, so a write does not
        /// change what reads return.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _writeValue;

        ///<summary>
        ///
        /// Constructor.
        ///
        ///</summary>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf()
            : this("")
        {
        }

        ///<summary>
        ///
        /// Constructor.
        ///
        ///</summary>
        ///
        /// <param name="name">
        ///
        /// The name of the (leaf) node. This must be a non-empty string.
        ///
        ///</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name)
            : this(name, DefaultCanonicalDataType)
        {
            // The this-chain runs before this body, so this check only fires after the base
            // constructor has already received the name.
            ContractUtils.RequiresNotNull(name, "name");
        }

        ///<summary>
        ///
        /// Constructor.
        ///
        ///</summary>
        ///
        /// <param name="name">
        ///
        /// The name of the (leaf) node. This must be a non-empty string.
        ///
        ///</param>
        ///
        /// <param name="canonicalDataType">
        ///
        /// The canonical data type of this leaf.
        ///
        ///</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType)
            : this(name, canonicalDataType, DefaultAccessRights)
        {
            // These checks run after the chained constructors have completed, matching the
            // contract style used by the other constructors.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(canonicalDataType, "canonicalDataType");
        }

        /// <summary>
        /// Never null, per the object invariant; starts at DefaultAccessRights so a new leaf
        /// matches the value the converter treats as default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAAccessRight _accessRights = DefaultAccessRights;

        /// <summary>
        /// Never null, per the object invariant; starts at DefaultCanonicalDataType, which the
        /// converter compares against to pick a shorter constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private VarType _canonicalDataType = DefaultCanonicalDataType;

        /// <summary>
        /// A constructor that can be used to set the <see cref="AccessRights"/> property.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="canonicalDataType"></param>
        /// <param name="accessRights"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAServerLeaf([NotNull] string name, [NotNull] VarType canonicalDataType, [NotNull] DAAccessRight accessRights)
            : base(name)
        {
            // Each argument is checked separately, so a null argument is reported under its own
            // parameter name.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(canonicalDataType, "canonicalDataType");
            ContractUtils.RequiresNotNull(accessRights, "accessRights");
        }

        ///<summary>
        ///
        /// The default value of the <see cref="AccessRights"/> property, assigned when a new instance is created.
        ///
        ///</summary>

        [NotNull]
        public static DAAccessRight DefaultAccessRights
        {
            get
            {
                // This is a Code Contracts contract body: callers may rely on a non-null default
                // value.
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return null;
            }
        }

        ///<summary>
        ///
        /// The default value of the <see cref="CanonicalDataType"/> property, assigned when a new instance is created.
        ///
        ///</summary>

        [NotNull]
        public static VarType DefaultCanonicalDataType
        {
            get
            {
                // Contract-only body; the postcondition promises callers a non-null default data
                // type.
                ContractUtils.EnsuresNotNullResult<VarType>();
                return null;
            }
        }

        public static bool operator ==([CanBeNull] DAServerLeaf left, [CanBeNull] DAServerLeaf right)
        {
            // Goes through object.Equals, so two nulls compare equal and a single null compares
            // unequal without calling an instance method.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] DAServerLeaf left, [CanBeNull] DAServerLeaf right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The access rights of this leaf (e.g. readable, writeable).
        /// </summary>

        [Description("The access rights of this leaf (e.g. readable, writeable).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public DAAccessRight AccessRights
        {
            // Contract body: the getter promises a non-null result, and the setter rejects null
            // with ArgumentNullException, as InvalidValue declares.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The canonical data type of this leaf.
        /// </summary>

        [Description("The canonical data type of this leaf.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public VarType CanonicalDataType
        {
            // Contract body: a null canonical data type is never returned and never accepted.
            get
            {
                ContractUtils.EnsuresNotNullResult<VarType>();
                return null;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Determines whether the value type of the OPC leaf is CLS-compliant.
        /// </summary>

        [DefaultValue(true)]
        [Category("Classification")]
        [Description("Determines whether the value type of the OPC leaf is CLS-compliant.")]
        public virtual bool IsClsCompliant
        {
            get { return true; }
        }

        ///<summary>
        ///
        /// The back-end component to be used by the leaf.
        ///
        ///</summary>
        ///
        ///<value>
        /// A back-end component implementing the <see cref="BriviNex.EasyOpc.DataAccess.IDALeafBackEnd"/> interface.
        ///</value>

        [Browsable(false)]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public new IDALeafBackEnd LeafBackEnd
        {
            // Hides the base property with the DA-specific interface type; the cast throws if the
            // base holds a back end that does not implement IDALeafBackEnd.
            get { return (IDALeafBackEnd)base.LeafBackEnd; }
            set { base.LeafBackEnd = value; }
        }

        /// <summary>
        /// The leaf value seen by OPC reads.
        /// </summary>

        [Category("Online")]
        [Description("The leaf value seen by OPC reads.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public virtual object ReadValue
        {
            get
            {
                return _readValue;
            }
            set
            {
                // CheckValue runs first, so a rejected value leaves both the value and its
                // timestamp unchanged.
                CheckValue(value);
                // The timestamp is taken in UTC before the value is stored, and it changes even
                // when the same value is assigned again.
                _readTimestamp = DateTime.UtcNow;
                _readValue = value;
            }
        }

        /// <summary>
        /// The leaf value modified by OPC writes.
        /// </summary>

        [Category("Online")]
        [Description("The leaf value modified by OPC writes.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [CanBeNull]
        public virtual object WriteValue
        {
            get
            {
                return _writeValue;
            }
            set
            {
                // Same validation hook as ReadValue, but no timestamp is recorded for writes.
                CheckValue(value);
                _writeValue = value;
            }
        }

        ///<summary>
        ///
        /// Returns a string representation of this object.
        ///
        ///</summary>

        public override string ToString()
        {
            // Example output: the declaration string followed by the data type in brackets, e.g.
            // "Leaf1 [Int32]".
            return String.Format(CultureInfo.CurrentCulture, "{0} [{1}]", DeclarationString, CanonicalDataType);
        }

        ///<summary>
        ///
        /// Raised to obtain the data for OPC read.
        ///
        ///</summary>

        [Description("Raised to obtain the data for OPC read.")]
        [field: NonSerialized]
        public event EventHandler<DALeafReadEventArgs> Read;

        ///<summary>
        ///
        /// Raised to provide the OPC write data.
        ///
        ///</summary>

        [Description("Raised to provide the OPC write data.")]
        [field: NonSerialized]
        public event EventHandler<DALeafWriteEventArgs> Write;

        ///<summary>
        ///
        /// Checks whether the canonical data type is appropriate for this leaf.
        ///
        ///</summary>

        protected virtual void CheckCanonicalDataType([NotNull] VarType canonicalDataType)
        {
            // Contract body: derived overrides may assume a non-null type.
            ContractUtils.RequiresNotNull(canonicalDataType, "canonicalDataType");
        }

        ///<summary>
        ///
        /// Checks whether the value is appropriate for this leaf.
        ///
        ///</summary>

        protected virtual void CheckValue([CanBeNull] object value)
        {
        }

        ///<summary>
        ///
        /// Determines whether the specified leaf is equal to this leaf.
        ///
        ///</summary>

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAServerLeaf other)
        {
            // Contract body; Equals2 only calls this after it has matched the exact runtime type,
            // so other is never null there.
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        protected override bool Equals2(object obj)
        {
            // Checked in this order: null, then the same reference, then the exact runtime type,
            // so a subclass instance is never equal to a base instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAServerLeaf) obj);
        }


        /// <summary>
        ///
        /// Returns the hash code for this node.
        ///
        /// </summary>
        ///
        /// <returns>
        ///
        /// An <see cref="T:System.Int32"/> containing the hash code for this <see cref="T:BriviNex.BaseLib.ObjectSpace.Node"/>.
        ///
        /// </returns>

        protected override int GetHashCode2()
        {
            // Adds no leaf-specific state, so equal leaves still produce equal hash codes as long
            // as the base hash stays consistent.
            int result = base.GetHashCode2();
            return result;
        }

        [NotNull]
        protected virtual DALeafReadEventArgs NewLeafReadEventArgs([CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, int errorCode)
        {
            // The timestamp is validated before the contract checks, so an invalid time is
            // reported ahead of a null quality.
            DAUtilities.ValidateTime(timestamp, "timestamp");

            ContractUtils.RequiresNotNull(quality, "quality");
            ContractUtils.EnsuresNotNullResult<DALeafReadEventArgs>();
            return null;
        }

        [NotNull]
        protected virtual DALeafWriteEventArgs NewLeafWriteEventArgs([CanBeNull] object value, bool timestampPresent, DateTime timestamp, bool qualityPresent, [NotNull] DAQuality quality, int errorCode)
        {
            // The timestamp is validated even when timestampPresent is false.
            DAUtilities.ValidateTime(timestamp, "timestamp");

            ContractUtils.RequiresNotNull(quality, "quality");
            ContractUtils.EnsuresNotNullResult<DALeafWriteEventArgs>();
            return null;
        }

        /// <summary>
        /// The base handler runs first so that LeafBackEnd already returns the new back end when it
        /// is read below.
        /// </summary>
        protected override void OnLeafBackEndChange(ILeafBackEnd oldValue)
        {
            base.OnLeafBackEndChange(oldValue);

            // Handlers are detached from the old back end so that it stops raising reads and
            // writes into this leaf.
            if (oldValue != null)
            {
                var oldValue2 = (IDALeafBackEnd)oldValue;
                oldValue2.Read -= LeafBackEndOnRead;
                oldValue2.Write -= LeafBackEndOnWrite;
            }

            if (LeafBackEnd != null)
            {
                // Access rights and data type are pushed to the new back end before its events are
                // subscribed, so the back end is configured before it can deliver a read or write.
                UpdateBackEndAccessRights();
                UpdateBackEndCanonicalDataType();

                LeafBackEnd.Read += LeafBackEndOnRead;
                LeafBackEnd.Write += LeafBackEndOnWrite;
            }
        }

        ///<summary>
        ///
        /// Raises the Read event.
        ///
        ///</summary>

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void RaiseRead([NotNull] DALeafReadEventArgs e)
        {
            // Contract body for the overridable raise method; the event args must not be null.
            ContractUtils.RequiresNotNull(e, "e");
        }

        ///<summary>
        ///
        /// Raises the Write event.
        ///
        ///</summary>

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected virtual void RaiseWrite([NotNull] DALeafWriteEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
        }

        ///<summary>
        ///
        /// Resets the <see cref="AccessRights"/> property to its default value.
        /// <seealso cref="DefaultAccessRights"/>
        ///
        ///</summary>

        protected void ResetAccessRights()
        {
            AccessRights = DefaultAccessRights;
        }

        ///<summary>
        ///
        /// Determines whether the value of the <see cref="AccessRights"/> property should be serialized.
        ///
        ///</summary>

        protected bool ShouldSerializeAccessRights()
        {
            // Compared with the != operator of DAAccessRight; an equal but distinct instance is
            // serialized only if that operator compares by reference.
            return AccessRights != DefaultAccessRights;
        }

        ///<summary>
        ///
        /// Resets the <see cref="CanonicalDataType"/> property to its default value.
        /// <seealso cref="DefaultCanonicalDataType"/>
        ///
        ///</summary>

        protected void ResetCanonicalDataType()
        {
            CanonicalDataType = DefaultCanonicalDataType;
        }

        ///<summary>
        ///
        /// Determines whether the value of the <see cref="CanonicalDataType"/> property should be serialized.
        ///
        ///</summary>

        protected bool ShouldSerializeCanonicalDataType()
        {
            // The result decides whether CanonicalDataType is emitted during designer
            // serialization.
            return CanonicalDataType != DefaultCanonicalDataType;
        }

#pragma warning disable 168
        private void AccessRightsOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }
#pragma warning restore 168

#pragma warning disable 168
        private void CanonicalDataTypeOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }
#pragma warning restore 168

        private void LeafBackEndOnRead([NotNull] object sender, [NotNull] DALeafReadEventArgs leafReadEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(leafReadEventArgs, "leafReadEventArgs");
        }

        private void LeafBackEndOnWrite([NotNull] object sender, [NotNull] DALeafWriteEventArgs leafWriteEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(leafWriteEventArgs, "leafWriteEventArgs");
        }

        /// <summary>
        /// Code Contracts checks these invariants after each public member runs.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_accessRights != null);
            Contract.Invariant(_canonicalDataType != null);
            Contract.Invariant(DAUtilities.IsValidTime(_readTimestamp));
        }

        /// <summary>
        ///
        /// Called after the <see cref="AccessRights"/> property was changed.
        ///
        /// </summary>
        ///
        /// <param name="oldValue">
        ///
        /// The value prior to the change.
        ///
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnAccessRightsChange([CanBeNull] DAAccessRight oldValue)
        {
            // Keeps an attached back end in step with the leaf after each change of access rights.
            UpdateBackEndAccessRights();
        }

        /// <summary>
        ///
        /// Called after the <see cref="CanonicalDataType"/> property was changed.
        ///
        /// </summary>
        ///
        /// <param name="oldValue">
        ///
        /// The value prior to the change.
        ///
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnCanonicalDataTypeChange([CanBeNull] VarType oldValue)
        {
            UpdateBackEndCanonicalDataType();
        }

        private void UpdateBackEndAccessRights()
        {
            if (LeafBackEnd != null)
            {
                // A new instance is built from the internal value, so later changes to the leaf's
                // object are not shared with the back end.
                LeafBackEnd.AccessRights = new DAAccessRight((int) _accessRights.InternalValue);
            }
        }

        private void UpdateBackEndCanonicalDataType()
        {
            if (LeafBackEnd != null)
            {
                // A fresh VarType is built from the internal value cast to ushort, so the back end
                // receives its own instance.
                LeafBackEnd.CanonicalDataType = new VarType((ushort)_canonicalDataType.InternalValue);
            }
        }
    }
}
