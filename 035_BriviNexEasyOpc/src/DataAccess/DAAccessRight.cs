/*
 * Wraps a DAAccessRights flag value in a mutable, COM-visible object that exposes the read and
 * write flags as two booleans, and converts the value to and from long, the enum and display text.
 * All state lives in the single _internalValue field: constructors, properties, operators,
 * equality, hashing and formatting all read or write it. Every property setter raises
 * PropertyChanged after it changes the field. Binary serialization and XML save only the two
 * booleans, so the value is rebuilt by setting AllowRead and then AllowWrite. The XML reader must
 * take elements in the same order the writer emits them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    // The type converter, the COM interface and GUID, and the designer attributes tie this class
    // into designers and COM clients. The Tester attributes list the serialization, copy, equality
    // and property checks this type is expected to pass.
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAAccessRight))]
    [ComVisible(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(DAAccessRightConverter))]
    [Description("Indicates if the item is read only, write only or read/write.")]
    [BaseLib.Annotations.Designable]
    [Guid("66D94E9E-DAAF-4CDB-9E2B-92FF8994A197")]
    public sealed partial class DAAccessRight: Info, _DAAccessRight, ICloneable, INotifyPropertyChanged, IStandardNamed
    {
        #region Constructors

        // The parameterless constructor yields the Both value, so a fresh instance grants read and
        // write unless changed.
        public DAAccessRight()
            : this(DAAccessRights.Both)
        {
        }

        // Copies only the enum value through the chained constructor. The new instance starts with
        // no PropertyChanged subscribers.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAAccessRight([NotNull] DAAccessRight accessRight)
            : this(accessRight.InternalValue)
        {
            ContractUtils.RequiresNotNull(accessRight, "accessRight");
        }

        public DAAccessRight(DAAccessRights internalValue)
        {
            this._internalValue = internalValue;
        }

        // Casts the long straight to the enum with no range check, so values outside the named
        // members are kept as-is and later display as "invalid".
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public DAAccessRight(long numericalValue)
            : this((DAAccessRights) numericalValue)
        {
        }

        // Starts from None and then ORs in the requested flags through the property setters. No
        // handler can be attached yet, so no events fire. For example, (true, false) sets only the
        // Readable bit.
        public DAAccessRight(bool allowRead, bool allowWrite)
        {
            this._internalValue = DAAccessRights.None;
            this.AllowRead = allowRead;
            this.AllowWrite = allowWrite;
        }

        // Called by the binary formatter. The field starts at the enum's default, so only the
        // Readable and Writable bits are restored from this class's own entries. Any other bits
        // are not carried through serialization. The entry names must match those written in
        // GetObjectData.
        private DAAccessRight([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            this.AllowRead = info.GetBoolean("AllowRead");
            this.AllowWrite = info.GetBoolean("AllowWrite");
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets the default value of the <see cref="DAAccessRight"/> class.
        /// </summary>
        [NotNull]
        public static DAAccessRight Default
        {
            get
            {
                // Returns a new instance on every access rather than a shared one, so a caller can
                // mutate the result without affecting other callers.
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return new DAAccessRight();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Checks for equality.
        /// </summary>
        /// <param name="left">The left side of the equality sign (==).</param>
        /// <param name="right">The right side of the equality sign (==).</param>
        /// <returns>
        /// <c>true</c> if the two objects have the same value; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
        {
            // The reference check covers both operands being null, and it also short-circuits when
            // comparing an instance with itself.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }
            // Casting to object avoids calling this operator recursively when testing for null.
            if (((object) left == null) || ((object) right == null))
            {
                return false;
            }
            // Inside the class this resolves to the private Equals(DAAccessRight) overload, which
            // compares only the enum value.
            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
        {
            return !(left == right);
        }

        // A null reference converts to the numeric value of None instead of throwing, via
        // ToDAAccessRights.
        public static implicit operator long ([CanBeNull] DAAccessRight accessRight)
        {
            return ToInt64(accessRight);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [NotNull]
        public static implicit operator DAAccessRight(long numericalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAAccessRight>();
            return FromInt64(numericalValue);
        }

        [NotNull]
        public static implicit operator DAAccessRight(DAAccessRights internalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAAccessRight>();
            return FromDAAccessRights(internalValue);
        }

        // A null reference converts to None.
        public static implicit operator DAAccessRights([CanBeNull] DAAccessRight accessRight)
        {
            return ToDAAccessRights(accessRight);
        }

        #endregion

        #region Private Static Data

        // Default for AllowRead, used by the DefaultValue attributes and as the XML read/write
        // fallback.
        private const bool DefaultAllowRead = true;

        private const bool DefaultAllowWrite = true;

        #endregion

        #region Public Constants

        // DefaultAsString, DefaultInternalValue and DefaultNumericalValue are three public forms
        // of the default; the constructors use only DefaultInternalValue's member, Both.
        public const string DefaultAsString = "All";

        public const DAAccessRights DefaultInternalValue = DAAccessRights.Both;

        public const long DefaultNumericalValue = 3;

        #endregion

        #region Data

        // Built once, on first access, from the members of the DAAccessRights enum. Later reads
        // reuse the same table.
        [NotNull]
        private static readonly Lazy<INamedValues> LazyStandardNamedValues = new Lazy<INamedValues>(() => new EnumNamedValues(typeof(DAAccessRights)));

        // The only instance state. Every public view (booleans, enum, long, string) is derived
        // from it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAAccessRights _internalValue;

        #endregion

        #region Static Methods

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static DAAccessRight FromDAAccessRights(DAAccessRights internalValue)
        {
            ContractUtils.EnsuresNotNullResult<DAAccessRight>();
            return new DAAccessRight(internalValue);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static DAAccessRight FromInt64(long value)
        {
            ContractUtils.EnsuresNotNullResult<DAAccessRight>();
            return new DAAccessRight(value);
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAAccessRights ToDAAccessRights([CanBeNull] DAAccessRight accessRight)
        {
            // Null maps to None, so the long and enum conversions never throw on a null reference.
            if (accessRight != null)
            {
                return accessRight.InternalValue;
            }
            return DAAccessRights.None;
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static long ToInt64([CanBeNull] DAAccessRight accessRights)
        {
            // Widens the enum to long. A null argument gives the numeric value of None.
            return (long) ToDAAccessRights(accessRights);
        }

        #endregion

        #region Private Static Properties

        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<INamedValues>();
                return LazyStandardNamedValues.Value;
            }
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The lazy holder is assigned in its initializer and never reassigned, which keeps
            // this invariant true.
            Contract.Invariant(LazyStandardNamedValues != null);
        }

        #endregion

        #region Public Properties

        [DefaultValue(DefaultAllowRead)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets or sets the Readable indicator.")]
        public bool AllowRead
        {
            [DefaultValue(DefaultAllowRead)]
            get
            {
                // Tests only the Readable bit, so the result is true for any value that contains
                // it, not just Readable itself.
                return ((this._internalValue & DAAccessRights.Readable) != 0);
            }
            [DefaultValue(DefaultAllowRead)]
            set
            {
                // Setting or clearing touches only the Readable bit and leaves every other bit of
                // the value unchanged.
                if (value)
                {
                    this._internalValue = this._internalValue | DAAccessRights.Readable;
                }
                else
                {
                    this._internalValue = this._internalValue & ~DAAccessRights.Readable;
                }

                // Copying the delegate to a local means a handler removed between the null check
                // and the call cannot cause a null dereference.
                var propertyChanged = this.PropertyChanged;
                if (propertyChanged != null)
                {
                    // The event fires on every set, even when the bit already had the requested
                    // state.
                    propertyChanged(this, new PropertyChangedEventArgs("AllowRead"));
                }
            }
        }

        [DefaultValue(DefaultAllowWrite)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Gets or sets the Writable indicator.")]
        public bool AllowWrite
        {
            [DefaultValue(DefaultAllowWrite)]
            get
            {
                // Same bitmask test as AllowRead, applied to the Writable bit.
                return ((this._internalValue & DAAccessRights.Writable) != 0);
            }
            [DefaultValue(DefaultAllowWrite)]
            set
            {
                // Sets or clears only the Writable bit. For example, clearing it on a value
                // containing Readable and Writable leaves Readable set.
                if (value)
                {
                    this._internalValue = this._internalValue | DAAccessRights.Writable;
                }
                else
                {
                    this._internalValue = this._internalValue & ~DAAccessRights.Writable;
                }

                var propertyChanged = this.PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs("AllowWrite"));
                }
            }
        }

        [DefaultValue(DefaultInternalValue)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("An internal value of the access rights - a combination of enumerated values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public DAAccessRights InternalValue
        {
            get { return (this._internalValue); }
            set
            {
                // Accepts any enum value without validation and raises the event even when the
                // value is unchanged.
                this._internalValue = value;

                var propertyChanged = this.PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs("InternalValue"));
                }
            }
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DefaultValue(DefaultNumericalValue)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The numerical (integer) value of the access rights.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public long NumericalValue
        {
            get { return ((long) this._internalValue); }
            set
            {
                // The long first goes through the implicit operator to a temporary DAAccessRight,
                // then through the enum operator back to DAAccessRights. The net effect is a plain
                // cast with an extra allocation.
                this._internalValue = (DAAccessRight) value;

                var propertyChanged = this.PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs("NumericalValue"));
                }
            }
        }

        #endregion

        #region Overriden Methods

        // The exact-type check means only another DAAccessRight can compare equal; a boxed enum or
        // a long never does.
        public override bool Equals(object obj)
        {
            // Check for non-equality of types
            if ((obj == null) || (this.GetType() != obj.GetType()))
            {
                return false;
            }

            // Cast
            var other = (DAAccessRight) obj;

            // Compare the properties... (this is safe even if "obj" is "this" instance)
            if (!this.Equals(other))
            {
                return false;
            }

            // Successful comparison
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the enum's numeric value. This stays consistent with Equals because both
            // depend only on _internalValue. Because the object is mutable, changing a flag
            // changes the hash of an instance already stored in a hashed collection.
            return (int) this._internalValue;
        }

        /// <returns>
        /// never returns <c>null</c>.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            string name;
            // Chooses a label for each of the four named cases. Any other combination or numeric
            // value falls to "invalid".
            switch (this._internalValue)
            {
                case DAAccessRights.None:
                    name = "None";
                    break;
                case DAAccessRights.Readable:
                    name = "Readable";
                    break;
                case DAAccessRights.Writable:
                    name = "Writeable";
                    break;
                case DAAccessRights.Both:
                    name = "Both";
                    break;
                default:
                    name = "invalid";
                    break;
            }
            // The label comes first and the enum's own text follows in parentheses. For example,
            // None formats as "None (None)", and an unnamed numeric value formats as "invalid ("
            // followed by that number and ")".
            return String.Format(CultureInfo.CurrentCulture, "{1} ({0})", this._internalValue, name);
        }

        #endregion

        #region ICloneable Members

        // The explicit interface member forwards to the typed private Clone, which makes a copy
        // through the copy constructor.
        object ICloneable.Clone()
        {
            return (this.Clone());
        }

        #endregion

        #region INotifyPropertyChanged Members

        // Marked NonSerialized so that handlers are not written out. A deserialized instance
        // therefore starts with no subscribers.
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DAAccessRight Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAAccessRight>();
            // The copy shares no state with the source except the copied enum value.
            return new DAAccessRight(this);
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <b>SerializationInfo</b> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this
        /// serialization.
        /// </param>
        /// <devdoc>
        ///	Reference: "Object Serialization and Deserialization with GetObjectData and a Special Constructor".
        ///	http://msdn.microsoft.com/en-us/library/ty01x675.aspx
        /// </devdoc>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own data first, and the deserialization constructor reads
            // it back through base(info, context) before the two flags.
            NoContract.RequiresNotNull(info, "info");

            // Write our information...
            base.GetObjectData(info, context);
            // The entry names "AllowRead" and "AllowWrite" must stay identical to those read in
            // the serialization constructor.
            info.AddValue("AllowRead", this.AllowRead);
            info.AddValue("AllowWrite", this.AllowWrite);
        }

        #endregion

        #region Private Methods

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Read data
            base.ReadXmlElement(reader);
            // The reader walks elements in sequence, so AllowRead must be read before AllowWrite
            // to match the order used by WriteXmlElement. The default constant is passed as the
            // fallback value.
            this.AllowRead = reader.ReadElementContentAsBooleanWithDefault("AllowRead", XmlNs, DefaultAllowRead);
            this.AllowWrite = reader.ReadElementContentAsBooleanWithDefault("AllowWrite", XmlNs, DefaultAllowWrite);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // Write our information...
            base.WriteXmlElement(writer);
            // The order of these two writes is the order ReadXmlElement expects. The same default
            // constants are passed here as on the read side, so the pair stays symmetric.
            writer.WriteElementStringAsBooleanWithDefault("AllowRead", XmlNs, this.AllowRead, DefaultAllowRead);
            writer.WriteElementStringAsBooleanWithDefault("AllowWrite", XmlNs, this.AllowWrite, DefaultAllowWrite);
        }

        /// <returns>
        /// never returns <c>null</c>.
        /// </returns>
        [NotNull]
        private string XmlNs
        {
            // Namespace URI shared by both XML elements; readers and writers must use the same
            // string.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return "BriviNex.EasyOpc.DataAccess";
            }
        }

        #endregion

        #region Private Methods

        // Equality depends solely on the enum value; subscribers and the base class are not
        // compared.
        private bool Equals([NotNull] DAAccessRight other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            if (!this._internalValue.Equals(other._internalValue))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region _DAAccessRights Members

        string _DAAccessRight.DisplayString
        {
            // COM clients get the same text as ToString, for example "Both (Both)".
            get { return this.ToString(); }
        }

        int _DAAccessRight.NumericalValue
        {
            // The long is truncated to int unchecked, so only the low 32 bits reach COM callers.
            get { return unchecked((int) this.NumericalValue); }
            // The int is reinterpreted as uint before being widened. For example, -1 becomes
            // 4294967295, not -1, and is then stored through NumericalValue.
            set { this.NumericalValue = unchecked((uint) value); }
        }

        /// <remarks>
        /// <c>value</c> can be <c>null</c>.
        /// </remarks>
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Readable")]
        [ValidValue("Both")]
        string _DAAccessRight.StandardName
        {
            get { return this.StandardName; }
            // A null from a COM caller is replaced with an empty string before it reaches
            // StandardName.
            set { this.StandardName = value ?? ""; }
        }

        #endregion

        // Exposes the runtime type to COM clients through the interface, forwarding to
        // object.GetType.
        System.Type _DAAccessRight.GetType()
        {
            return this.GetType();
        }


    }
} // namespace BriviNex.EasyOpc.DataAccess
