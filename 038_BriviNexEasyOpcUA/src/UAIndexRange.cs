using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA
{
    /// <summary/>
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAIndexRange))]
    [ComVisible(true)]
    [Description("An index range. Determines a continuous span of elements for a single dimension of an array.")]
    [Guid("761CC6CA-BE3D-4034-BD5E-17A63AA55BCF")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.UAIndexRangeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SecuritySafeCritical]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAIndexRange : Info, ComTypes._UAIndexRange
    {
        // State

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _minimum;

        // Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAIndexRange()
            : this(0)
        {
        }

        /// <summary>
        /// Constructor from a single index.
        /// </summary>
        /// <param name="single">
        /// An index of the single item.
        /// </param>
        public UAIndexRange(int single)
            : this(single, single)
        {
            // With Code Contracts rewriting, this precondition is checked at method entry, before
            // the chained constructor runs. So a negative index fails here instead of reaching the
            // two-argument constructor's checks.
            Contract.Requires<ArgumentOutOfRangeException>(single >= 0);
        }

        /// <summary>
        /// Constructor from a range.
        /// </summary>
        /// <param name="minimum">
        /// A 0-based index of the first element.
        /// </param>
        /// <param name="maximum">
        /// A 0-based index of the last element.
        /// </param>
        public UAIndexRange(int minimum, int maximum)
        {
            // The public constructors and the property setters enforce 0 <= minimum <= maximum.
            // SetRange stores values without these checks, so the invariant holds only for
            // instances built through these constructors or the property setters.
            Contract.Requires<ArgumentOutOfRangeException>(minimum >= 0);
            Contract.Requires<ArgumentOutOfRangeException>(maximum >= 0);
            Contract.Requires<ArgumentException>(minimum <= maximum);
            // SetRange is the single place that writes both fields. Routing construction through
            // it keeps the constructor and the setters storing state the same way.
            SetRange(minimum, maximum);
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="indexRange">
        /// The <see cref="UAIndexRange"/> to copy the values from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAIndexRange([NotNull] UAIndexRange indexRange)
            : this(indexRange.Minimum, indexRange.Maximum)
        {
            // Because the chained constructor reads indexRange.Minimum first, a null argument
            // fails in that dereference before this check is reached.
            ContractUtils.RequiresNotNull(indexRange, "indexRange");
        }

        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAIndexRange([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Minimum and Maximum are read back under the names that GetObjectData writes them.
            ContractUtils.RequiresNotNull(info, "info");
            SetRange(info.GetInt32("Minimum"), info.GetInt32("Maximum"));
        }

        // Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAIndexRange indexRange1, [CanBeNull] UAIndexRange indexRange2)
        {
            // This also covers both operands being null, so two null references compare as equal.
            if (ReferenceEquals(indexRange1, indexRange2))
                return true;

            // Reaching here means at most one side is null. A null on either side makes the
            // instances unequal and keeps the Equals call below from running on null.
            if (ReferenceEquals(indexRange1, null) || ReferenceEquals(indexRange2, null))
                return false;

            // This resolves to the private, type-specific Equals, which compares the two fields
            // directly.
            return indexRange1.Equals(indexRange2);
        }

        /// <summary>
        /// Non-equality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAIndexRange indexRange1, [CanBeNull] UAIndexRange indexRange2)
        {
            return !(indexRange1 == indexRange2);
        }

        /// <summary>
        /// The implicit conversion operator from <see cref="System.Int32"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Because the conversion is implicit, this operator may inadvertently change types of the right-hand side of assignments to <see cref="UAIndexRange"/> objects,
        /// and resolution of overloaded methods.
        /// </para>
        /// <para>
        /// Therefore, it is recommended to use the extractor <see cref="UAIndexRange(int)"/> <em>constructor</em> instead.
        /// </para>
        /// <para>
        /// For details, see the documentation of <see cref="DateTimeSpec"/> which describes similar situation.
        /// </para>
        /// </remarks>
        [NotNull]
        public static implicit operator UAIndexRange(int single)
        {
            // This repeats the constructor's precondition so the contract is visible on the
            // conversion itself. For example, UAIndexRange r = 5; produces the range 5:5.
            Contract.Requires<ArgumentOutOfRangeException>(single >= 0);
            Contract.Ensures(Contract.Result<UAIndexRange>() != null);
            return new UAIndexRange(single);
        }

        // Public properties

        /// <summary>
        /// Determines whether the index range holds a single integer only.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the index range holds a single integer only.")]
        public bool IsSingle
        {
            // A range whose bounds are equal names exactly one element, which is why the default
            // instance (0:0) reports true.
            get { return _minimum == _maximum; }
        }

        /// <summary>
        /// A maximum (upper bound).
        /// </summary>
        /// <remarks>
        /// <para>
        /// Setting this property modifies the maximum value of the index range only.
        /// To modify the minimum as well, set both <see cref="Maximum"/> and <see cref="Minimum"/> properties,
        /// or, use <see cref="SetRange"/> method to do it in a single step.
        /// </para>
        /// <para>
        /// It is an error to attempt setting this property so that <see cref="Maximum"/> will be less than <see cref="Minimum"/>.
        /// This can be avoided by setting both <see cref="Minimum"/> and <see cref="Maximum"/> properties,
        /// or, use <see cref="SetRange"/> method to do it in a single step.
        /// </para>
        /// </remarks>
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [Category("Bounds")]
        [DefaultValue(0)]
        [Description("A maximum value of the range (i.e. an upper bound).")]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(103103)]
        [ValidValue(2147483647)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-103103, typeof(ArgumentOutOfRangeException))]
        public int Maximum
        {
            get { return _maximum; }
            // A negative value or a value below Minimum is rejected, so this setter by itself
            // never leaves Maximum below Minimum. For example, with 3:7, setting Maximum = 2 throws.
            set
            {
                if (value < 0 || value < _minimum)
                    throw new ArgumentOutOfRangeException("value");
                SetRange(Math.Min(value, this.Minimum), value);
            }
        }

        /// <summary>
        /// A minimum (lower bound).
        /// </summary>
        /// <remarks>
        /// <para>
        /// Setting this property modifies the minimum value of the index range only.
        /// To modify the maximum as well, set both <see cref="Maximum"/> and <see cref="Minimum"/> properties,
        /// or, use <see cref="SetRange"/> method to do it in a single step.
        /// </para>
        /// <para>
        /// It is an error to attempt setting this property so that <see cref="Maximum"/> will be less than <see cref="Minimum"/>.
        /// This can be avoided by setting both <see cref="Minimum"/> and <see cref="Maximum"/> properties,
        /// or, use <see cref="SetRange"/> method to do it in a single step.
        /// </para>
        /// </remarks>
        [Category("Bounds")]
        [DefaultValue(0)]
        [Description("A minimum value of the range (i.e. a lower bound).")]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(103103)]
        [ValidValue(2147483647)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-103103, typeof(ArgumentOutOfRangeException))]
        public int Minimum
        {
            get { return _minimum; }
            // The maximum is raised to the new minimum when needed. For example, with 3:7, setting
            // Minimum = 9 gives 9:9. Setting Minimum and then Maximum therefore depends on order:
            // starting from 0:0, setting Minimum = 5 and then Maximum = 2 is rejected. A negative
            // value is rejected.
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                SetRange(value, Math.Max(value, this.Maximum));
            }
        }

        /// <summary>
        /// The number of elements specified by the range (<see cref="Maximum"/> - <see cref="Minimum"/> + 1).
        /// </summary>
        [DefaultValue(1)]
        [Description(@"The number of elements specified by the range (Maximum - Minimum + 1).")]
        public int Span
        {
            // The + 1 is there because both bounds are inclusive. For example, 2:5 spans 4
            // elements. For non-negative bounds in order the result is at least 1, but an inverted
            // range stored through SetRange would give zero or a negative span.
            get { return _maximum - _minimum + 1; }
        }

        // Public methods

        #region Equality members

        /// <summary>
        /// Compares this instance to another object for equality.
        /// </summary>
        /// <param name="obj">
        /// The other object to compare this instance to.
        /// </param>
        /// <returns>
        /// true if this instance is equal to other, false otherwise.
        /// One object is equal to another object if both are instances of this class and if the properties are all equal.
        /// </returns>
        public override bool Equals(object obj)
        {
            UAIndexRange indexRange = obj as UAIndexRange;
            // The 'as' cast maps both null and objects of other types to false.
            if (indexRange == null)
                return false;
            return Equals(indexRange);
        }

        /// <summary>
        /// Gets the hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code (integer) of this instance.
        /// </returns>
        public override int GetHashCode()
        {
            int hashCode = 0;
            const int magicConstant = 397;
            // The first step only brings in _minimum, because hashCode starts at 0. The multiply
            // then makes the result depend on field order, so 1:2 and 2:1 usually hash
            // differently. The int arithmetic may overflow and wrap, which is harmless for a hash.
            hashCode = (hashCode * magicConstant) ^ _minimum;
            hashCode = (hashCode * magicConstant) ^ _maximum;
            return hashCode;
        }

        #endregion

        // Public methods

        /// <summary>
        /// Modifies the minimum and maximum of the range at the same time.
        /// </summary>
        /// <param name="minimum">
        /// The new minimum.
        /// </param>
        /// <param name="maximum">
        /// The new maximum.
        /// </param>
        // Explicit implementation of ComTypes._UAIndexRange.SetRange is *not* necessary.
        [Description("Modifies the minimum and maximum of the range at the same time.")]
        public void SetRange(int minimum, int maximum)
        {
            // We do not validate; however, we could add an overload with a Boolean that would determine whether to validate or not.
            this._minimum = minimum;
            // No validation happens here, so this method can store negative or inverted bounds
            // that the constructors would reject.
            this._maximum = maximum;
        }

        // Displaying and conversions

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>
        /// A string representing this object.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            var sb = new StringBuilder();
            // The output is "min" for a single index or "min:max" otherwise. For example, 4:4
            // gives "4" and 2:5 gives "2:5". UAIndexRangeList joins these pieces into its numeric
            // range string.
            sb.Append(Minimum);
            if (!IsSingle)
            {
                sb.Append(':');
                sb.Append(Maximum);
            }
            return sb.ToString();
        }

        // Copying

        /// <summary>
        /// Generates a copy of this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        // XML serialization

        /// <summary>
        /// Serializes the data to a serialization-info store provided.
        /// </summary>
        /// <param name="info">
        /// A serialization-info store to serialize the data to.
        /// </param>
        /// <param name="context">
        /// A serialization context.
        /// </param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base data is written first and the two bounds are added under the names
            // "Minimum" and "Maximum".
            base.GetObjectData(info, context);
            info.AddValue("Minimum", Minimum);
            info.AddValue("Maximum", Maximum);
        }

        // ComTypes._UAIndexRange implementation

        string ComTypes._UAIndexRange.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Reads the current XML element.
        /// </summary>
        /// <param name="reader">
        /// The XmlReader from which to read the element.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The read order must match the write order in WriteXmlElement. A missing element
            // reads as 0, the value that writing leaves out. Minimum is assigned first, so its
            // setter may raise Maximum, and the Maximum assignment that follows rejects a value
            // below Minimum. For example, data 5:3 throws ArgumentOutOfRangeException.
            Minimum = reader.ReadElementContentAsIntWithDefault("Minimum", XmlNs, 0);
            Maximum = reader.ReadElementContentAsIntWithDefault("Maximum", XmlNs, 0);
        }

        /// <summary>
        /// Writes the current XML element.
        /// </summary>
        /// <param name="writer">
        /// The XmlWriter to which to write the element.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // No element if equal to default value (0).
            writer.WriteElementStringAsIntWithDefault("Minimum", XmlNs, Minimum, 0);
            // No element if equal to default value (0).
            writer.WriteElementStringAsIntWithDefault("Maximum", XmlNs, Maximum, 0);
        }

        /// <summary>
        /// The XML namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return "http://schemas.brivinex.com/AlleRoConfiguration/2013/07";
            }
        }

        // Private methods

        /// <summary>
        /// Creates a copy of this instance, using a deep copy.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        [NotNull]
        private UAIndexRange DeepClone()
        {
            Contract.Ensures(Contract.Result<UAIndexRange>() != null);
            // The copy constructor reapplies the constructor preconditions, so cloning a range
            // that SetRange left negative or inverted fails instead of copying it.
            return new UAIndexRange(this);
        }

        /// <summary>
        /// A non-polymorphic type-specific comparison.
        /// </summary>
        /// <param name="other">
        /// Another instance of <see cref="UAIndexRange"/> to compare this instance to.
        /// </param>
        /// <returns>
        /// true if this instance is equal to other, false otherwise.
        /// Both instances are equal if all their properties are equal.
        /// </returns>
        private bool Equals([NotNull] UAIndexRange other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Two ranges are equal exactly when both bounds match, which is consistent with
            // GetHashCode.
            return _minimum == other._minimum && _maximum == other._maximum;
        }

        /// <summary/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ComTypes._UAIndexRange implementation

        Type ComTypes._UAIndexRange.GetType()
        {
            return base.GetType();
        }
    }
}
