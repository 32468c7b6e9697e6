using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Parameters that control behavior of read operations (synchronous and asynchronous).
    /// </summary>
    [CLSCompliant(true)]
    [TypeConverter(typeof(UAAttributePointReadParametersTypeConverter))]
    [BriviNex.BaseLib.Annotations.ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointReadParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface",
        Justification = "Moved only in reference to a contract attribute applied on the base class.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "For generator-made instances, one constructor is just enough.")]
    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.Connectivity.UAAttributePointReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAAttributePointReadParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TestOption("UnequalTest", false)]
    [Serializable]
    public sealed class UAAttributePointReadParameters : UAReadParameters
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class with default values.
        /// </summary>
        public UAAttributePointReadParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class that will be a deep copy of given instance.
        /// </summary>
        /// <param name="parameters">Instance to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributePointReadParameters([NotNull] UAAttributePointReadParameters parameters)
            : this((UAReadParameters)parameters, parameters.ValueOnly)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        /// <summary>
        /// Initializes a new instance of this class that will be a deep copy of given instance,
        /// and will use default value for <see cref="ValueOnly"/>.
        /// </summary>
        /// <param name="readParameters">Instance to copy.</param>
        public UAAttributePointReadParameters([NotNull] UAReadParameters readParameters)
            : this(readParameters, false)
        {
            // Copying from a plain UAReadParameters always passes false, matching
            // DefaultValueOnly. The copy constructor above passes the source's ValueOnly instead.
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
        }

        /// <summary>
        /// Initializes a new instance of this class that will be a deep copy of given instance.
        /// </summary>
        /// <param name="readParameters">Instance to copy.</param>
        /// <param name="valueOnly">Initial value of <see cref="ValueOnly"/>.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributePointReadParameters([NotNull] UAReadParameters readParameters, bool valueOnly)
            : base(readParameters)
        {
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            ValueOnly = valueOnly;
        }
        #endregion

        #region Serialization By Value Support

        /// <summary>
        /// Deserializes given instance.
        /// </summary>
        /// <param name="info">See the base class.</param>
        /// <param name="context">See the base class.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAAttributePointReadParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // info has already gone to the base deserializing constructor when this check runs.
            ContractUtils.RequiresNotNull(info, "info");
            ValueOnly = info.GetBoolean("ValueOnly");
        }

        #endregion

        #region Static Members

        /// <summary>Default value as a read-only property.</summary>
        [NotNull]
        public static UAAttributePointReadParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributePointReadParameters>();
                return new UAAttributePointReadParameters(UAReadParameters.Default);
            }
        }

        /// <summary>Value returned from cache as a read-only property.</summary>
        [NotNull]
        public static UAAttributePointReadParameters FromCache
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributePointReadParameters>();
                return new UAAttributePointReadParameters(UAReadParameters.FromCache);
            }
        }

        /// <summary>Value read from device as a read-only property.</summary>
        [NotNull]
        public static UAAttributePointReadParameters FromDevice
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributePointReadParameters>();
                return new UAAttributePointReadParameters(UAReadParameters.FromDevice);
            }
        }
        #endregion

        #region Comparison Support
        /// <summary>
        /// Compares given instances for equality.
        /// </summary>
        public static bool operator ==([CanBeNull] UAAttributePointReadParameters left, [CanBeNull] UAAttributePointReadParameters right)
        {
            // The same reference, including both null, is equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            // The casts force reference comparison with null. Without them, left == null would
            // re-enter this operator.
            if ((object)left == null || (object)right == null)
            {
                return false;
            }
            // Both sides are non-null here, so this binds to the typed Equals overload.
            return left.Equals(right);
        }
        /// <summary>
        /// Compares given instances for inequality.
        /// </summary>
        public static bool operator !=([CanBeNull] UAAttributePointReadParameters left, [CanBeNull] UAAttributePointReadParameters right)
        {
            // Defined through == so the two operators always agree.
            return !(left == right);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the determination whether only the value part will be read; error if the value is not available.
        /// </summary>
        [DefaultValue(DefaultValueOnly)]
        [Description("Determines whether only the value part will be read; error if the value is not available.")]
        [Display(ShortName = "Value Only", Order = 2001, AutoGenerateField = false)]
        [DisplayName("Value Only")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool ValueOnly
        {
            get
            {
                return _valueOnly;
            }
            set
            {
                // The old value is kept so PropertyChanged fires only on a real change. Assigning
                // the current value is silent.
                var oldValue = _valueOnly;
                _valueOnly = value;
                if (ValueOnly != oldValue)
                {
                    OnPropertyChanged("ValueOnly");
                }
            }
        }
        #endregion // Public Properties

        #region IEquatable<UAAttributePointReadParameters>
        /// <summary> See IEquatable interface. </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // This is an exact-type test. With the class sealed, only instances of this class
            // reach the typed overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UAAttributePointReadParameters)obj);
        }

        /// <summary> See IEquatable interface. </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAAttributePointReadParameters other)
        {
            // This uses operator ==, whose object casts keep the null test from recursing into
            // Equals.
            if (other == null)
            {
                return false;
            }
            return
                base.Equals(other) &&
                Equals(ValueOnly, other.ValueOnly);
        }

        /// <summary> See IEquatable interface. </summary>
        public override int GetHashCode()
        {
            // bool.GetHashCode is 1 for true and 0 for false, so the XOR flips only the lowest
            // bit. For example, a base hash of 6 gives 6 when ValueOnly is false and 7 when it is
            // true. Equal instances agree on both parts, so equal instances hash equal.
            unchecked { return
                base.GetHashCode() ^
                ValueOnly.GetHashCode(); }
        }
        #endregion
        /// <summary>
        /// Convert the instance to string. <see cref="Object.ToString">See the base class Object for details.</see>
        /// </summary>
        /// <returns>See the base class Object for details.</returns>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder(base.ToString());
            // The suffix is added only when true. With the default false, the text equals
            // base.ToString(); a base text of "X" becomes "X, ValueOnly".
            if (ValueOnly)
            {
                stringBuilder.Append(", ValueOnly");
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// <see cref="ICloneable">ICloneable</see> implementation. <see cref="Clone">See there</see>.
        /// </summary>
        /// <returns>See <see cref="Clone">See there</see>.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #region ISerializable Members
        /// <summary>
        /// <see cref="ISerializable">ISerializable</see> implementation.
        /// See <see cref="ISerializable.GetObjectData">ISerializable.GetObjectData</see> for details.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "ISerializable is CrossCutting")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base entries are added first, then ValueOnly under that key name, which a reader
            // of the stream must use.
            base.GetObjectData(info, context);
            info.AddValue("ValueOnly", ValueOnly);
        }
        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// Read the element contents (as an extension of <see cref="UAReadParameters"/>)
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            // The reader is forward-only, so base elements must be consumed before ValueOnly, in
            // the same order WriteXmlElement emits them. A missing ValueOnly element reads as
            // false, matching DefaultValueOnly. Assigning through the property raises
            // PropertyChanged if the value changes.
            base.ReadXmlElement(reader);
            ValueOnly = reader.ReadElementContentAsBooleanWithDefault("ValueOnly", XmlNs, false);
        }

        /// <summary>
        /// Write the element contents (as an extension of <see cref="UAReadParameters"/>)
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            // Written after the base content to match the read order. The false default passed
            // here is the same default the reader applies.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("ValueOnly", XmlNs, ValueOnly, false);
        }
        #endregion

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        #region Implementation

        /// <summary>
        /// <see cref="ICloneable">ICloneable</see> implementation. Performs "deep clone".
        /// </summary>
        [NotNull]
        private UAAttributePointReadParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributePointReadParameters>();
            return new UAAttributePointReadParameters(this);
        }
        #endregion

        #region Generator-Related

        /// <summary>Default value of the <see cref="ValueOnly"/> property.</summary>
        public const bool DefaultValueOnly = false;

        /// <summary>
        /// Hidden from the debugger; the ValueOnly property shows the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueOnly;

        /// <summary>String representation of the default instance.</summary>
        public const string DefaultAsString = "";
        #endregion
    }
}
