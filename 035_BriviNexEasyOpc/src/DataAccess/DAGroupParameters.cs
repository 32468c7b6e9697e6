/*
 * Holds the subscription settings for a group: requested update rate in milliseconds, percent
 * deadband and locale. All public constructors end in the three-argument one, which validates
 * every argument before assigning anything, and each property setter validates again, so an
 * instance never holds a rejected value. The rate and deadband setters raise PropertyChanged only
 * when the stored value actually changes. Equality, hashing, display text, binary serialization
 * and XML persistence all work from the same three values, and the serialization and XML paths
 * handle the base class's part first. COM clients reach the object through the explicit
 * _DAGroupParameters members, which narrow Locale to int.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains subscription parameters, such as the requested update rate.
    /// </summary>
    [ComVisible(true), Serializable]
    [CLSCompliant(true)]
    [Description("Contains subscription parameters, such as the requested update rate.")]
    [DesignableAttribute]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAGroupParameters))]
    [Guid("9404DAE4-BC34-452D-BE95-DEB4DBEDFFE1")]
    [Instances(typeof(DAGroupParameters))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class DAGroupParameters : Parameters, _DAGroupParameters, ICloneable, INotifyPropertyChanged
    {
        // Uses the same values as the Default constants: rate -1 (shown as "Infinite" by
        // ToString), deadband 0 and locale 0.
        public DAGroupParameters() :
            this(requestedUpdateRate: -1, percentDeadband: 0, locale: 0) { }

        // The chained call reads the source's three properties before this body runs, so the
        // three-argument constructor has already validated and assigned the copied values by the
        // time the checks below execute.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAGroupParameters([NotNull] DAGroupParameters groupParameters)
            : this(groupParameters.RequestedUpdateRate, groupParameters.PercentDeadband, groupParameters.Locale)
        {
            ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
            // States that the source already holds a valid rate and deadband.
            Contract.Requires(DAUtilities.IsValidUpdateRate(groupParameters.RequestedUpdateRate));
            Contract.Requires(DAUtilities.IsValidPercentDeadband(groupParameters.PercentDeadband));
        }

        // All three arguments are validated before any setter runs, so a bad argument throws and
        // no field changes. The setters then validate again, and no PropertyChanged subscriber can
        // exist yet during construction.
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband, long locale)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
            DAUtilities.ValidateLocale(locale, nameof(locale));
            RequestedUpdateRate = requestedUpdateRate;
            PercentDeadband = percentDeadband;
            Locale = locale;
        }

        // The locale is fixed at 0. The chained constructor has already validated both arguments
        // before the checks in this body repeat them.
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband)
            : this(requestedUpdateRate, percentDeadband, 0)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            DAUtilities.ValidatePercentDeadband(percentDeadband, nameof(percentDeadband));
        }

        // Deadband and locale are fixed at 0. For example, new DAGroupParameters(500) gives rate
        // 500, deadband 0 and locale 0.
        public DAGroupParameters(int requestedUpdateRate)
            : this(requestedUpdateRate, percentDeadband: 0, locale: 0)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
        }

        // The base part is restored first. The three entries are then looked up by the same names
        // GetObjectData writes, so their order here does not matter. Values pass through the
        // setters, so an out-of-range stored value throws during deserialization.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAGroupParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            PercentDeadband = info.GetSingle("PercentDeadband");
            RequestedUpdateRate = info.GetInt32("RequestedUpdateRate");
            Locale = info.GetInt64("Locale");
        }

        /// <summary>
        /// Gets a default instance.
        /// </summary>
        [NotNull]
        public static DAGroupParameters Default
        {
            // A new instance is built on every read, so a caller can change the result without
            // affecting any other caller.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                return new DAGroupParameters();
            }
        }

        #region Object Overrides

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left operand of the equality operator.</param>
        /// <param name="right">Right operand of the equality operator.</param>
        /// <returns>True if the operands are equal. False otherwise.</returns>
        public static bool operator ==([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            // Also covers the case where both operands are null.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // Only one operand can be null here, since the both-null case returned above.
            if ((left is null) || (right is null))
            {
                return false;
            }
            // Inside this class the call binds to the protected Equals(DAGroupParameters)
            // overload, so no runtime type comparison is made on this path, unlike Equals(object).
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left operand of the inequality operator.</param>
        /// <param name="right">Right operand of the inequality operator.</param>
        /// <returns>True if the operands are not equal. False otherwise.</returns>
        public static bool operator !=([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            return !(left == right);
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Converts a given integer value to a new instance of <see cref="DAGroupParameters"/> class.
        /// </summary>
        /// <param name="requestedUpdateRate">The requested update rate, in milliseconds.</param>
        [NotNull]
        public static implicit operator DAGroupParameters(int requestedUpdateRate)
        {
            // Lets a plain int stand in for a parameters object, e.g. 1000 becomes rate 1000,
            // deadband 0 and locale 0. An invalid rate throws before any instance is built.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
            return new DAGroupParameters(requestedUpdateRate);
        }

        /// <summary>
        /// Converts the given integer value to a new instance of <see cref="DAGroupParameters"/> class.
        /// </summary>
        /// <param name="requestedUpdateRate">The requested update rate, in milliseconds.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static DAGroupParameters FromInt32(int requestedUpdateRate)
        {
            // Named equivalent of the implicit conversion, with the same validation and result.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, nameof(requestedUpdateRate));
            ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
            return new DAGroupParameters(requestedUpdateRate);
        }

        #endregion

        #region Instance Properties

        // The ValidValue and InvalidValue attributes show the accepted range as 0 through
        // 4294967295, with negatives and 4294967296 rejected. Unlike the other two properties,
        // this setter never raises PropertyChanged.
        [DataMember]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DefaultValue(DefaultLocale)]
        [Description("The language to be used by the server when returning values.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
        public long Locale
        {
            get { return _locale; }
            set
            {
                // Validation runs before assignment, so a rejected value leaves the previous
                // locale in place.
                DAUtilities.ValidateLocale(value, nameof(value));
                _locale = value;
            }
        }

        // Per the attributes, -1 through int.MaxValue are accepted and -2 or lower are rejected.
        // ToString displays -1 as "Infinite".
        [DataMember]
        [DefaultValue(DefaultRequestedUpdateRate)]
        [Description("The requested update rate (how often should the updates be received). In milliseconds.")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        public int RequestedUpdateRate
        {
            get { return _requestedUpdateRate; }
            set
            {
                DAUtilities.ValidateUpdateRate(value, nameof(value));
                // The old value is kept so the event fires only on a real change: setting 1000
                // twice raises PropertyChanged once.
                var oldPropertyValue = _requestedUpdateRate;
                _requestedUpdateRate = value;
                if (_requestedUpdateRate != oldPropertyValue)
                {
                    OnPropertyChanged(nameof(RequestedUpdateRate));
                }
            }
        }

        // Per the attributes, 0 through 100 are accepted, while negatives, values above 100 and
        // infinities are rejected.
        [DataMember]
        [DefaultValue(DefaultPercentDeadband)]
        [Description("The percent change in an item value that will cause an update.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0f)]
        [ValidValue(1e-45f)]
        [ValidValue(0.001f)]
        [ValidValue(55.5555f)]
        [ValidValue(99.9999f)]
        [ValidValue(100f)]
        [InvalidValue(-3.4028235E+38f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1E-45f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(3.4028235E+38f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        public float PercentDeadband
        {
            get { return _percentDeadband; }
            set
            {
                DAUtilities.ValidatePercentDeadband(value, nameof(value));
                // Same change detection as RequestedUpdateRate: assigning the current value raises
                // no event.
                var oldPropertyValue = _percentDeadband;
                _percentDeadband = value;
                if (_percentDeadband != oldPropertyValue)
                {
                    OnPropertyChanged(nameof(PercentDeadband));
                }
            }
        }

        #endregion

        #region Instance Methods

        // Writes through the target's setters, so the target's PropertyChanged fires for a changed
        // rate or deadband. The copied values already passed validation in this instance.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] DAGroupParameters target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));
            target.Locale = Locale;
            target.PercentDeadband = PercentDeadband;
            target.RequestedUpdateRate = RequestedUpdateRate;
        }

        #endregion

        #region Object Overrides

        // Requires the exact same runtime type, so an instance of a derived class is never equal
        // to a base instance through this path. After that check, the comparison is delegated to
        // the typed overload.
        public override bool Equals(object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }
            var other = (DAGroupParameters)obj;
            return Equals(other);
        }

        // XORs the same three values that Equals compares, so equal instances hash alike. For rate
        // 1000, deadband 0 and locale 0 the result is 0 ^ 1000 ^ 0 = 1000. The hash changes
        // whenever a property changes, so an instance must not be mutated while used as a key.
        public override int GetHashCode()
        {
            return Locale.GetHashCode() ^ RequestedUpdateRate.GetHashCode() ^ PercentDeadband.GetHashCode();
        }

        [NotNull]
        public override string ToString()
        {
            // -1 is special-cased. Any other rate prints as "<n> ms".
            var requestedUpdateRatePart = (RequestedUpdateRate == -1)
                ? "Infinite"
                : string.Format(CultureInfo.CurrentCulture, "{0} ms", RequestedUpdateRate);
            // G3 keeps three significant digits, so rate 1000 with deadband 55.5555 prints "1000
            // ms, 55.6 %" (decimal separator per current culture). Locale is not shown, so
            // instances that differ only in locale print the same.
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1:G3} %", requestedUpdateRatePart, PercentDeadband);
        }

        #endregion

        #region ICloneable Members

        // The copy is built through the copy constructor, so it has the same three values and
        // starts with no PropertyChanged subscribers.
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region INotifyPropertyChanged Events

        // The backing delegate is excluded from binary serialization, so a deserialized instance
        // starts without subscribers.
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISerializable Members

        // The base part is written first, then three named entries that the serialization
        // constructor reads back by the same names.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("PercentDeadband", PercentDeadband);
            info.AddValue("RequestedUpdateRate", RequestedUpdateRate);
            info.AddValue("Locale", Locale);
        }

        #endregion

        #region _DAGroupParameters Members

        // The COM signature takes object. A target of any other type fails the cast with
        // InvalidCastException.
        void _DAGroupParameters.CopyTo(object target)
        {
            CopyTo((DAGroupParameters)target);
        }

        // COM clients get the same text as ToString.
        string _DAGroupParameters.DisplayString
        {
            get { return ToString(); }
        }

        Type _DAGroupParameters.GetType()
        {
            return GetType();
        }

        // In an unchecked context, the getter wraps values above int.MaxValue to negatives and the
        // setter's uint cast restores them: 4294967295 reads as -1, and writing -1 stores
        // 4294967295 again.
        int _DAGroupParameters.Locale
        {
            get { return (int)Locale; }
            set { Locale = (uint)value; }
        }

        // Forwards both directions to the base class's _Parameters implementation.
        string _DAGroupParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion

        // Compares only the three values of this class. Base-class state takes no part in the
        // result.
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAGroupParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return (Locale == other.Locale) && (RequestedUpdateRate == other.RequestedUpdateRate) &&
                (PercentDeadband == other.PercentDeadband);
        }

        // CallerMemberName supplies the caller's name when none is passed, although the setters
        // here pass it explicitly. With no subscribers, nothing is invoked.
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // The base part is read first, then the three elements in the order rate, deadband,
        // locale. This order must match WriteXmlElement. Missing elements fall back to the same
        // defaults the writer is given, and every value passes through a setter, so out-of-range
        // XML throws.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            RequestedUpdateRate = reader.ReadElementContentAsIntWithDefault("RequestedUpdateRate", XmlNs, -1);
            PercentDeadband = reader.ReadElementContentAsFloatWithDefault("PercentDeadband", XmlNs, 0);
            Locale = reader.ReadElementContentAsLongWithDefault("Locale", XmlNs, 0);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The writer is handed each default alongside the current value, and its element order
            // must stay in step with ReadXmlElement.
            NoContract.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsIntWithDefault("RequestedUpdateRate", XmlNs, RequestedUpdateRate, -1);
            writer.WriteElementStringAsFloatWithDefault("PercentDeadband", XmlNs, PercentDeadband, 0);
            writer.WriteElementStringAsLongWithDefault("Locale", XmlNs, Locale, 0);
        }

        // The reader and writer both take the element namespace from this property, so they always
        // agree.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return "";
            }
        }

        // Backs ICloneable.Clone and returns a separate instance, so changes to the copy do not
        // reach this object.
        [NotNull]
        private DAGroupParameters Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
            return new DAGroupParameters(this);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region Constants

        // Referenced by the DefaultValue attribute on Locale and by the field initializer.
        public const long DefaultLocale = 0;

        public const float DefaultPercentDeadband = 0;

        // -1 is the rate ToString displays as "Infinite". The parameterless constructor and the
        // XML defaults use the same value.
        public const int DefaultRequestedUpdateRate = -1;

        #endregion

        #region Private Fields

        // Field initializers run before any constructor body, so the first setter call compares
        // its new value against these defaults.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _locale = DefaultLocale;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _percentDeadband = DefaultPercentDeadband;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _requestedUpdateRate = DefaultRequestedUpdateRate;

        #endregion
    }
}
