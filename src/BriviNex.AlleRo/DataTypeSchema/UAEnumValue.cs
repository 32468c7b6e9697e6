using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// A human-readable representation of an OPC UA enumeration.
    /// </summary>
    [Serializable]
    [Description("A human-readable representation of an OPC UA enumeration.")]
    [Designable(true)]
    [DisplayName("OPC UA Enum Value")]
    [Guid("D0C17637-ED2E-40B0-853E-1DEA81EE7CAE")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAEnumValue))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAEnumValue : Info, ComTypes._UAEnumValue
    {
        #region Public properties
        /// <summary>
        /// The integer representation of an enumeration. A decimal.
        /// </summary>
        /// <exception cref="T:System.OverflowException"><paramref name="value"/> is out of legal range.</exception>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The integer representation of an enumeration. A decimal.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Decimal Value")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public decimal DecimalValue
        {
            // Every long fits in a decimal, so this cast never actually overflows; checked only
            // matters on the setter side.
            get { return checked((decimal) Value); }
            // Fractional parts are truncated toward zero (2.7 becomes 2). Values outside the long
            // range throw OverflowException.
            set { Value = checked((long) value); }
        }

        /// <summary>
        /// A localized description of the enumeration value.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        [Description("A localized description of the enumeration value.")]
        [DefaultValue("")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string Description
        {
            get { return _description; }
            // Null is rejected so _description is never null; GetHashCode calls GetHashCode on it
            // without checking.
            set { _description = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// A human-readable representation of the value of the enumeration.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        [Description("A human-readable representation of the value of the enumeration.")]
        [DefaultValue("")]
        [DisplayName("Display Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// The integer representation of an enumeration. A 32-bit signed integer.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException">The value of the underlying <see cref="P:BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumValue.Value"/> is out of the range of the <b>Int32</b> data type.</exception>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The integer representation of an enumeration. A 32-bit signed integer.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Int32 Value")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public int Int32Value
        {
            get
            {
                // The range is checked explicitly rather than with a checked cast, so the caller
                // gets InvalidOperationException with an error ID instead of OverflowException.
                // For example, 3000000000 is greater than int.MaxValue (2147483647) and throws.
                if (Value < int.MinValue || Value > int.MaxValue)
                {
                    var exception = new InvalidOperationException();
                    exception.SetErrorId("BriviNex.{B26090A2}");
                    throw exception;
                }

                return (int) Value;
            }

            // Every int fits in a long, so this setter always succeeds.
            set { Value = value; }
        }

        /// <summary>
        /// The integer representation of an enumeration.
        /// </summary>
        [Description("The integer representation of an enumeration.")]
        [DefaultValue(0)]
        [DisplayName("Value")]
        [PropertyBehavior(true)]
        public long Value { get; set; }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _displayName;
        #endregion

        #region Constructors and destructor

        /// <summary>
        /// Initializes a new object.
        /// </summary>
        public UAEnumValue()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new object with specified initial values.
        /// </summary>
        /// <param name="value">The initial value of the <see cref="P:BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumValue.Value" /> property.</param>
        public UAEnumValue(long value)
        {
            // The string fields are set directly rather than through the setters. They start empty
            // so that the non-null invariant holds from the start.
            _description = "";
            _displayName = "";
            Value = value;
        }

        /// <summary>
        /// Initializes a new object and copies its data from given object.
        /// </summary>
        /// <param name="enumValue">The other instance.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="enumValue"/> is null.</exception>
        public UAEnumValue([NotNull] UAEnumValue enumValue)
        {
            Always.RequiresNotNull(enumValue, nameof(enumValue));

            // The source's getters return its backing fields, which are never null, so the values
            // copy without a check.
            _description = enumValue.Description;
            _displayName = enumValue.DisplayName;
            Value = enumValue.Value;
        }

        /// <summary>
        /// Initializes a new object from serialization information.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        protected UAEnumValue([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys read here must match the literals written in GetObjectData.
            _description = info.GetStringNotNull(nameof(Description));
            _displayName = info.GetStringNotNull(nameof(DisplayName));
            Value = info.GetInt64(nameof(Value));
        }

        #endregion

        #region Public operators
        /// <summary>
        /// Compares two objects for equality, performing an equality comparison on their values.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if (<paramref name="left"/> equals <paramref name="right"/>).
        /// False otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAEnumValue left, [CanBeNull] UAEnumValue right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, without
            // calling the typed overload.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two objects for inequality, performing an equality comparison on their values.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// True if (<paramref name="left"/> does not equal <paramref name="right"/>).
        /// False otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAEnumValue left, [CanBeNull] UAEnumValue right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Public overridden methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param><exception cref="T:System.NullReferenceException">The <paramref name="obj"/> parameter is null.</exception><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type matching means a UAEnumValue is never equal to a UAEnumField with the
            // same values.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEnumValue) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification="OPC property of particular type matches the established name.")]
        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 before XOR, so swapping Description and DisplayName
                // changes the hash. Unchecked allows the products to wrap around.
                return ((base.GetHashCode() * 397
                    ^ _description.GetHashCode()) * 397
                    ^ _displayName.GetHashCode()) * 397
                    ^ Value.GetHashCode();
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="info"/> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Each key must match the nameof key the deserialization constructor reads back.
            info.AddValue("Description", Description);
            info.AddValue("DisplayName", DisplayName);
            info.AddValue("Value", Value);
        }

        #endregion

        #region Explicit interface implementation for ComTypes._UAEnumValue
	
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumValue.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumValue.Description
        {
            get { return _description; }
            // COM callers get leniency: null becomes an empty string instead of throwing, as the
            // public setter would.
            set { _description = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEnumValue.DisplayName
        {
            get { return _displayName; }
            set { _displayName = value ?? ""; }
        }

        Type ComTypes._UAEnumValue.GetType()
        {
            return GetType();
        }
	
        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param><exception cref="T:System.NullReferenceException">The <paramref name="other"/> parameter is null.</exception>
        protected bool Equals([NotNull] UAEnumValue other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Strings are compared with ordinal, case-sensitive equality. Value is compared as a
            // long, so DecimalValue and Int32Value take no part in equality.
            return base.Equals(other)
                && _description == other._description
                && _displayName == other._displayName
                && Value == other.Value;
        }

        /// <summary>
        /// Reads contents of the object's XML element.
        /// </summary>
        /// <param name="reader">The read.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // Elements are read in the order they are written: Description, DisplayName, then
            // Value. Any element left out by the writer because it held its default comes back as
            // that default.
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, "");
            DisplayName = reader.ReadElementContentAsStringWithDefault("DisplayName", XmlNs, "");
            Value = reader.ReadElementContentAsLongWithDefault("Value", XmlNs, 0);
        }

        /// <summary>
        /// Writes contents of the object as XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // A value equal to its default ("" or 0) is not written, which keeps the XML small;
            // the reader restores the same defaults.
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, "");
            writer.WriteElementStringWithDefault("DisplayName", XmlNs, DisplayName, "");
            writer.WriteElementStringAsLongWithDefault("Value", XmlNs, Value, 0);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// XML namepace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [SuppressMessage("Gendarme.Rules.Design.Generic", "AvoidReferringToGenericInstanceOfSpecificTypeRule", Justification="Intentional, in this case.")]
            get { return this.DataContractStaticNamespace<UAEnumValue>(); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Performs a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Deep copy clone of this instance.
        /// </returns>
        [NotNull]
        private UAEnumValue DeepClone()
        {
            return new UAEnumValue(this);
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// The invariant.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="To avoid false positives in Code Analysis.")]
        [SuppressMessage("Microsoft.Usage", "CA1811:AvoidUncalledPrivateCode", Justification="Invoked from contracts only.")]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
