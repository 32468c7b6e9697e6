using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.ComTypes;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Indicates if the item is read only, write only or read/write.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAAccessRight))]
    [ComVisible(true)]
    [DisplayName("OPC-DA Access Right")]
    [Description("Indicates if the item is read only, write only or read/write.")]
    [Designable]
    [Guid("66D94E9E-DAAF-4CDB-9E2B-92FF8994A197")]
    [TypeConverter(typeof(DAAccessRightConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAAccessRightInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DAAccessRight : Info, _DAAccessRight, INotifyPropertyChanged, IStandardNamed
    {
        #region Standard instance values

        /// <summary>
        /// Default <see cref="DAAccessRight"/> value, as specified in the XML schema.
        /// </summary>
        public const string DefaultAsString = "All";

        /// <summary>
        /// Default <see cref="DAAccessRight"/> value, as specified in the XML schema, and as seen in the .NET API and user interface.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAAccessRight Default
        {
            // Each call returns a new mutable instance, so changes made by one caller never affect
            // another.
            get { return new DAAccessRight(); }
        }

        #endregion

        /// <summary>
        /// The internal representation of the access rights.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAAccessRights _internalValue;

        /// <summary>
        /// Default value of the <see cref="InternalValue"/> property.
        /// </summary>
        public const DAAccessRights DefaultInternalValue = DAAccessRights.Both;

        /// <summary>
        /// Default value of the <see cref="NumericalValue"/> property.
        /// </summary>
        public const long DefaultNumericalValue = (long) DefaultInternalValue;

        /// <summary>
        /// Default value of the <see cref="AllowRead"/> property.
        /// </summary>
        private const bool DefaultAllowRead = true;

        /// <summary>
        /// Default value of the <see cref="AllowWrite"/> property.
        /// </summary>
        private const bool DefaultAllowWrite = true;


        /// <summary>
        /// Determines whether two <see cref="DAAccessRight"/> objects are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
        {
            // Covers two nulls and a value compared with itself. After that, a single null means
            // not equal.
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether two <see cref="DAAccessRight"/> objects are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] DAAccessRight left, [CanBeNull] DAAccessRight right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Allows the implicit conversion to <see cref="long"/>.
        /// </summary>
        public static implicit operator long([CanBeNull] DAAccessRight accessRight)
        {
            return ToInt64(accessRight);
        }

        /// <summary>
        /// Allows the implicit conversion from <see cref="long"/>.
        /// </summary>
        [NotNull]
        public static implicit operator DAAccessRight(long numericalValue)
        {
            return FromInt64(numericalValue);
        }

        /// <summary>
        /// Allows the implicit conversion from <see cref="DAAccessRights"/>.
        /// </summary>
        [NotNull]
        public static implicit operator DAAccessRight(DAAccessRights internalValue)
        {
            return FromDAAccessRights(internalValue);
        }

        /// <summary>
        /// Allows the implicit conversion to <see cref="DAAccessRights"/>.
        /// </summary>
        public static implicit operator DAAccessRights([CanBeNull] DAAccessRight accessRight)
        {
            return ToDAAccessRights(accessRight);
        }

        /// <summary>
        /// Converts a <see cref="DAAccessRights"/> value to an instance of <see cref="DAAccessRight"/>.
        /// </summary>
        /// <param name="internalValue">Value to convert.</param>
        [NotNull]
        public static DAAccessRight FromDAAccessRights(DAAccessRights internalValue)
        {
            return new DAAccessRight(internalValue);
        }

        /// <summary>
        /// Converts an <see cref="Int64"/> value to an instance of <see cref="DAAccessRight"/>.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        [NotNull]
        public static DAAccessRight FromInt64(long value)
        {
            return new DAAccessRight(value);
        }

        /// <summary>
        /// Converts an object of this type to an instance of the underlying type <see cref="DAAccessRights"/>.
        /// </summary>
        /// <param name="accessRight">Instance of this type.</param>
        public static DAAccessRights ToDAAccessRights([CanBeNull] DAAccessRight accessRight)
        {
            // A null reference maps to None, not to the default Both. The same holds for the
            // implicit conversions to DAAccessRights and to long.
            if (accessRight is null)
                return DAAccessRights.None;

            return accessRight.InternalValue;
        }

        /// <summary>
        /// Converts an object of this type to an instance of type <see cref="Int64"/>.
        /// </summary>
        /// <param name="accessRights">Instance of this type to convert.</param>
        public static long ToInt64([CanBeNull] DAAccessRight accessRights)
        {
            // The int cast narrows the value before it widens to long, consistent with the
            // NumericalValue getter.
            return (int) ToDAAccessRights(accessRights);
        }

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAAccessRight()
            : this(DefaultInternalValue)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accessRight">The access rights to initialize the object with.</param>
        public DAAccessRight([NotNull] DAAccessRight accessRight)
            : this(Always.PassThroughNonNull(accessRight, nameof(accessRight)).InternalValue)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAAccessRight(DAAccessRights internalValue)
        {
            _internalValue = internalValue;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAAccessRight(long numericalValue)
            : this((DAAccessRights) numericalValue)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="allowRead">
        /// If true, the Read operation is allowed. If false, the Read operation is not allowed.
        /// </param>
        /// <param name="allowWrite">
        /// If true, the Write operation is allowed. If false, the Write operation is not allowed.
        /// </param>
        public DAAccessRight(bool allowRead, bool allowWrite)
        {
            // The flags are cleared before either setter runs, because each setter only sets or
            // clears its own bit and keeps the others. Starting from Both would otherwise leave a
            // bit set that the arguments asked to clear.
            _internalValue = DAAccessRights.None;
            AllowRead = allowRead;
            AllowWrite = allowWrite;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        private DAAccessRight([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base constructor runs first. AllowRead and AllowWrite then rebuild the flags
            // from two booleans, so only the Readable and Writable bits survive binary
            // serialization. Each setter also raises PropertyChanged, but no handler can be
            // attached yet.
            AllowRead = info.GetBoolean("AllowRead");
            AllowWrite = info.GetBoolean("AllowWrite");
        }

        #endregion

        #region Standard name support

        /// <summary>
        /// Standard named values (enumeration form) for this type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static INamedValues StandardNamedValues
        {
            get { return InitializeStandardNamedValues.Value; }
        }

        // The named values are created lazily on first access, then shared by all instances.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<INamedValues> InitializeStandardNamedValues =
            new Initialize<INamedValues>(() => new EnumNamedValues(typeof(DAAccessRights)));

        #endregion

        #region Invariant

        /// <summary>
        /// Invariant of the object.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Invariant of the class.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Gets the standard name that represents the <see cref="DAAccessRight"/> (specified in the
        /// <paramref name="accessRight"/> argument).
        /// </summary>
        /// <param name="accessRight">The <see cref="DAAccessRight"/> to get the standard name for.</param>
        /// <param name="standardName">When this method returns, contains the standard name that represents the
        /// <paramref name="accessRight"/>, if the method succeeds. Otherwise, <see langword="null"/>.
        /// This parameter is passed uninitialized.</param>
        /// <returns><c>true</c> if the <paramref name="accessRight"/> does represent a standard name;
        /// otherwise, <c>false</c>.</returns>
        private static bool FindStandardName([NotNull] DAAccessRight accessRight,
            [CanBeNull] out string standardName)
        {
            // StandardNamedValues is built from the DAAccessRights enumeration, so only values
            // that match an enumeration member get a name. A combination without a member yields
            // false, and StandardName then returns empty.
            return StandardNamedValues.FindName(accessRight.InternalValue, out standardName);
        }

        /// <summary>
        /// Finds a standard <see cref="DAAccessRight"/> that has the specified standard name.
        /// </summary>
        /// <param name="name">The standard name to look for. Must not be <see langword="null"/>.</param>
        /// <param name="accessRight">When this method returns, contains the standard access right with the
        /// specified name, if the method succeeds. Otherwise, <see langword="null"/>. This parameter is passed
        /// uninitialized.</param>
        /// <returns><c>true</c> if the method succeeds; otherwise, <c>false</c>.</returns>
        private static bool FindStandardAccessRight([NotNull] string name, [CanBeNull] out DAAccessRight accessRight)
        {
            object internalValue;
            // A name the enumeration does not know leaves the output null and returns false. The
            // caller turns that into an ArgumentException.
            if (!StandardNamedValues.FindValue(name, out internalValue))
            {
                // No standard access right with the specified name was found.
                accessRight = null;
                return false;
            }

            // The boxed enumeration value goes through the implicit conversion, which creates a
            // new instance.
            accessRight = (DAAccessRights) internalValue;
            return true;
        }

        #region Standard properties

        /// <summary>
        /// Gets or sets the Readable indicator.
        /// </summary>
        [DefaultValue(DefaultAllowRead)]
        [DisplayName("Allow Read")]
        [Description("Gets or sets the Readable indicator.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowRead
        {
            // True when the Readable bit is set, whatever other bits the value carries.
            get { return (_internalValue & DAAccessRights.Readable) != 0; }
            set
            {
                if (value)
                    _internalValue |= DAAccessRights.Readable;
                else
                    _internalValue &= ~DAAccessRights.Readable;
                // The event fires on every assignment, even when the bit was already in the
                // requested state.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllowRead)));
            }
        }

        /// <summary>
        /// Gets or sets the Writable indicator.
        /// </summary>
        [DefaultValue(DefaultAllowWrite)]
        [DisplayName("Allow Write")]
        [Description("Gets or sets the Writable indicator.")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowWrite
        {
            get { return (_internalValue & DAAccessRights.Writable) != 0; }
            set
            {
                if (value)
                    _internalValue |= DAAccessRights.Writable;
                else
                    _internalValue &= ~DAAccessRights.Writable;
                // The event fires on every assignment, even when the bit was already in the
                // requested state.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllowWrite)));
            }
        }

        /// <summary>
        /// Gets or sets an internal value of the access rights - a combination of enumerated values.
        /// </summary>
        [DefaultValue(DefaultInternalValue)]
        [DisplayName("Internal Value")]
        [Description("An internal value of the access rights - a combination of enumerated values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        public DAAccessRights InternalValue
        {
            get { return _internalValue; }
            set
            {
                _internalValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InternalValue)));
            }
        }

        /// <summary>
        /// Gets or sets the numerical (integer) value of the access rights.
        /// </summary>
        [DefaultValue(DefaultNumericalValue)]
        [DisplayName("Numerical Value")]
        [Description("The numerical (integer) value of the access rights.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        public long NumericalValue
        {
            // The cast to int before widening to long keeps the value in 32-bit range, the same
            // narrowing ToInt64 uses, so NumericalValue and the implicit long conversion always
            // agree.
            get { return (int) _internalValue; }
            set
            {
                // Setting goes through FromInt64 and back to the enumeration, so any long value is
                // accepted unchecked; bits that match no named flag are kept and later show as
                // "invalid" in ToString.
                _internalValue = (DAAccessRights) (DAAccessRight) value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumericalValue)));
            }
        }

        #endregion

        #region Standard overrides

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="System.Object"/> is equal to this instance;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An exact type check is used. The class is sealed, so this only rejects other types.
            if (obj is null || GetType() != obj.GetType())
                return false;
            var other = (DAAccessRight) obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like
        /// a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the flags, matching the private Equals. Because the value is
            // mutable, changing it after it was put into a hash set or used as a dictionary key
            // puts it in the wrong bucket.
            return _internalValue.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
        [NotNull]
        public override string ToString()
        {
            string accessString;
            // Only the four exact combinations get a label. Any other bit pattern, including extra
            // bits, is shown as "invalid".
            switch (_internalValue)
            {
                case DAAccessRights.None:
                    accessString = "None";
                    break;
                case DAAccessRights.Readable:
                    accessString = "Readable";
                    break;
                case DAAccessRights.Writable:
                    accessString = "Writeable";
                    break;
                case DAAccessRights.Both:
                    accessString = "Both";
                    break;
                default:
                    accessString = "invalid";
                    break;
            }

            // The enumeration value is placed after the label in parentheses, for example "Both
            // (...)".
            return string.Format(CultureInfo.CurrentCulture, "{1} ({0})", _internalValue, accessString);
        }

        /// <summary>
        /// Returns a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Copies only the flags through the copy constructor. PropertyChanged subscribers are
            // not carried over.
            return DeepClone();
        }

        /// <summary>
        /// The event that is raised whenever a property of this object changes.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // Stored as two booleans rather than the raw enumeration, matching the deserialization
            // constructor. The value's other bits are not written.
            info.AddValue("AllowRead", AllowRead);
            info.AddValue("AllowWrite", AllowWrite);
        }

        #endregion

        #region StandardName property

        /// <summary>
        /// Gets or sets a symbolic name of the current value if it has a standard name.
        /// Empty otherwise.
        /// </summary>
        [XmlIgnore]
        [DefaultValue("None")]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Readable")]
        [ValidValue("Both")]
        [DisplayName("Standard Name")]
        [Description("A symbolic name of the current value if it has a standard name. Empty otherwise.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(false)]
        [Category("(Cataloguing)")]
        public string StandardName
        {
            get
            {
                string standardName;
                return FindStandardName(this, out standardName) ? standardName : string.Empty;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // Empty name - no action is needed.
                if (string.IsNullOrEmpty(value))
                    return;

                // No action if the same is already set.
                string oldStandardName = StandardName;
                if (value == oldStandardName)
                    return;

                // Find the standard values.
                DAAccessRight standardAccessRight1;
                if (!FindStandardAccessRight(value, out standardAccessRight1))
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture,
                            "The string \"{0}\" is not a name of any standard DAAccessRight.", value),
                        nameof(value)).SetErrorId("BriviNex.{3D7CB4BC}");

                // Set this.
                InternalValue = standardAccessRight1;
            }
        }

        #endregion

        #region _DAAccessRight implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAAccessRight.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _DAAccessRight.NumericalValue
        {
            get => (int) NumericalValue;
            // The COM setter casts through uint, so a negative int from a COM client becomes a
            // large positive long. The getter casts back to int, so the same bits round-trip.
            set => NumericalValue = (uint) value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [InvalidValue("unk", typeof(ArgumentException))]
        [ValidValue("")]
        [ValidValue("None")]
        [ValidValue("Readable")]
        [ValidValue("Both")]
        [PropertyBehavior(false)]
        string _DAAccessRight.StandardName
        {
            get => StandardName;
            // COM callers may pass null. Mapping it to empty turns that into a no-op, where the
            // .NET StandardName setter would throw ArgumentNullException.
            set => StandardName = value ?? "";
        }

        Type _DAAccessRight.GetType()
        {
            return GetType();
        }

        #endregion

        #region Xml Serialization

        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element falls back to true, so an element with neither entry reads back as
            // Both. Read and write order must match WriteXmlElement.
            AllowRead = reader.ReadElementContentAsBooleanWithDefault("AllowRead", XmlNs, DefaultAllowRead);
            AllowWrite = reader.ReadElementContentAsBooleanWithDefault("AllowWrite", XmlNs, DefaultAllowWrite);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Passing the default lets the writer leave out an element that equals its default,
            // which the reader then restores as true.
            writer.WriteElementStringAsBooleanWithDefault("AllowRead", XmlNs, AllowRead, DefaultAllowRead);
            writer.WriteElementStringAsBooleanWithDefault("AllowWrite", XmlNs, AllowWrite, DefaultAllowWrite);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace is derived from the type's data contract, so reading and writing use
            // the same namespace for this instance.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion

        [NotNull]
        private DAAccessRight DeepClone()
        {
            return new DAAccessRight(this);
        }

        private bool Equals([NotNull] DAAccessRight other)
        {
            // Compares the raw flags, so unnamed bit combinations count as well.
            return other._internalValue == _internalValue;
        }
    }
}
