using System;
using System.ComponentModel;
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
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;


namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains parameters for OPC-UA read operations, such as the maximum age of the value.
    /// </summary>
    /// <remarks>
    /// <para>
    /// For the meaningful range of <see cref="MaximumAge"/>, see <see cref="UAUtilities.IsValidMaximumAge"/>.
    /// </para>
    /// </remarks>
    [Serializable]
    [Guid("8E8DD329-8822-46E5-89D8-79DF3F3B8C3C")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UAReadParameters))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface", Justification = "_UAReadParameters is a defaults interface, thanks to ComDefaultInterface attribute.")]
    [ComVisible(true)]
    [Designable]
    [Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
    [Instances(typeof (UAReadParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class UAReadParameters : Parameters, _UAReadParameters, INotifyPropertyChanged
    {
        /// <summary>
        /// Default value for <see cref="MaximumAge"/>.
        /// </summary>
        public const double DefaultMaximumAge = int.MaxValue;


        /// <summary>
        /// The value for <see cref="MaximumAge"/> that specifies reading from the UA cache.
        /// </summary>
        public const double CacheMaximumAge = int.MaxValue;


        /// <summary>
        /// The value for <see cref="MaximumAge"/> that specifies reading from the UA device.
        /// </summary>
        public const double DeviceMaximumAge = 0.0;


        /// <summary>
        /// Default instance of this class.
        /// </summary>
        [Browsable(false)]
        [NotNull]
        public static UAReadParameters Default
        {
            get
            {
                // Each call builds a new instance, so a caller may change the returned object
                // without affecting later callers of this property.
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();
                return new UAReadParameters();
            }
        }


        /// <summary>
        /// An instance of this class, configured to read from the UA cache.
        /// </summary>
        [NotNull]
        public static UAReadParameters FromCache
        {
            get
            {
                // A fresh instance per call; CacheMaximumAge equals DefaultMaximumAge, so this
                // returns a value equal to Default.
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();
                return new UAReadParameters(CacheMaximumAge);
            }
        }


        /// <summary>
        /// An instance of this class, configured to read the UA device.
        /// </summary>
        [NotNull]
        public static UAReadParameters FromDevice
        {
            get
            {
                // A fresh instance per call, with a maximum age of zero.
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();
                return new UAReadParameters(DeviceMaximumAge);
            }
        }


        /// <summary>
        /// Backing field for <see cref="MaximumAge"/>.
        /// </summary>
        private double _maximumAge;


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public UAReadParameters()
            : this(DefaultMaximumAge)
        {
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="readParameters">Read parameters to be used for initialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that readParameters != null.")]
        // ReSharper disable once NotNullMemberIsNotInitialized
        public UAReadParameters([NotNull] UAReadParameters readParameters)
            : this(readParameters.MaximumAge)
        {
            // These checks run only after the chained constructor has already read
            // readParameters.MaximumAge, so a null argument fails during that read rather than
            // here.
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            Contract.Requires(UAUtilities.IsValidMaximumAge(readParameters.MaximumAge));
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="maximumAge"><see cref="MaximumAge"/> value for the new instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAReadParameters(double maximumAge)
        {
            // ReSharper disable once DoNotCallOverridableMethodsInConstructor
            UAUtilities.ValidateMaximumAge(maximumAge, "maximumAge");
            // Assigning through the property raises PropertyChanged, but no handler can be
            // attached yet during construction, so nothing is notified.
            MaximumAge = maximumAge;
        }


        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        // NOTE: Named like this as the names of the two parameters are expected by some tools, such as ReSharper.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that info != null.")]
        protected UAReadParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The base constructor runs first and restores the inherited state; this reads only
            // the value that GetObjectData wrote under the same name. The value read here is
            // passed through ValidateMaximumAge by the property setter.
            MaximumAge = info.GetDouble(nameof(MaximumAge));
        }


        /// <summary>
        /// Maximum age of the value to be read (in milliseconds).
        /// Defined in OPC-UA specification as <c>maxAge</c> parameter.
        /// </summary>
        [DefaultValue(DefaultMaximumAge)]
        [Description("Maximum age of the value to be read (in milliseconds).")]
        [DisplayName("Maximum Age")]
        [Editor("BriviNex.EasyOpc.UA.Design.UAMillisecondsDoubleEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        [InvalidValue(double.NegativeInfinity, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-2000d, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1d, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-double.Epsilon, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(2147483647.001, typeof (ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0d)]
        [ValidValue(1d)]
        [ValidValue(double.Epsilon)]
        [ValidValue(2000d)]
        [ValidValue(DefaultMaximumAge)]
        public double MaximumAge
        {
            get { return _maximumAge; }
            set
            {
                // Notification fires only when the value actually changes, so setting the same
                // value twice raises one event at most.
                UAUtilities.ValidateMaximumAge(value, "value");
                var oldValue = _maximumAge;
                _maximumAge = value;
                // The comparison uses double equality; NaN is rejected by the validation above,
                // so it never reaches this comparison.
                if (MaximumAge != oldValue) OnPropertyChanged();
            }
        }


        /// <summary>
        /// Copies the contents of the current instance to the <paramref name="target"/> one.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This allows not only for cloning, but also for gathering "default" values on part of instances,
        /// for example.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that target != null.")]
        public void CopyTo([NotNull] UAReadParameters target)
        {
            ContractUtils.RequiresNotNull(target, "target");
            // Assigning through the target's property raises the target's PropertyChanged when the
            // value differs.
            target.MaximumAge = MaximumAge;
        }


        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If you need to compare with arbitrary object retaining the .NET protocol, convert the second object explicitly,
        /// and then apply <see cref="object.operator =="/>.
        /// </para>
        /// </remarks>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so an instance never equals an instance of a
            // derived class, even when both hold the same MaximumAge.
            if (obj == null || this.GetType() != obj.GetType()) return false;
            var uaReadParameters = (UAReadParameters) obj;
            return Equals(uaReadParameters);
        }


        /// <summary>
        /// Compares with an instance of this <i>exact</i> type.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Contract makes sure that other != null.")]
        protected bool Equals([NotNull] UAReadParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Plain double comparison: 0.0 and -0.0 are equal here, while NaN never equals
            // anything, including itself.
            return
                MaximumAge == other.MaximumAge;
        }


        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAReadParameters left, [CanBeNull] UAReadParameters right)
        {
            // Covers both the case where both sides are null and the case where both sides are the
            // same instance.
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null)) return false;
            // Dispatches to Equals(object) because the protected overload is not reachable from
            // this static context through left; this keeps the exact-type check.
            return left.Equals(right);
        }


        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAReadParameters left, [CanBeNull] UAReadParameters right)
        {
            return !(left == right);
        }


        /// <summary>
        /// The overridden implementation.
        /// </summary>
        public override int GetHashCode()
        {
            // The XOR with zero leaves the value unchanged and only keeps the pattern for adding
            // more fields. Equal instances always share a hash, because it comes from the only
            // compared field.
            return
                MaximumAge.GetHashCode() ^
                0;
        }


        /// <summary>
        /// Conversion operator from <c>double</c>.
        /// </summary>
        [NotNull]
        public static implicit operator UAReadParameters(double maximumAge)
        {
            // The value is validated before construction; the constructor validates it again.
            UAUtilities.ValidateMaximumAge(maximumAge, "maximumAge");
            ContractUtils.EnsuresNotNullResult<UAReadParameters>();
            return new UAReadParameters(maximumAge);
        }


        /// <summary>
        /// Factory method for <see cref="UAReadParameters"/> from a <c>double</c>.
        /// </summary>
        /// <param name="maximumAge">The maximum age of the value in milliseconds.</param>
        /// <returns>
        /// An <see cref="UAReadParameters"/> instance initialized with parameters entered;
        /// never <c>null</c> (<c>Nothing</c> in Visual Basic).
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "Library contains only one Common Language Specification (CLS) compliant implementation of predefined type " + nameof(System.Double) + ".")]
        public static UAReadParameters FromDouble(double maximumAge)
        {
            // Same behaviour as the implicit conversion, offered as a named method for callers
            // that cannot use conversion operators, such as COM.
            UAUtilities.ValidateMaximumAge(maximumAge, "maximumAge");
            ContractUtils.EnsuresNotNullResult<UAReadParameters>();
            return new UAReadParameters(maximumAge);
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private UAReadParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAReadParameters>();
            // Starts from the parameterless constructor and then copies state. Only MaximumAge is
            // copied, so any state held in the base class is not carried into the clone.
            var result = new UAReadParameters();
            CopyTo(result);
            return result;
        }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            var customString = StandardName;
            // A non-empty StandardName takes precedence. Otherwise the age is shown in the current
            // culture, for example 2000 gives "2000 ms".
            return !customString.IsEmpty() ? customString : string.Format(CultureInfo.CurrentCulture, "{0} ms", MaximumAge);
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Notification event.
        /// </summary>
        /// <remarks>
        ///  Once we use the <c>[field: NonSerialized]</c> attribute, there is no better solution available; see
        ///  https://stackoverflow.com/questions/12983074/warning-cs0414-the-private-field-is-assigned-but-its-value-is-never-used
        /// </remarks>
        #pragma warning disable IDE0051 // Remove unused private members
        #pragma warning disable 69
        // ReSharper disable once EventNeverSubscribedTo.Global
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;
        #pragma warning restore 69
        #pragma warning restore IDE0051 // Remove unused private members

        #endregion
        /// <summary>
        /// Notifies about the change of value of property <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName"></param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Parameters propertyName does not require an explicit name.")]
        protected void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // Copying the event into a local value before the call makes the null check and the
            // invocation atomic with respect to unsubscribing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }





        #region Overriding: Parameters


        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data required to serialize the target object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to populate with serialized data.</param>
        /// <param name="context">The destination for this serialization (see <see cref="StreamingContext"/>).</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Violation caused by a missing CA1062 in the base method.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0",
            Justification = "VBScript does not support Serialization.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1",
            Justification = "VBScript does not support Serialization.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Argument 'info' is never null.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base class writes its own entries first; the names must match those read in the
            // serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue(nameof(MaximumAge), MaximumAge);
        }


        /// <summary>
        /// Deserializes (reads) contents of an XML element that corresponds to this object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Program will refuse to compile if reader == null.")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element falls back to DefaultMaximumAge, which matches the writer omitting
            // an element that equals the default.
            MaximumAge = reader.ReadElementContentAsDoubleWithDefault(nameof(MaximumAge), XmlNs, DefaultMaximumAge);
        }


        /// <summary>
        /// Serializes (writes) contents of this object into enclosing XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Program will refuse to compile if writer == null.")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element is omitted when the value equals DefaultMaximumAge, so the reader must
            // apply the same default.
            writer.WriteElementStringAsDoubleWithDefault(nameof(MaximumAge), XmlNs, MaximumAge, DefaultMaximumAge);
        }


        #endregion
        #region Overriding: Parameters (XML Serialization)


        /// <summary>
        /// Namespace to use as defaults for XML serialization and deserialization.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The same namespace must be used by both the reader and the writer.
                return "";
            }
        }


        #endregion
        #region Interface: _UAReadParameters

        string _UAReadParameters.DisplayString
        {
            // COM callers get the same text as ToString.
            get { return ToString(); }
        }


        string _UAReadParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Reads the base class member directly.
                return base.StandardName;
            }
            // Assigns through the base class's COM interface implementation.
            set { ((_Parameters)this).StandardName = value; }
        }


        Type _UAReadParameters.GetType()
        {
            // Exposes the runtime type to COM clients, which cannot call Object.GetType.
            return GetType();
        }


        #endregion
        #region Invariants Methods

        /// <summary>
        /// Class invariants.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // MaximumAge must stay within the range accepted by UAUtilities.IsValidMaximumAge at
            // all times.
            Contract.Invariant(UAUtilities.IsValidMaximumAge(_maximumAge));
        }

        #endregion
    }
}
