using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /******************************/
    /*** Class - COM visibility ***/
    /******************************/

    /// <summary>
    /// Provides the metadata for a field of a custom structure data type.
    /// </summary>
    /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item></uaoutline>
 // ReSharper disable once InconsistentNaming
    [Serializable]
    [Description("Provides the metadata for a field of a custom structure data type.")]
    [Designable(true)]
    [DisplayName("OPC UA Structure Field Info")]
    [ComVisible(true), ComDefaultInterface(typeof(_UAStructureFieldInfo))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ADB4B86E-77F6-43D3-961C-5AA6FAC45C7B")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAStructureFieldInfo : Object2, _UAStructureFieldInfo, ISerializable
    {
        ////////////////////////////
        /*** Instance constructors ***/
        ////////////////////////////

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAStructureFieldInfo()
        {
        }

        /// <summary>
        /// Constructor that initializes the instance with multiple parameters.
        /// </summary>
        /// <param name="name">A name for the field that is unique within a structure.</param>
        /// <param name="description">A localized description for the field.</param>
        /// <param name="dataTypeInfo">The data type info for the field.</param>
        /// <param name="valueRank">The value rank for the field.</param>
        /// <param name="arrayDimensions">The array dimensions.</param>
        /// <param name="maximumStringLength">Specifies the maximum supported length for String or ByteString data types. The value 0 means that the field has no particular
        /// maximum length.</param>
        /// <param name="isOptional">The value <c>true</c> if the structure field is optional.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumStringLength"/> is invalid - cannot be converted to a 32-bit unsigned integer (i.e. it must be a non-negative integer that fits into 32 bits).</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAStructureFieldInfo(
            [NotNull] string name,
            [NotNull] string description,
            [NotNull] UADataTypeInfo dataTypeInfo,
            int valueRank,
            [NotNull] long[] arrayDimensions,
            [ValueLimits(UInt32.MinValue, UInt32.MaxValue)] long maximumStringLength,
            bool isOptional
            )
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(description, nameof(description));
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            // A value rank of -1 or 1 and above is accepted; 0 and -2 or lower are rejected here
            // and by the ValueRank setter alike.
            Always.Requires((valueRank == -1) || (valueRank >= 1), "The value rank is invalid.");
            Always.RequiresNotNull(arrayDimensions, nameof(arrayDimensions));
            // The limit is a 32-bit unsigned range held in a long, so 0 to 4294967295 is valid and
            // the long can carry every value.
            Always.Requires<ArgumentOutOfRangeException>((maximumStringLength >= 0) && (maximumStringLength <= UInt32.MaxValue), nameof(maximumStringLength));

            // The array is stored as passed, so later changes to the caller's array show through
            // this instance.
            _arrayDimensions = arrayDimensions;
            _dataTypeInfo = dataTypeInfo;
            _description = description;
            IsOptional = isOptional;
            _maximumStringLength = maximumStringLength;
            _name = name;
            _valueRank = valueRank;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private UAStructureFieldInfo([NotNull] SerializationInfo info, StreamingContext context)
        {
            _arrayDimensions = info.GetObjectNotNull<long[]>("ArrayDimensions");
            _dataTypeInfo = info.GetObjectNotNull<UADataTypeInfo>("DataTypeInfo");
            _description = info.GetStringNotNull("Description");
            IsOptional = info.GetBoolean("IsOptional");
            // These assignments go through the property setters, so out-of-range values in the
            // stream throw instead of being stored silently.
            MaximumStringLength = info.GetInt64("MaximumStringLength");
            _name = info.GetStringNotNull("Name");
            ValueRank = info.GetInt32("ValueRank");
        }

        /////////////////////////
        /*** Class operators ***/
        /////////////////////////

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAStructureFieldInfo left, [CanBeNull] UAStructureFieldInfo right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAStructureFieldInfo left, [CanBeNull] UAStructureFieldInfo right)
        {
            return !Equals(left, right);
        }

        ///////////////////////////////////////////////////////////////////
        /*** Instance properties - BriviNex.EasyOpcForUA-specific Object ***/
        ///////////////////////////////////////////////////////////////////

        /// <summary>
        /// Specifies the maximum supported length of each dimension.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>ArrayDimensions Property</item></uaoutline>
        [Description("Specifies the maximum supported length of each dimension.")]
        [DisplayName("Array Dimensions")]
        [NotNull]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public long[] ArrayDimensions
        {
            get => _arrayDimensions;
            set => _arrayDimensions = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// The data type info for the field.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>DataTypeInfo Property</item></uaoutline>
        [Description("The data type info for the field.")]
        [DisplayName("Data Type Info")]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public UADataTypeInfo DataTypeInfo
        {
            get => _dataTypeInfo;
            set => _dataTypeInfo = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types. A decimal.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>DecimalMaximumStringLength Property</item></uaoutline>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Specifies the maximum supported length for String or ByteString data types. A decimal.")]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Decimal Maximum String Length")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        [ValueLimits(UInt32.MinValue, UInt32.MaxValue)]
        public decimal DecimalMaximumStringLength
        {
            // Decimal form for clients that cannot pass a 64-bit integer; it converts implicitly
            // from the long.
            get => MaximumStringLength;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= UInt32.MaxValue, nameof(value));
                // The range check runs before the cast, so the conversion to long cannot overflow,
                // though any fraction is dropped, e.g. 12.7 is stored as 12.
                _maximumStringLength = (long)value;
            }
        }

        /// <summary>
        /// A localized description of the field.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>Description Property</item></uaoutline>
        [Description("A localized description of the field.")]
        [DefaultValue("")]
        [DisplayName("Description")]
        [NotNull]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public string Description
        {
            get => _description;
            set => _description = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>Int32MaximumStringLength Property</item></uaoutline>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.")]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Int32 Maximum String Length")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        [PropertyBehavior(true)]
        [ValueLimits(0, Int32.MaxValue)]
        public int Int32MaximumStringLength
        {
            get
            {
                // The stored limit may reach 4294967295, past Int32.MaxValue, so reading it as an
                // int throws rather than wrapping to a negative.
                if (_maximumStringLength > Int32.MaxValue)
                    throw new InvalidOperationException().SetErrorId("BriviNex.{F573B707}");
                return (int)_maximumStringLength;
            }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Any non-negative int fits inside the unsigned 32-bit range, so no upper check is
                // needed.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _maximumStringLength = value;
            }
        }

        /// <summary>
        /// The field indicates if a data type field in a structure is optional.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>IsOptional Property</item></uaoutline>
        [Description("The field indicates if a data type field in a structure is optional.")]
        [DefaultValue(false)]
        [DisplayName("Is Optional")]
        [PropertyBehavior(true)]
        public bool IsOptional { get; set; }

        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>MaximumStringLength Property</item></uaoutline>
        [Description("Specifies the maximum supported length for String or ByteString data types.")]
        [DefaultValue(0)]
        [DisplayName("Maximum String Length")]
        [PropertyBehavior(true)]
        [ValueLimits(UInt32.MinValue, UInt32.MaxValue)]
        public long MaximumStringLength
        {
            get => _maximumStringLength;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= UInt32.MaxValue, nameof(value));
                _maximumStringLength = value;
            }
        }

        /// <summary>
        /// A name for the field that is unique within the structure type info.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>Name Property</item></uaoutline>
        [Description("A name for the field that is unique within the structure type info.")]
        [DefaultValue("")]
        [DisplayName("Name")]
        [NotNull]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public string Name
        {
            get => _name;
            set => _name = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// The value rank for the field.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UAStructureFieldInfo Class</item><item>ValueRank Property</item></uaoutline>
        [Description("The value rank for the field.")]
        [DefaultValue(-1)]
        [DisplayName("Value Rank")]
        [PropertyBehavior(true)]
        public int ValueRank
        {
            [JetBrains.Annotations.Pure]
            get => _valueRank;
            set
            {
                Always.Requires((value == -1) || (value >= 1), "The value rank is invalid.");
                _valueRank = value;
            }
        }

        /////////////////////////////////////////////////////////////////////////
        /*** Instance methods - overriden from System.Object or its clients  ***/
        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current
        /// <see cref="T:System.Object" />.</param>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (!(obj is UAStructureFieldInfo other)) return false;

            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Only the data type info and name feed the hash; both are part of equality, so equal
            // fields always hash equally.
            unchecked
            {
                var hashCode = 0;
                hashCode = (hashCode * 397) ^ _dataTypeInfo.GetHashCode();
                hashCode = (hashCode * 397) ^ _name.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object. Not all objects support this method.
        /// When not supported, an empty string is returned.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        ///////////////////////////////////////////////////
        /*** Instance methods - ISerializable interface **/
        ///////////////////////////////////////////////////

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // add our properties
            info.AddValue("ArrayDimensions", ArrayDimensions);
            info.AddValue("DataTypeInfo", DataTypeInfo);
            info.AddValue("Description", Description);
            info.AddValue("MaximumStringLength", MaximumStringLength);
            info.AddValue("Name", Name);
            info.AddValue("IsOptional", IsOptional);
            info.AddValue("ValueRank", ValueRank);
        }

        //////////////////////////////////////////////////////////////////////////
        /*** Instance methods - nonpublic and explicitly implemented interface ***/
        //////////////////////////////////////////////////////////////////////////

        #region _UAStructureFieldInfo Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAStructureFieldInfo.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _UAStructureFieldInfo.ArrayDimensions
        {
            // COM receives the dimensions boxed in an object array, since it cannot take a long
            // array directly.
            get => _arrayDimensions.Cast<object>().ToArray();
            // Each element must be non-null and convertible to Int64; a null element or an
            // unconvertible value throws before anything is assigned.
            set => _arrayDimensions = Always.PassThroughAllNonNull(value).Select(Convert.ToInt64).ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAStructureFieldInfo.Description
        {
            // The properties never return null, so the coalescing is only a fallback for the COM
            // view.
            get => Description ?? "";
            set => Description = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAStructureFieldInfo.Name
        {
            get => Name ?? "";
            set => Name = value;
        }

        /// <summary>
        /// Decimal input for COM clients; each value is converted with Convert.ToInt64, which
        /// rounds fractions and throws on values outside the long range.
        /// </summary>
        void _UAStructureFieldInfo.SetDecimalArrayDimensions(ref decimal[] value)
        {
            Always.RequiresNotNull(value, nameof(value));

            ArrayDimensions = value.Select(Convert.ToInt64).ToArray();
        }

        Type _UAStructureFieldInfo.GetType()
        {
            return base.GetType();
        }

        #endregion

        private bool Equals([NotNull] UAStructureFieldInfo other)
        {
            // Array dimensions are compared element by element, so two distinct arrays holding the
            // same values count as equal.
            return
                _arrayDimensions.SequenceEqual(other._arrayDimensions) &&
                _dataTypeInfo.Equals(other._dataTypeInfo) &&
                string.Equals(_description, other._description) &&
                _maximumStringLength == other._maximumStringLength &&
                string.Equals(_name, other._name) &&
                _valueRank == other._valueRank &&
                IsOptional == other.IsOptional;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /////////////////////////
        /*** Instance fields ***/
        /////////////////////////

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long[] _arrayDimensions = Array.Empty<long>();
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UADataTypeInfo _dataTypeInfo = UADataTypeInfo.Void;
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _maximumStringLength;
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _valueRank = -1;

        ////////////////////////
        /*** Design support ***/
        ////////////////////////

        private void ResetArrayDimensions()
        {
            // Resetting restores the empty array the field starts with, which
            // ShouldSerializeArrayDimensions treats as nothing to persist.
            ArrayDimensions = Array.Empty<long>();
        }

        private bool ShouldSerializeArrayDimensions()
        {
            return ArrayDimensions.Length != 0;
        }

        private void ResetDataTypeInfo()
        {
            DataTypeInfo = UADataTypeInfo.Void;
        }

        private bool ShouldSerializeDataTypeInfo()
        {
            return DataTypeInfo != UADataTypeInfo.Void;
        }
    }
}
