using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// An index range.
    /// </summary>
    /// <description>
    /// Determines a continuous span of elements for a single dimension of an array.
    /// </description>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAIndexRange))]
    [ComVisible(true)]
    [Description("An index range. Determines a continuous span of elements for a single dimension of an array.")]
    [Designable]
    [DisplayName("OPC-UA Index Range")]
    [Guid("761CC6CA-BE3D-4034-BD5E-17A63AA55BCF")]
    [Instances("BriviNex.EasyOpcFactory.UA.UAIndexRangeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1" +
               ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.84.374.1, " +
            "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAIndexRange : Info, ComTypes._UAIndexRange
    {
        #region Construction and Destruction
        /// <summary>
        /// Constructor for empty index range.
        /// </summary>
        /// <remarks>
        /// The resulting range refers to one element having index 0.
        /// </remarks>
        [ThrowsNothing]
        public UAIndexRange()
            : this(0)
        {
        }

        /// <summary>
        /// Constructor for a range specified by a single integer.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// single is &lt;0.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAIndexRange([ValueLimits(0, 2147483647)] int single)
            : this(single, single)
        {
            // The chained constructor runs before this body and already rejects a negative value,
            // so a negative single fails there, reported against "minimum".
            Always.Requires<ArgumentOutOfRangeException>(single >= 0, "single");
        }

        /// <summary>
        /// Constructor for a range specified by two integers.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// minimum is greater than maximum.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// minmum or <paramref name="maximum"/> is &lt;0.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAIndexRange(
            [ValueLimits(0, 2147483647)] int minimum,
            [ValueLimits(0, 2147483647)] int maximum)
        {
            Always.Requires<ArgumentOutOfRangeException>(minimum >= 0, "minimum");
            Always.Requires<ArgumentOutOfRangeException>(maximum >= 0, "maximum");
            // Together these checks keep the invariant 0 <= minimum <= maximum. A reversed pair
            // such as (5, 3) throws ArgumentException and is never adjusted silently.
            Always.Requires(minimum <= maximum);

            // Fields are assigned only after all checks pass, so a failed call leaves no partial
            // state.
            _minimum = minimum;
            _maximum = maximum;
        }

        /// <summary>
        /// Constructor for a cloned instance.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAIndexRange([NotNull] UAIndexRange indexRange)
            : this(Always.PassThroughNonNull(indexRange, nameof(indexRange)).Minimum,
                Always.PassThroughNonNull(indexRange, nameof(indexRange)).Maximum)
        {
        }

        /// <summary>
        /// Special deserialization constructor for deserializing via <see cref="ISerializable" />
        /// interface.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">
        /// info is <c>null</c> (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// An element with the same key already exists.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UAIndexRange([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            var minimum = info.GetInt32("Minimum");
            var maximum = info.GetInt32("Maximum");
            // Values are routed through SetRange so that a serialized stream holding a negative or
            // reversed pair is rejected here, as it would be at construction.
            SetRange(minimum, maximum);
        }
        #endregion

        #region Comparison Operators
        /// <summary>
        /// Equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==(
            [CanBeNull] UAIndexRange left,
            [CanBeNull] UAIndexRange right)
        {
            // This also covers the case where both sides are null, which are treated as equal.
            if (ReferenceEquals(left, right))
                return true;

            // Exactly one side is null at this point, so the ranges differ.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;

            // Both sides are non-null here, so this resolves to the private bound-by-bound
            // comparison.
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=(
            [CanBeNull] UAIndexRange left,
            [CanBeNull] UAIndexRange right)
        {
            return !(left == right);
        }
        #endregion

        #region Conversion Operators
        /// <summary>
        /// Conversion from an integer.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// single is &lt;0.
        /// </exception>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static implicit operator UAIndexRange([ValueLimits(0, 2147483647)] int single)
        {
            // A non-negative integer converts to a range of one element at that index. For
            // example, 7 becomes 7:7.
            Always.Requires<ArgumentOutOfRangeException>(single >= 0, "single");
            return new UAIndexRange(single);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Determines whether the index range holds a single integer only.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the index range holds a single integer only.")]
        [DisplayName("Is Single")]
        [ThrowsNothing]
        public bool IsSingle => _minimum == _maximum;

        /// <summary>
        /// A maximum value of the range (i.e. an upper bound).
        /// </summary>
        [Category("Bounds")]
        [DefaultValue(0)]
        [Description("A maximum value of the range (i.e. an upper bound).")]
        [DisplayName("Maximum")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-103103, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(103103)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, 2147483647)]
        public int Maximum
        {
            [ThrowsNothing]
            get => _maximum;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");

                // Lowering the upper bound below the lower bound pulls the lower bound down with
                // it instead of throwing. For example, with 5:8, setting Maximum = 3 gives 3:3.
                SetRange(Math.Min(value, Minimum), value);
            }
        }

        /// <summary>
        /// A minimum value of the range (i.e. a lower bound).
        /// </summary>
        [Category("Bounds")]
        [DefaultValue(0)]
        [Description("A minimum value of the range (i.e. a lower bound).")]
        [DisplayName("Minimum")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-103103, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(103103)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, 2147483647)]
        public int Minimum
        {
            [ThrowsNothing]
            get => _minimum;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");

                // Raising the lower bound above the upper bound pushes the upper bound up with it.
                // For example, with 2:4, setting Minimum = 7 gives 7:7.
                SetRange(value, Math.Max(value, Maximum));
            }
        }

        /// <summary>
        /// The number of elements specified by the range (<see cref="Maximum"/> - <see cref="Minimum"/> + 1).
        /// </summary>
        [DefaultValue(1)]
        [Description(
            "The number of elements specified by the range (" +
            nameof(Maximum) + " - " +
            nameof(Minimum) + " + 1).")]
        [DisplayName("Span")]
        public int Span
        {
            // The count is inclusive of both bounds. For example, 2:5 gives 5 - 2 + 1 = 4, and a
            // single index gives 1.
            [ThrowsNothing]
            get => _maximum - _minimum + 1;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether the specified <see cref="object"/> holds a value equal to the current
        /// <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // The overloaded == is used here, and with a null operand it returns through its
            // reference checks without calling back into Equals.
            var other = obj as UAIndexRange;
            if (other == null)
                return false;

            return Equals(other);
        }
        
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Overflow of the multiplications is expected and wraps around instead of throwing.
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Multiplying by 397 before each XOR makes the bound order matter, so 1:2 and 2:1
                // would mix differently.
                hashCode = (hashCode * 397) ^ _minimum;
                hashCode = (hashCode * 397) ^ _maximum;
                return hashCode;
            }
        }

        /// <summary>
        /// Modifies the minimum and maximum of the range at the same time.
        /// </summary>
        [Description("Modifies the minimum and maximum of the range at the same time.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public void SetRange(
            [ValueLimits(0, 2147483647)] int minimum,
            [ValueLimits(0, 2147483647)] int maximum)
        {
            Always.Requires<ArgumentOutOfRangeException>(minimum >= 0, "minimum");
            Always.Requires<ArgumentOutOfRangeException>(maximum >= 0, "maximum");
            Always.Requires(minimum <= maximum);

            // The same ordering applies here, so a rejected call leaves the previous range intact.
            _minimum = minimum;
            _maximum = maximum;
        }

        /// <summary>
        /// Returns a human-readable string representation of the range.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // A single-element range prints as just its index, for example "3". Any other range
            // prints as "minimum:maximum", for example "2:5". The current culture governs the
            // digit formatting.
            if (_minimum == _maximum)
                // Single value
                return string.Format(CultureInfo.CurrentCulture, "{0}", _minimum);

            return string.Format(CultureInfo.CurrentCulture, "{0}:{1}", _minimum, _maximum);
        }

        /// <summary>
        /// Makes a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Deep copy of the object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the
        /// target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// info is <c>null</c> (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="SerializationException">
        /// An element with the same key already exists.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The keys added below must match the names the deserialization constructor reads,
            // "Minimum" and "Maximum".
            Always.RequiresNotNull(info, nameof(info));

            // Chain
            base.GetObjectData(info, context);

            // Store own properties
            info.AddValue("Minimum", Minimum);
            info.AddValue("Maximum", Maximum);
        }
        #endregion

        #region Private Explicit Interface Implementation (ComTypes._UAIndexRange)
        /// <summary>
        /// COM clients get the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAIndexRange.DisplayString => ToString();

        /// <summary>
        /// This exposes the runtime type to COM callers through the interface.
        /// </summary>
        Type ComTypes._UAIndexRange.GetType() => base.GetType();
        #endregion

        #region Protected Methods
        /// <summary>Reads XML element.</summary>
        /// <remarks>
        /// <para>Derived classes that override this method should call the base method.</para>
        /// </remarks>
        /// <exception cref="ArgumentException">
        /// The reader does not contain the element indicated by <paramref name="localName"/> and
        /// <paramref name="ns"/>. - or -
        /// The element was not empty (therefore cannot be read as empty element). - or -
        /// end of file was reached while skipping top-level opening tags (not expected).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// reader is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Unexpected node encountered.
        /// </exception>
        /// <exception cref="XmlException">
        /// An error occured while parsing the element.
        /// </exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Chain
            base.ReadXmlElement(reader);

            // Read values and store them
            Minimum = reader.ReadElementContentAsIntWithDefault("Minimum", XmlNs, 0);
            // The order matters because each setter may move the other bound. Minimum is applied
            // first and Maximum second. Reading 5 then 8 gives 5:8. Reading 5 then 3 collapses to
            // 3:3 rather than failing. An absent element reads as 0.
            Maximum = reader.ReadElementContentAsIntWithDefault("Maximum", XmlNs, 0);
        }

        /// <summary>
        /// Writes the XML element encoded by this instance.
        /// </summary>
        /// <remarks>
        /// Derived classes that override this method should call the base method.
        /// </remarks>
        /// <param name="writer">
        /// XML writer into which the element is to be written.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="writer"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Chain
            base.WriteXmlElement(writer);

            // Write own values
            writer.WriteElementStringAsIntWithDefault("Minimum", XmlNs, Minimum, 0);
            // The default of 0 is the same one the reader assumes for an absent element, so both
            // sides must change together.
            writer.WriteElementStringAsIntWithDefault("Maximum", XmlNs, Maximum, 0);
        }
        #endregion

        #region Private Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get => ObjectUtilities.DataContractStaticNamespace<UAIndexRange>(this);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets a new instance with copy of the state of the current instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAIndexRange DeepClone()
        {
            // The bounds are plain integers, so the copy shares no state with this instance.
            return new UAIndexRange(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAIndexRange"/> holds a value equal to the
        /// current <see cref="UAIndexRange"/>.
        /// </summary>
        [ThrowsNothing]
        private bool Equals([NotNull] UAIndexRange other)
        {
            // Only the two bounds take part in equality.
            return _minimum == other._minimum && _maximum == other._maximum;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// The fields always satisfy 0 &lt;= _minimum &lt;= _maximum, because every write goes
        /// through the checks in the constructor or SetRange.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _minimum;
        #endregion
    }
}
