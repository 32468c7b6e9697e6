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
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.DataAccess.ComTypes;

namespace BriviNex.EasyOpc.UA.DataAccess
{
    /// <summary>
    /// This structure defines the OPC-UA Range for a value.
    /// </summary>
#if !NETSTANDARD
    [Designable]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
#endif
    [Description("This structure defines the OPC-UA Range for a value.")]
    [DisplayName("OPC-UA Range")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("9BB59BA3-1743-4A0B-B6C5-3B3CA389B0E7")]
    [Instances(typeof(UARange))]
    [Instances("BriviNex.EasyOpcFactory.UA.DataAccess.UARangeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#if !NETSTANDARD
    [ComDefaultInterface(typeof(_UARange))]
#endif
    public sealed class UARange : Info
#if !NETSTANDARD
        , _UARange
#endif
    {
        /////////////////////////////////////////////////////////////////////////
        // Construction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public UARange()
            : this(0.0, 0.0)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="low">Lowest value in the range.</param>
        /// <param name="high">Highest value in the range.</param>
        public UARange(double low, double high)
        {
            Low = low;
            High = high;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="range">An existing instance to be copied.</param>
        public UARange([NotNull] UARange range)
            : this(Always.PassThroughNonNull(range, nameof(range)).Low, Always.PassThroughNonNull(range, nameof(range)).High)
        {
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [UsedImplicitly]
        private UARange([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            Low = info.GetDouble("Low");
            High = info.GetDouble("High");
        }

        /////////////////////////////////////////////////////////////////////////
        // Overloaded operators

        /// <summary>
        /// Determines whether two given instances are equal.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        public static bool operator ==([CanBeNull] UARange left, [CanBeNull] UARange right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two given instances are NOT equal.
        /// </summary>
        /// <param name="left">The left parameter.</param>
        /// <param name="right">The right parameter.</param>
        public static bool operator !=([CanBeNull] UARange left, [CanBeNull] UARange right)
        {
            return !Equals(left, right);
        }

        /////////////////////////////////////////////////////////////////////////
        // Public static methods

        /// <summary>
        /// Returns the intersection of two <see cref="UARange"/>s.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns>Intersection of this and the other range.</returns>
        /// <exception cref="ArithmeticException">An empty range (i.e. with no values) cannot be represented by the <see cref="UARange"/> class.</exception>
        [NotNull]
        public static UARange Intersect([NotNull] UARange first, [NotNull] UARange second)
        {
            Always.RequiresNotNull(first, nameof(first));
            Always.RequiresNotNull(second, nameof(second));

            var low = Math.Max(first.LowBound, second.LowBound);
            var high = Math.Min(first.HighBound, second.HighBound);
            if (high < low)
            {
                throw CannotRepresentEmptyRangeException();
            }

            // Resulting range should not be reversed.
            return new UARange(low, high);
        }

        /// <summary>
        /// Creates an exception for <see cref="Intersect"/> methods, to keep the code small.
        /// </summary>
        /// <returns>Exception.</returns>
        [NotNull]
        private static ArithmeticException CannotRepresentEmptyRangeException()
        {
            return new ArithmeticException(
                "An empty range (i.e. with no values) cannot be represented by the UARange class.").
                SetErrorId("BriviNex.{7908CFA7}");
        }

        #region Public non-static properties

        /// <summary>
        /// Highest value in the range.
        /// </summary>
        [DefaultValue(0.0)]
        [DisplayName("High")]
        [Description("Highest value in the range.")]
        [PropertyBehavior(true)]
        [ValidValue(0.0)]
        [ValidValues(typeof(double))]
        public double High { get; set; }


        /// <summary>
        /// The high bound of the range.
        /// </summary>
        [DefaultValue(0.0)]
        [DisplayName("High Bound")]
        [Description("The high bound of the range.")]
        public double HighBound
        {
            get { return IsReversed ? Low : High; }
        }


        /// <summary>
        /// Determines whether the range is reversed.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [DisplayName("Is Reversed")]
        [Description("Determines whether the range is reversed.")]
        public bool IsReversed
        {
            get { return (Low > High); }
        }


        /// <summary>
        /// Determines whether the range contains a single value only.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [DisplayName("Is Single Value")]
        [Description("Determines whether the range contains a single value only.")]
        public bool IsSingleValue
        {
            get { return (High == Low); }
        }


        /// <summary>
        /// Determines whether the current range is normalized, i.e. its low limit is lower than or equal to its high limit.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [DisplayName("Is Normalized")]
        [Description("Determines whether the current range is normalized, i.e. its low limit is lower than or equal to its high limit.")]
        public bool IsNormalized
        {
            get { return !IsReversed; }
        }

        /// <summary>
        /// Lowest value in the range.
        /// </summary>
        [DefaultValue(0.0)]
        [DisplayName("Low")]
        [Description("Lowest value in the range.")]
        [PropertyBehavior(true)]
        [ValidValue(0.0)]
        [ValidValues(typeof(double))]
        public double Low { get; set; }


        /// <summary>
        /// The low bound of the range.
        /// </summary>
        [DefaultValue(0.0)]
        [DisplayName("Low Bound")]
        [Description("The low bound of the range.")]
        public double LowBound
        {
            get { return IsReversed ? High : Low; }
        }


        /// <summary>
        /// The size of the range.
        /// </summary>
        [DefaultValue(0.0)]
        [DisplayName("Size")]
        [Description("The size of the range.")]
        public double Size
        {
            get { return Math.Abs(High - Low); }
        }


        #endregion Public non-static properties

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UARange)obj);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="T:UARange" /> to compare with the current instance.</param>
        /// <returns><b>true</b> if the specified instance is equal to the current instance; otherwise, <b>false</b>.</returns>
        public bool Equals([CanBeNull] UARange other)
        {
            if (other is null)
                return false;
            return (Low == other.Low && High == other.High);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            return Low.GetHashCode() ^ High.GetHashCode();
        }

        /// <summary>
        /// Determines whether a given value is in the current range.
        /// </summary>
        [Description("Determines whether a given value is in the current range.")]
        public bool InRange(double value)
        {
            return (LowBound <= value && value <= HighBound);
        }


        /// <summary>
        /// Modifies the current range its intersection with the specified range.
        /// </summary>
        /// <exception cref="ArithmeticException">Range would become empty (i.e. would have no values).</exception>
        [Description("Modifies the current range its intersection with the specified range.")]
        public void IntersectWith([NotNull] UARange other)
        {
            Always.RequiresNotNull(other, nameof(other));
            var range = Intersect(this, other);
            Low = range.Low;
            High = range.High;
        }


        /// <summary>
        /// Normalizes the current range, i.e. ensures that the low limit is lower than or equal to the high limit.
        /// </summary>
        [Description("Normalizes the current range, i.e. ensures that the low limit is lower than or equal to the high limit.")]
        public void Normalize()
        {
            var low = Low;
            var high = High;
            if (high < low)
            {
                Low = high;
                High = low;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [NotNull]
        public override string ToString()
        {
            if (IsSingleValue)
                return Low.ToString(CultureInfo.InvariantCulture);

            var result = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", Low, High);
            if (IsReversed)
            {
                result = string.Format(CultureInfo.CurrentCulture, "{0} (reversed!)", result);
            }
            return result;
        }

        /////////////////////////////////////////////////////////////////////////
        // ICloneable interface

        /// <summary>
        /// Creates new object which is an exact copy of the current one.
        /// </summary>
        /// <returns>A new object, which is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /////////////////////////////////////////////////////////////////////////
        // ISerializable interface

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">Holds the serialized data for the object.</param>
        /// <param name="context">Describes the source and destination of the serialized data.</param>
        /// <exception cref="T:System.Security.Permissions.SecurityPermission">
        /// The immediate caller does not have infrastructure permission. Associated enumeration: <see cref="SecurityPermissionFlag.SerializationFormatter"/>
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("Low", Low);
            info.AddValue("High", High);
        }

        /////////////////////////////////////////////////////////////////////////
        // _UARange interface

#if !NETSTANDARD

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UARange.DisplayString
        {
            get { return ToString(); }
        }

        object _UARange.Clone()
        {
            return DeepClone();
        }

        void _UARange.IntersectWith(object other)
        {
            Always.RequiresNotNull(other, nameof(other));
            IntersectWith((UARange)other);
        }

#endif

        /////////////////////////////////////////////////////////////////////////
        // XML Serialization

        /// <summary>
        /// Reads XML serialization element for this instance (after the opening tag and attributes).
        /// </summary>
        /// <param name="reader">XML node reader.</param>
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            base.ReadXmlElement(reader);
            Low = reader.ReadElementContentAsDoubleWithDefault("Low", XmlNs, 0.0);
            High = reader.ReadElementContentAsDoubleWithDefault("High", XmlNs, 0.0);
        }

        /// <summary>
        /// Writes XML serialization element for this instance (after the opening tag and attributes).
        /// </summary>
        /// <param name="writer">XML node writer.</param>
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsDoubleWithDefault("Low", XmlNs, Low, 0.0);
            writer.WriteElementStringAsDoubleWithDefault("High", XmlNs, High, 0.0);
        }

        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// XML namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UARange>(this);

        /// <summary>
        /// Returns a new instance of this type filled with data from this one by deep cloning all reference instances.
        /// </summary>
        [NotNull]
        private UARange DeepClone()
        {
            return new UARange(this);
        }

        /////////////////////////////////////////////////////////////////////////
        // Type Resolver Service

#if !NETSTANDARD

        Type _UARange.GetType()
        {
            return base.GetType();
        }

#endif
    } // UARange
}
