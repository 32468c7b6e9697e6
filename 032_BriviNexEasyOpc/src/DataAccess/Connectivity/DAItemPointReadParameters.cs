/*
 * Holds the read settings for an OPC Data Access item point: everything inherited from
 * DAReadParameters plus one ValueOnly flag, which by its own description makes only the value part
 * be read. The flag follows the base class through every persistence path the class offers: the
 * serialization constructor and GetObjectData use a "ValueOnly" entry, and ReadXmlElement and
 * WriteXmlElement handle an element of the same name after the base part. Equals, GetHashCode and
 * ToString each combine the base result with the flag. Two instances match only when both the
 * inherited settings and ValueOnly agree. Changes to ValueOnly are announced through the inherited
 * OnPropertyChanged.
 */
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// The class is sealed, so the exact-type test in Equals(object) only has to rule out plain
    /// DAReadParameters instances and other subclasses.
    /// </summary>
    [global::System.Serializable]
    [global::System.CLSCompliant(true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.Instances(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.DAItemPointReadParameters))]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::System.ComponentModel.TypeConverter(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.Internal.DAItemPointReadParametersTypeConverter))]
    public sealed class DAItemPointReadParameters
    : DAReadParameters
    {
        #region Private Fields

        /// <summary>
        /// This field has no initializer, so it starts false, which matches DefaultValueOnly. Every
        /// assignment in this class goes through the ValueOnly setter, so each change raises a
        /// notification.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _valueOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves ValueOnly false and the inherited settings at whatever the base parameterless
        /// constructor gives.
        /// </summary>
        public DAItemPointReadParameters()
        {
        }

        /// <summary>
        /// Chains to the (DAReadParameters, bool) constructor. The base class copies the inherited
        /// settings, and the source's ValueOnly is passed on as the flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemPointReadParameters([global::JetBrains.Annotations.NotNull] DAItemPointReadParameters parameters)
            : this((DAReadParameters) parameters, parameters.ValueOnly)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        }

        /// <summary>
        /// Turns plain read parameters into item-point parameters by copying them with ValueOnly
        /// set to false.
        /// </summary>
        public DAItemPointReadParameters([global::JetBrains.Annotations.NotNull] DAReadParameters readParameters)
            : this(readParameters, false)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
        }

        /// <summary>
        /// base(readParameters) copies the inherited settings first. ValueOnly is then set through
        /// the property, so the change test runs: passing true raises a notification, while passing
        /// false leaves the field as it was and raises nothing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemPointReadParameters([global::JetBrains.Annotations.NotNull] DAReadParameters readParameters, bool valueOnly)
            : base(readParameters)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));

            this.ValueOnly = valueOnly;
        }

        /// <summary>
        /// Used by binary deserialization. The base constructor restores its own entries, and then
        /// the "ValueOnly" entry written by GetObjectData is read. SerializationInfo.GetBoolean
        /// throws SerializationException if that entry is missing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemPointReadParameters([global::JetBrains.Annotations.NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));

            this.ValueOnly = info.GetBoolean("ValueOnly");
        }

        #endregion

        #region Public and Internal Properties

        [global::JetBrains.Annotations.NotNull]
        public static DAItemPointReadParameters CacheSource
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointReadParameters>();

                DAItemPointReadParameters result = default;
                return result;
            }
        }


        [global::JetBrains.Annotations.NotNull]
        public static DAItemPointReadParameters Default
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointReadParameters>();

                DAItemPointReadParameters result = default;
                return result;
            }
        }


        [global::JetBrains.Annotations.NotNull]
        public static DAItemPointReadParameters DeviceSource
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointReadParameters>();

                DAItemPointReadParameters result = default;
                return result;
            }
        }


        public const string DefaultAsString ="";


        /// <summary>
        /// Determines whether only the value part will be read; error if the value is not available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        [global::System.ComponentModel.DefaultValue(DefaultValueOnly)]
        [global::System.ComponentModel.Description(@"Determines whether only the value part will be read; error if the value is not available.")]
        [global::System.ComponentModel.DataAnnotations.Display(AutoGenerateField=false, Order=2010, ShortName=@"Value Only")]
        [global::System.ComponentModel.DisplayName(@"Value Only")]
        [global::BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [global::BriviNex.BaseLib.Testing.ValidValue(false)]
        [global::BriviNex.BaseLib.Testing.ValidValue(true)]
        public bool ValueOnly
        {
            get
            {
                return _valueOnly;
            }
            set
            {
                // The old value is kept so that a notification is raised only on a real change;
                // setting true twice in a row raises it once.
                var oldValue = _valueOnly;
                _valueOnly = value;
                // By this point the getter already returns the new value, so this compares the new
                // value with the old one.
                if (ValueOnly != oldValue)
                {
                    this.OnPropertyChanged(nameof(ValueOnly));
                }
            }
        }


        /// <summary>
        /// This is the fallback for the DefaultValue attribute and for both XML methods. Note that
        /// it is false here but true in DAItemPointWriteParameters.
        /// </summary>
        public const bool DefaultValueOnly = false;


        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// A null argument gives false. Otherwise both checks must hold: base.Equals compares the
        /// inherited settings and the second check compares the flag. The &amp;&amp; stops early,
        /// so the flag is compared only when the base settings match.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([global::JetBrains.Annotations.CanBeNull] DAItemPointReadParameters other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return
                base.Equals(other) &&
                this.ValueOnly == other.ValueOnly;
        }

        /// <summary>
        /// This method requires the exact runtime type. An object typed only as DAReadParameters is
        /// never equal to item-point parameters, even when every shared setting matches. A
        /// reference-equal object returns true before any field is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(DAItemPointReadParameters))
            {
                return false;
            }

            return Equals((DAItemPointReadParameters) obj);
        }

        /// <summary>
        /// The base hash is XORed with the flag's hash, which is 1 for true and 0 for false. For
        /// example, a base hash of 0x10 becomes 0x11 when ValueOnly is true. Objects that are equal
        /// share both parts, so their hashes agree, and the trailing XOR with 0 changes nothing.
        /// </summary>
        public override int GetHashCode()
        {
            return
                base.GetHashCode() ^
                this.ValueOnly.GetHashCode() ^
                0;
        }

        /// <summary>
        /// The base text is extended only when the flag is set. For example, a base text "X"
        /// becomes "X, ValueOnly", and with the default false it stays "X".
        /// </summary>
        public override string ToString()
        {
            var result = base.ToString();
            if (!this.ValueOnly)
            {
                return result;
            }
            return result + ", ValueOnly";
        }

        /// <summary>
        /// The reference test covers both the same instance and two nulls. After that, exactly one
        /// null gives false, and anything else falls to the typed Equals.
        /// </summary>
        public static bool operator ==([global::JetBrains.Annotations.CanBeNull] DAItemPointReadParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointReadParameters right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // If one is null, but not the other, return false.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Defined as the negation of ==, so the two operators can never disagree.
        /// </summary>
        public static bool operator !=([global::JetBrains.Annotations.CanBeNull] DAItemPointReadParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointReadParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Overrides the base Clone, which returns object, by handing the work to the private
        /// DeepClone.
        /// </summary>
        public override object Clone()
        {
            return this.DeepClone();
        }

        /// <summary>
        /// The base class writes its entries first, then "ValueOnly" is added. This name must stay
        /// the same as the one the deserialization constructor reads.
        /// </summary>
        [global::System.Security.SecurityCritical]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // CX5100
            global::BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue("ValueOnly", this.ValueOnly);
        }

        /// <summary>
        /// The base content is read first, then the ValueOnly element, in the same order as
        /// WriteXmlElement writes them. DefaultValueOnly is passed as the fallback value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(global::System.Xml.XmlReader reader)
        {
            base.ReadXmlElement(reader);

            this.ValueOnly = reader.ReadElementContentAsBooleanWithDefault("ValueOnly", this.XmlNs, DefaultValueOnly);
        }

        /// <summary>
        /// The base content is written before the ValueOnly element. Both the current value and
        /// DefaultValueOnly are passed to the helper.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(global::System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsBooleanWithDefault("ValueOnly", this.XmlNs, this.ValueOnly, DefaultValueOnly);
        }

        #endregion

        #region Private Properties

        [global::JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();

                string result = default;
                return result;
            }
        }


        #endregion

        #region Private Methods

        [global::JetBrains.Annotations.NotNull]
        private DAItemPointReadParameters DeepClone()
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointReadParameters>();

            DAItemPointReadParameters result = default;
            return result;
        }

        #endregion
    }
}
