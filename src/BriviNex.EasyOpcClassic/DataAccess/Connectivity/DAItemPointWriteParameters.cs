/*
 * Holds the settings for writing to an OPC Data Access item point: a single ValueOnly flag that
 * defaults to true. Unlike the read and subscribe classes, it derives directly from BaseLib
 * Parameters and declares its own PropertyChanged event and raiser. The flag can be saved in three
 * formats: binary serialization under "ValueOnly", an XML element of the same name, and a string
 * list through ReadStringList and WriteStringList, where a default value in the last position is
 * left out. Equals, GetHashCode and ToString look only at the flag.
 */
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// The class is sealed, so the exact-type test in Equals(object) can only fail for objects of
    /// unrelated types.
    /// </summary>
    [global::System.Serializable]
    [global::System.CLSCompliant(true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAItemPointWriteParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.Instances(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.DAItemPointWriteParameters))]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [global::BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::System.ComponentModel.TypeConverter(typeof(global::BriviNex.EasyOpc.DataAccess.Connectivity.Internal.DAItemPointWriteParametersTypeConverter))]
    public sealed class DAItemPointWriteParameters
    : global::BriviNex.BaseLib.Parameters, global::System.ComponentModel.INotifyPropertyChanged, global::BriviNex.BaseLib.Text.IStringListSerializable
    {
        #region Private Fields

        /// <summary>
        /// The initializer makes each new instance start with ValueOnly set to true. This includes
        /// instances built by the parameterless and copy constructors.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _valueOnly = DefaultValueOnly;

        #endregion

        #region Constructors

        /// <summary>
        /// ValueOnly is true here because of the field initializer, not because of anything this
        /// body does.
        /// </summary>
        public DAItemPointWriteParameters()
        {
        }

        /// <summary>
        /// Only ValueOnly is copied, and it goes through the setter. No base copy constructor is
        /// called, so any base state comes from the parameterless base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemPointWriteParameters([global::JetBrains.Annotations.NotNull] DAItemPointWriteParameters parameters)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parameters, nameof(parameters));

            if (parameters != null)
            {
                this.ValueOnly = parameters.ValueOnly;
            }
        }

        /// <summary>
        /// The base class restores its entries first, then the "ValueOnly" entry from GetObjectData
        /// is read. SerializationInfo.GetBoolean throws SerializationException if that entry is
        /// missing.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAItemPointWriteParameters([global::JetBrains.Annotations.NotNull] global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, nameof(info));

            this.ValueOnly = info.GetBoolean("ValueOnly");
        }

        #endregion

        #region Public and Internal Properties

        [global::JetBrains.Annotations.NotNull]
        public static DAItemPointWriteParameters Default
        {
            get
            {
                global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointWriteParameters>();

                DAItemPointWriteParameters result = default;
                return result;
            }
        }


        public const string DefaultAsString ="";


        /// <summary>
        /// Determines whether only the value part will be written.
        /// </summary>
        [global::System.Runtime.Serialization.DataMember]
        [global::System.ComponentModel.Description(@"Determines whether only the value part will be written.")]
        [global::System.ComponentModel.DefaultValue(DefaultValueOnly)]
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
                // The old value is kept so that PropertyChanged fires only on a real change. For
                // example, setting false on a new instance fires once, and setting false again
                // fires nothing.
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
        /// True here, unlike the read parameters. This value is used by the field initializer, the
        /// reset in ReadStringList, the omission test in WriteStringList, the XML fallback and the
        /// DefaultValue attribute.
        /// </summary>
        public const bool DefaultValueOnly = true;


        #endregion

        #region Public and Internal Methods

        /// <summary>
        /// A null argument gives false. Otherwise only the flag is compared; no base comparison is
        /// made.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([global::JetBrains.Annotations.CanBeNull] DAItemPointWriteParameters other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return
                this.ValueOnly == other.ValueOnly;
        }

        /// <summary>
        /// A reference-equal object returns true before the type test. Any other runtime type
        /// returns false.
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

            if (obj.GetType() != typeof(DAItemPointWriteParameters))
            {
                return false;
            }

            return Equals((DAItemPointWriteParameters) obj);
        }

        /// <summary>
        /// There are only two possible hashes: 1 when ValueOnly is true and 0 when it is false. For
        /// example, a new instance hashes to 1. The XOR with 0 changes nothing.
        /// </summary>
        public override int GetHashCode()
        {
            return
                this.ValueOnly.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Returns "ValueOnly" when the flag is set and the empty DefaultAsString when it is not.
        /// For example, a new instance, whose flag is true, prints "ValueOnly".
        /// </summary>
        public override string ToString()
        {
            if (!this.ValueOnly)
            {
                return DefaultAsString;
            }
            return $"ValueOnly";
        }

        /// <summary>
        /// The reference test covers both the same instance and two nulls. After that, exactly one
        /// null gives false, and anything else falls to the typed Equals.
        /// </summary>
        public static bool operator ==([global::JetBrains.Annotations.CanBeNull] DAItemPointWriteParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointWriteParameters right)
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
        /// Defined as the negation of ==, so the two operators stay consistent.
        /// </summary>
        public static bool operator !=([global::JetBrains.Annotations.CanBeNull] DAItemPointWriteParameters left, [global::JetBrains.Annotations.CanBeNull] DAItemPointWriteParameters right)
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
        /// The backing field is NonSerialized, so subscribers are not written into a binary
        /// serialization stream. Browsable(false) keeps the event out of property grids.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [field: global::System.NonSerialized]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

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
            global::BriviNex.BaseLib.Contracts.NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue("ValueOnly", this.ValueOnly);
        }

        /// <summary>
        /// The flag is reset to the default first, so an empty list or empty entry always yields
        /// true and never keeps the previous value. The list is used without a null check, so
        /// callers must pass a non-null list.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RequestedUpdateRate")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ValueOnly")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ReadStringList(global::System.Collections.Generic.IList<string> stringList)
        {
            // Defaults
            this.ValueOnly = DefaultValueOnly;

            if (stringList.Count == 0)
            {
                return;
            }

            var valueOnlyString = stringList.DeserializeNotNull("ValueOnly");
            // A null or empty entry means no value was stored, and the default set above stays in
            // place.
            if (string.IsNullOrEmpty(valueOnlyString))
            {
                return;
            }

            bool valueOnlyValue;
            // bool.Parse accepts "True" or "False" in any case, with surrounding whitespace. Any
            // other text, such as "yes", raises FormatException. That exception is rethrown as a
            // SerializationException that keeps the original as its inner exception.
            try
            {
                valueOnlyValue = bool.Parse(valueOnlyString);
            }
            catch (global::System.FormatException ex)
            {
                throw new global::System.Runtime.Serialization.SerializationException(string.Format("ValueOnly (\"{0}\") is not of the correct format.", valueOnlyString), ex);
            }

            // The flag is assigned only after a successful parse. If parsing throws, it keeps the
            // default set at the start.
            this.ValueOnly = valueOnlyValue;
        }

        /// <summary>
        /// A default value in the last position is left out, which shortens the list;
        /// ReadStringList restores it by resetting to true. For example, last with true adds
        /// nothing, last with false adds "False", and not last always adds the value. The invariant
        /// culture produces "True" or "False", which bool.Parse reads back.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteStringList(global::System.Collections.Generic.IList<string> stringList, bool isLast)
        {
            if (!isLast || (this.ValueOnly != DefaultValueOnly))
            {
                stringList.Add(this.ValueOnly.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The base content is read first, then the ValueOnly element, in the same order as
        /// WriteXmlElement writes them. DefaultValueOnly, which is true, is passed as the fallback
        /// value.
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

        #region Events Raising

        /// <summary>
        /// The handler is copied into a local first, so a subscriber removed after the null check
        /// cannot make the call run on null. CallerMemberName supplies the name when none is given,
        /// although the setter passes nameof explicitly.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([global::System.Runtime.CompilerServices.CallerMemberName] [global::JetBrains.Annotations.CanBeNull] string propertyName = null)
        {
            var eventInstance = this.PropertyChanged;
            if (eventInstance != null)
            {
                eventInstance(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Private Methods

        [global::JetBrains.Annotations.NotNull]
        private DAItemPointWriteParameters DeepClone()
        {
            global::BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DAItemPointWriteParameters>();

            DAItemPointWriteParameters result = default;
            return result;
        }

        #endregion
    }
}
