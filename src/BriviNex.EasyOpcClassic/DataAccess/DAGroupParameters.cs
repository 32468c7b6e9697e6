using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.ComTypes;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Contains subscription parameters, such as the requested update rate.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Some members are defined explicitly both in <see cref="DAGroupParameters"/> and in
    /// <see cref="ComTypes._DAGroupParameters"/>. This is because DAGroupParameters class diagrams in HTML
    /// documentation pages would show the inherited interface members not as "inherited", but as part of "public
    /// members". It is not possible to annotate interface members with "EditorBrowsable" attribute, since  <see cref="T:EditorBrowsableAttribute"/>
    /// valid targets are property, method, event and field. In order for the Help to understand which members shown
    /// on the class are not inherited (but their source interface is visible here in the
    /// <see cref="ComTypes._DAGroupParameters"/> page), the members from the interface should be also defined here
    /// explicitly.
    /// </para>
    /// </remarks>
    [ComDefaultInterface(typeof (_DAGroupParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Description("Contains subscription parameters, such as the requested update rate.")]
    [Designable]
    [Guid("9404DAE4-BC34-452D-BE95-DEB4DBEDFFE1")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(DAGroupParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAGroupParameters : Parameters, _DAGroupParameters, INotifyPropertyChanged, IStringListSerializable
    {
        #region Private Fields

        // In ToString, the default rate of -1 is shown as "Infinite" and the default deadband of 0
        // is left out.
        public const long DefaultLocale = 0;
        public const float DefaultPercentDeadband = 0.0f;
        public const int DefaultRequestedUpdateRate = -1;
        // This is the rate implied by an empty or missing string list entry. It differs from
        // DefaultRequestedUpdateRate, which the constructors and the XML format use.
        private const int DefaultRequestedUpdateRateForStringList = 1000;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _locale;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private float _percentDeadband;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _requestedUpdateRate;

        #endregion

        #region Constructors
        /// <summary>
        /// (Constructor)
        /// </summary>
        public DAGroupParameters()
            : this(DefaultRequestedUpdateRate, DefaultPercentDeadband, DefaultLocale)
        {
        }

        /// <summary>
        /// (Constructor)
        /// </summary>
        /// <param name="groupParameters">Source group parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAGroupParameters([NotNull] DAGroupParameters groupParameters)
            : this(groupParameters.RequestedUpdateRate, groupParameters.PercentDeadband, groupParameters.Locale)
        {
            // The chained constructor reads the source's properties before this body runs, so
            // these checks come after that read.
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            Contract.Requires(DAUtilities.IsValidUpdateRate(groupParameters.RequestedUpdateRate));
            Contract.Requires(DAUtilities.IsValidPercentDeadband(groupParameters.PercentDeadband));
        }

        /// <summary>
        /// (Constructor)
        /// </summary>
        /// <param name="requestedUpdateRate">Initial value of the <see cref="RequestedUpdateRate"/> property.</param>
        /// <param name="percentDeadband">Initial value of the <see cref="PercentDeadband"/> property.</param>
        /// <param name="locale">Initial value of the <see cref="Locale"/> property.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband, long locale)
        {
            // All three arguments are checked before any property is assigned, so a bad argument
            // throws before the instance is populated.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
            DAUtilities.ValidateLocale(locale, "locale");
            RequestedUpdateRate = requestedUpdateRate;
            PercentDeadband = percentDeadband;
            Locale = locale;
        }

        /// <summary>
        /// (Constructor)
        /// </summary>
        /// <param name="requestedUpdateRate">Initial value of the <see cref="RequestedUpdateRate"/> property.</param>
        /// <param name="percentDeadband">Initial value of the <see cref="PercentDeadband"/> property.</param>
        public DAGroupParameters(int requestedUpdateRate, float percentDeadband)
            : this(requestedUpdateRate, percentDeadband, DefaultLocale)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        }

        /// <summary>
        /// (Constructor)
        /// </summary>
        /// <param name="requestedUpdateRate">Initial value of the <see cref="RequestedUpdateRate"/> property.</param>
        public DAGroupParameters(int requestedUpdateRate)
            : this(requestedUpdateRate, DefaultPercentDeadband, DefaultLocale)
        {
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }

        /// <summary>
        /// (Constructor)
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAGroupParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            PercentDeadband = info.GetSingle("PercentDeadband");
            RequestedUpdateRate = info.GetInt32("RequestedUpdateRate");
            Locale = info.GetInt64("Locale");
        }

        #endregion Constructors

        #region Public Class Properties
        /// <summary>
        /// Gets the default parameters.
        /// </summary>
        /// <value>
        /// The default parameters.
        /// </value>
        [NotNull]
        public static DAGroupParameters Default
        {
            get
            {
                Contract.Ensures(Contract.Result<DAGroupParameters>() != null);
                // A new instance is returned on each call, so a caller that changes it does not
                // alter the defaults other callers receive.
                return new DAGroupParameters();
            }
        }

        /// <summary>
        /// A "fast" instance (requested update rate 200 ms), for fast plotting. A new instance on each call.
        /// </summary>
        [NotNull]
        public static DAGroupParameters Fast => new DAGroupParameters(200);

        /// <summary>
        /// A "very fast" instance (requested update rate 50 ms), for very fast plotting. A new instance on each call.
        /// </summary>
        [NotNull]
        public static DAGroupParameters VeryFast => new DAGroupParameters(50);

        /// <summary>
        /// A "slow" instance (requested update rate 5000 ms), for slow plotting. A new instance on each call.
        /// </summary>
        [NotNull]
        public static DAGroupParameters Slow => new DAGroupParameters(5000);

        /// <summary>
        /// A "very slow" instance (requested update rate 20000 ms), for very slow plotting. A new instance on each call.
        /// </summary>
        [NotNull]
        public static DAGroupParameters VerySlow => new DAGroupParameters(20000);
        #endregion

        #region Public Class Methods
        /// <summary>
        /// Indicates whether two given <see cref="DAGroupParameters"/> are equal.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>true if the given objects are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            // This covers two nulls and the same instance without reading any property.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // The casts to Object make these null tests compare references. Comparing as
            // DAGroupParameters would call this operator again and recurse without end.
            if ((Object)left == null || (Object)right == null)
            {
                return false;
            }
            return (left.Equals(right));
        }

        /// <summary>
        /// Indicates whether two given <see cref="DAGroupParameters"/> are different.
        /// </summary>
        /// <param name="left">Left object.</param>
        /// <param name="right">Right object.</param>
        /// <returns>Returns false if the given objects are equal, true otherwise.</returns>
        public static bool operator !=([CanBeNull] DAGroupParameters left, [CanBeNull] DAGroupParameters right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        /// <summary>
        /// Converts an integer to <see cref="DAGroupParameters"/>.
        /// </summary>
        /// <param name="requestedUpdateRate">Requested update rate - first
        /// property value of <see cref="DAGroupParameters"/>.</param>
        /// <returns>Converted parameters.</returns>
        [NotNull]
        public static implicit operator DAGroupParameters(int requestedUpdateRate)
        {
            // This lets an int be used where parameters are expected. For example, 1000 gives a
            // 1000 ms rate with the default deadband and locale.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            Contract.Ensures(Contract.Result<DAGroupParameters>() != null);
            return new DAGroupParameters(requestedUpdateRate);
        }

        /// <summary>
        /// Converts an integer to <see cref="DAGroupParameters"/>.
        /// </summary>
        /// <param name="requestedUpdateRate">Requested update rate - first
        /// property value of <see cref="DAGroupParameters"/>.</param>
        /// <returns>Converted parameters.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static DAGroupParameters FromInt32(int requestedUpdateRate)
        {
            // This is the same conversion as the implicit operator, for callers that cannot use
            // conversion operators.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            Contract.Ensures(Contract.Result<DAGroupParameters>() != null);
            return new DAGroupParameters(requestedUpdateRate);
        }
        #endregion Public Class Methods

        #region Public Instance Properties

        /// <summary>
        /// The language to be used by the server when returning values.
        /// </summary>
        /// <remarks>
        /// <para>
        /// For most OPC Servers, language cannot be changed "on the fly" on an existing OPC Group, that is, when its
        /// <see cref="RequestedUpdateRate"/> is already non-zero. For such servers, set the appropriate value of
        /// this property before activating of the specific OPC Group; do not modify it later.
        /// </para>
        /// </remarks>
        [DataMember]
        [DefaultValue(DefaultLocale)]
        [Description("The language to be used by the server when returning values.")]
        [Display(AutoGenerateField = false, Order = 2003, ShortName = "Locale")]
        [DisplayName("Locale")]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((Int64)UInt32.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue((Int64)UInt32.MaxValue - 1)]
        [ValidValue((Int64)UInt32.MaxValue)]
        public long Locale
        {
            get { return _locale; }
            set
            {
                // The value is checked before it is stored, so a rejected value leaves the
                // previous locale in place.
                DAUtilities.ValidateLocale(value, "value");
                _locale = value;
            }
        }

        /// <summary>
        /// The requested update rate (how often should the updates be received). In milliseconds.
        /// </summary>
        /// <value>
        /// The requested update rate in milliseconds.
        /// Default value is given by <see cref="DefaultRequestedUpdateRate"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// Update rate is measured in milliseconds. This value is merely a hint for the server; it can return a
        /// faster rate than requested.
        /// </para>
        /// </remarks>
        [DataMember]
        [DefaultValue(DefaultRequestedUpdateRate)]
        [Description(
            "The requested update rate (how often should the updates be received). In milliseconds.")]
        [Display(AutoGenerateField = true, Order = 2001, ShortName="Requested Update Rate")]
        [DisplayName("Requested Update Rate")]
        [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int RequestedUpdateRate
        {
            get { return _requestedUpdateRate; }
            set
            {
                DAUtilities.ValidateUpdateRate(value, "value");
                int oldValue = _requestedUpdateRate;
                _requestedUpdateRate = value;
                // PropertyChanged is raised only when the stored value actually differs, so
                // assigning the same rate twice notifies once.
                if (_requestedUpdateRate != oldValue) OnPropertyChanged();
            }
        }

        /// <summary>
        /// The percent change in an item value that will cause an update.
        /// </summary>
        /// <value>
        /// The percent change in an item value that will cause an update.
        /// Default value is given by <see cref="DefaultPercentDeadband"/>.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultPercentDeadband)]
        [Description("The percent change in an item value that will cause an update.")]
        [Display(AutoGenerateField = true, Order = 2002, ShortName = "Percent Deadband")]
        [DisplayName("Percent Deadband")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(Single.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-Single.MaxValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1e-45f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(100.001f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.MaxValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Single.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0f)]
        [ValidValue(1e-45f)]
        [ValidValue(0.001f)]
        [ValidValue(55.5555f)]
        [ValidValue(99.9999f)]
        [ValidValue(100f)]
        public float PercentDeadband
        {
            get { return _percentDeadband; }
            set
            {
                DAUtilities.ValidatePercentDeadband(value, "value");
                float oldValue = _percentDeadband;
                _percentDeadband = value;
                // Because the test is !=, storing NaN over NaN notifies again, since NaN never
                // equals itself.
                if (_percentDeadband != oldValue) OnPropertyChanged();
            }
        }
        #endregion Public Instance Properties

        #region Public Instance Methods
        /// <summary>
        /// Copies to a target object.
        /// </summary>
        /// <param name="target">Target object to copy to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] DAGroupParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        /// <summary>
        /// Test for equality with another object.
        /// </summary>
        /// <param name="other">Other object (often <b>null</b> is accepted).</param>
        /// <returns><b>true</b> if the objects is equal to the other one, <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAGroupParameters other)
        {
            if ((Object)other == null)
            {
                return false;
            }
            // Note: part of the reference "excellent example" according to http://msdn.microsoft.com/en-us/library/ms173147.aspx
            bool isEqual =
                ((other.Locale == Locale))
                && ((other.RequestedUpdateRate == RequestedUpdateRate))
                && ((other.PercentDeadband == PercentDeadband));
            // The deadband is compared with ==, so two instances holding NaN are never equal, and
            // 0.0 is equal to -0.0.
            return isEqual;
        }

        /// <summary>
        /// Test for equality with another object.
        /// </summary>
        /// <param name="obj">Other object (often <b>null</b> is accepted).</param>
        /// <returns><b>true</b> if the objects is equal to the other one, <b>false</b> otherwise.</returns>
        public override bool Equals(Object obj)
        {
            // Requiring the exact runtime type keeps equality symmetric: an instance of a derived
            // class never equals an instance of this class.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            var other = (DAGroupParameters)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this object instance.
        /// </summary>
        /// <returns>A hash code for this object instance.</returns>
        public override int GetHashCode()
        {
            // The hash is built from the same three members that Equals compares, so equal
            // instances hash alike.
            return Locale.GetHashCode() ^ RequestedUpdateRate.GetHashCode() ^ PercentDeadband.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        [NotNull]
        public override String ToString()
        {
            // The rate -1, which is the default, is shown as "Infinite". For example, a rate of
            // 1000 with a deadband of 55.5555 gives "1000 ms, 55.6 %", since G3 keeps three
            // significant digits. The separators follow the current culture.
            string result = RequestedUpdateRate == -1 ? "Infinite" : string.Format(CultureInfo.CurrentCulture, "{0} ms", RequestedUpdateRate);
            // A zero deadband is omitted, so a default instance shows just "Infinite".
            return (PercentDeadband == 0) ? result : string.Format(CultureInfo.CurrentCulture, "{0}, {1:G3} %", result, PercentDeadband);
        }
        #endregion Instance Methods

        #region Implementation of ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion Implementation of ICloneable

        #region Implementation of INotifyPropertyChanged
        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Implementation of INotifyPropertyChanged

        #region Implementation of ISerializable
        /// <summary>
        /// Populates a specified <see cref="SerializationInfo"/> with the data required to serialize the class.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class entries are added first, then this class's three values under their
            // property names.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("PercentDeadband", PercentDeadband);
            info.AddValue("RequestedUpdateRate", RequestedUpdateRate);
            info.AddValue("Locale", Locale);
        }
        #endregion Implementation of ISerializable

        #region Implementation of IStringListSerializable
        /// <summary>
        /// Reads from a StringList.
        /// </summary>
        /// <param name="stringList">String list.</param>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RequestedUpdateRate")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "SamplingInterval")]
        public void ReadStringList(IList<string> stringList)
        {
            // This is set before the early returns, so an empty list or an empty entry yields
            // 1000, the value WriteStringList leaves implicit, and not the class default of -1.
            // Locale and PercentDeadband are left as they were.
            RequestedUpdateRate = DefaultRequestedUpdateRateForStringList;
            if (stringList.Count == 0)
            {
                return;
            }
            string requestedUpdateRateAsString = stringList.DeserializeNotNull("RequestedUpdateRate");
            if (String.IsNullOrEmpty(requestedUpdateRateAsString))
            {
                return;
            }

            int requestedUpdateRate;
            try
            {
                // The invariant culture keeps parsing independent of regional settings and matches
                // the invariant formatting used by WriteStringList.
                requestedUpdateRate = int.Parse(requestedUpdateRateAsString, CultureInfo.InvariantCulture);
            }
            catch (FormatException ex)
            {
                // Text that is not a number, such as "abc", is rethrown as a
                // SerializationException, so bad list content always surfaces as one exception
                // type.
                throw new SerializationException(string.Format(
                     "RequestedUpdateRate (\"{0}\") is not of the correct format.",
                     requestedUpdateRateAsString), ex);
            }
            catch (OverflowException ex)
            {
                // Digits beyond the Int32 range, such as "3000000000", end up here.
                throw new SerializationException(string.Format(
                     "RequestedUpdateRate (\"{0}\") is outside the range.",
                     requestedUpdateRateAsString), ex);
            }

            // Parsing accepts any Int32, so the update-rate rules are checked separately before
            // storing. When this check fails, the property keeps the 1000 set at the start of the
            // method.
            if (!DAUtilities.IsValidUpdateRate(requestedUpdateRate))
            {
                throw new SerializationException(string.Format("RequestedUpdateRate ({0}) is not valid.", requestedUpdateRate));
            }

            RequestedUpdateRate = requestedUpdateRate;
        }

        /// <summary>
        /// Writes to a StringList.
        /// </summary>
        /// <param name="stringList">String list.</param>
        /// <param name="isLast">If this is a last item</param>
        /// <exception cref="NotSupportedSerializationException">
        /// At least one of the properties cannot be serialized to a format compatible with classic OPC - for example
        /// because the properties hold values exactly corresponding to "Default" or "Infinite" properties.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // The string list holds only the update rate, so a locale or deadband other than its
            // default could not round-trip and is refused here rather than dropped.
            if ((Locale != DefaultLocale) || (PercentDeadband != DefaultPercentDeadband))
            {
                throw new NotSupportedSerializationException();
            }

            // ReadStringList treats a missing or empty entry as 1000, so a rate of 1000 is written
            // as an empty entry, and nothing at all is written when this is the last item. For
            // example, 500 gives "500", 1000 when not last gives "", and 1000 when last adds
            // nothing.
            if ((!isLast) || (RequestedUpdateRate != DefaultRequestedUpdateRateForStringList))
            {
                stringList.Add((RequestedUpdateRate != DefaultRequestedUpdateRateForStringList) ? RequestedUpdateRate.ToString(CultureInfo.InvariantCulture) : "");
            }
        }
        #endregion Implementation of IStringListSerializable

        #region Interface _DAGroupParameters

        // COM callers pass an untyped object. Anything that is not a DAGroupParameters fails the
        // cast with InvalidCastException.
        void _DAGroupParameters.CopyTo(Object target)
        {
            CopyTo((DAGroupParameters)target);
        }

        /// <summary>
        /// Gets a string representation of the parameters.
        /// </summary>
        /// <value>
        /// The string representation.
        /// </value>
        string _DAGroupParameters.DisplayString
        {
            get
            {
                return (ToString());
            }
        }

        /// <summary>
        /// The language to be used by the server when returning values, as a numeric Locale Identifier.
        /// </summary>
        /// <value>
        /// Locale identifier (LCID).
        /// Default value is given by <see cref="DefaultLocale"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// For most OPC Servers, locale cannot be changed "on the fly" on an existing OPC Group, that is, when
        /// its <see cref="RequestedUpdateRate"/> is already non-zero. For such servers, set the appropriate value of
        /// this property before activating of the specific OPC Group; do not modify it later.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentOutOfRangeException">The value of this property is out of the valid range.</exception>
        int _DAGroupParameters.Locale
        {
            // This reverses the setter's mapping in an unchecked context: 4294967295 narrows back
            // to -1, so any value set through this interface reads back unchanged.
            get { return (int)(this.Locale); }
            // COM callers pass the locale as a signed 32-bit value, so it is reinterpreted as
            // unsigned before widening. For example, -1 becomes 4294967295 (UInt32.MaxValue),
            // which Locale accepts, whereas widening straight to long would give -1, which Locale
            // rejects.
            set { this.Locale = (uint)value; }
        }

        string _DAGroupParameters.StandardName
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // This forwards to the _Parameters implementation, so both interfaces read and
                // write the same name.
                return ((_Parameters)this).StandardName;
            }
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        Type _DAGroupParameters.GetType()
        {
            // Object.GetType returns the runtime type, including any derived class.
            return base.GetType();
        }
        #endregion Interface _DAGroupParameters

        #region Overridable Methods

        /// <summary>
        /// Returns default value for RequestedUpdateRate (derived parameter classes may have another one).
        /// </summary>
        protected virtual int GetRequestedUpdateRateDefault()
        {
            return DefaultRequestedUpdateRate;
        }
        /// <summary>
        /// Reads from an XML element.
        /// </summary>
        /// <param name="reader">XML reader pointing to the element start.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);
            // The elements are read in the same order WriteXmlElement writes them, after the base
            // class content, because the reader moves forward only. Changing the order on one side
            // alone would misalign the reading. Each default here matches the default passed to
            // the writer.
            RequestedUpdateRate = reader.ReadElementContentAsIntWithDefault("RequestedUpdateRate", XmlNs, GetRequestedUpdateRateDefault());
            PercentDeadband = reader.ReadElementContentAsFloatWithDefault("PercentDeadband", XmlNs, DefaultPercentDeadband);
            Locale = reader.ReadElementContentAsLongWithDefault("Locale", XmlNs, DefaultLocale);
        }

        /// <summary>
        /// Writes to an XmlWriter.
        /// </summary>
        /// <param name="writer">Xml writer pointing to the element start.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // The order and defaults must stay in step with ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("RequestedUpdateRate", XmlNs, RequestedUpdateRate, GetRequestedUpdateRateDefault());
            writer.WriteElementStringAsFloatWithDefault("PercentDeadband", XmlNs, PercentDeadband, DefaultPercentDeadband);
            writer.WriteElementStringAsLongWithDefault("Locale", XmlNs, Locale, DefaultLocale);
        }
        #endregion Overridable Methods

        #region Private methods

        /// <summary>
        /// XML namespace used when serializing / writing.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // Reading and writing use the same namespace, so elements written by one instance
                // are found when another reads them.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        /// <summary>
        /// This is the method used to clone the parameters.
        /// </summary>
        [NotNull]
        private DAGroupParameters DeepClone()
        {
            Contract.Ensures(Contract.Result<DAGroupParameters>() != null);
            // Cloning goes through the copy constructor. The copy gets the three values but none
            // of this instance's PropertyChanged subscribers.
            return new DAGroupParameters(this);
        }
        #endregion

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion Object Invariant
        #region Event-raising methods

        /// <summary>
        /// Notify property change.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber is removed in between on another thread.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Event-raising methods

    }
}
