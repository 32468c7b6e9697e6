using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Implementation;

namespace BriviNex.EasyOpc.UA.PubSub
{
    #region Public Classes

    /// <summary>
    /// A unique identifier for a publisher within a message oriented middleware.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAPublisherId))]
    [ComVisible(true)]
    [Description("A unique identifier for a publisher within a message oriented middleware.")]
    [Designable]
    [DisplayName("OPC UA Publisher Id")]
    [Guid("E4ECD2E2-4E6A-4158-8FA1-4E9C6DAB5318")]
    [TypeConverter(typeof(UAPublisherIdConverter))]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.Internal.PubSub.UAPublisherIdControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAPublisherId : Info, _UAPublisherId, IComparable<UAPublisherId>
    {
        #region Constructors and destructor

        /// <summary>
        /// Default constructor. Initializes <see cref="PublisherIdType"/> to <see cref="UAPublisherIdType.None"/>.
        /// </summary>
        public UAPublisherId()
        {
        }

        /// <summary>
        /// Initializes an instance of the class using a string identifier.
        /// </summary>
        public UAPublisherId([NotNull] string stringIdentifier)
        {
            Always.RequiresNotNull(stringIdentifier, nameof(stringIdentifier));
            // An empty string is rejected, because in relaxed mode it stands for the null
            // publisher Id.
            Always.Requires(!string.IsNullOrEmpty(stringIdentifier), nameof(stringIdentifier));

            // (No need to check for invalid characters - any string is a valid identifier)
            _internalValue = stringIdentifier;
        }

        /// <summary>
        /// Initializes an instance of the class by using another instance.
        /// </summary>
        public UAPublisherId([NotNull] UAPublisherId publisherId)
            : base(Always.PassThroughNonNull(publisherId, nameof(publisherId)))
        {
            // The base constructor has already received the same argument through
            // PassThroughNonNull. The field is copied by reference, which is sufficient because
            // every stored type is either a boxed primitive or an immutable string.
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            _internalValue = publisherId._internalValue;
        }

        /// <summary>
        /// Initializes an instance of the class using the specified and value.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        [Throws(typeof(OverflowException))]
        public UAPublisherId(UAPublisherIdType publisherIdType, [CanBeNull] object identifier)
        {
            SetIdentifier(publisherIdType, identifier);
        }

        #endregion

        #region Properties

        #region Null

        /// <summary>
        /// Creates a null publisher Id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAPublisherId Null => new UAPublisherId();

        #endregion

        #endregion

        #region Operators

        /// <summary>
        /// The inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The less than operator.
        /// </summary>
        public static bool operator <([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return Comparer<UAPublisherId>.Default.Compare(left, right) < 0;
        }

        /// <summary>
        /// The less than or equal to operator.
        /// </summary>
        public static bool operator <=([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return Comparer<UAPublisherId>.Default.Compare(left, right) <= 0;
        }

        /// <summary>
        /// The equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// The greater than operator.
        /// </summary>
        public static bool operator >([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return Comparer<UAPublisherId>.Default.Compare(left, right) > 0;
        }

        /// <summary>
        /// The greater than or equal to operator.
        /// </summary>
        public static bool operator >=([CanBeNull] UAPublisherId left, [CanBeNull] UAPublisherId right)
        {
            return Comparer<UAPublisherId>.Default.Compare(left, right) >= 0;
        }

        #endregion

        #region Private and Internal Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _internalValue;

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Creates a publisher Id of byte type.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId CreateByte(byte byteIdentifier)
        {
            // Zero is reserved for the null publisher Id, so a byte identifier must be 1..255.
            Always.Requires(byteIdentifier != 0, nameof(byteIdentifier));
            return new UAPublisherId(UAPublisherIdType.Byte, byteIdentifier);
        }

        /// <summary>
        /// Creates a publisher Id of string type.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId CreateString([NotNull] string stringIdentifier)
        {
            Always.Requires(!string.IsNullOrEmpty(stringIdentifier), nameof(stringIdentifier));
            return new UAPublisherId(UAPublisherIdType.String, stringIdentifier);
        }

        /// <summary>
        /// Creates a publisher Id of UInt16 type, also known as "ushort".
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [NotNull]
        public static UAPublisherId CreateUInt16([ValueLimits(1, UInt16.MaxValue)] int uint16Identifier)
        {
            // The identifier is passed in as int because UInt16 is not CLS-compliant. The range
            // check keeps the value within 1..65535 so that the later conversion succeeds.
            Always.Requires<ArgumentOutOfRangeException>(
                (uint16Identifier >= 1) && (uint16Identifier <= UInt16.MaxValue), nameof(uint16Identifier));
            return new UAPublisherId(UAPublisherIdType.UInt16, uint16Identifier);
        }

        /// <summary>
        /// Creates a publisher Id of UInt32 type, also known as "uint" and "unsigned int".
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [NotNull]
        public static UAPublisherId CreateUInt32([ValueLimits(1, UInt32.MaxValue)] long uint32Identifier)
        {
            Always.Requires<ArgumentOutOfRangeException>(
                (uint32Identifier >= 1) && (uint32Identifier <= UInt32.MaxValue), nameof(uint32Identifier));
            return new UAPublisherId(UAPublisherIdType.UInt32, uint32Identifier);
        }

        /// <summary>
        /// Creates a publisher Id of UInt64 type, also known as "ulong" and "unsigned long".
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [NotNull]
        public static UAPublisherId CreateUInt64([ValueLimits(1, UInt64.MaxValue)] decimal uint64Identifier)
        {
            // The identifier is passed in as decimal because UInt64 is not CLS-compliant. The
            // factory relies on Convert.ToUInt64 in GetInternalValue, which rounds a fractional
            // value instead of rejecting it.
            Always.Requires<ArgumentOutOfRangeException>(
                (uint64Identifier >= 1) && (uint64Identifier <= UInt64.MaxValue), nameof(uint64Identifier));
            return new UAPublisherId(UAPublisherIdType.UInt64, uint64Identifier);
        }

        /// <summary>
        /// Returns an instance based on a specified external value.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId FromExternalValue([CanBeNull] object externalValue)
        {
            // This overload validates in strict mode before forwarding, so a relaxed null such as
            // 0 or "" is rejected here even though the forwarded overload would accept it.
            Always.Requires(IsValidExternalValue(externalValue), nameof(externalValue));
            return FromExternalValue(externalValue, false);
        }

        /// <summary>
        /// Returns an instance based on a specified external value.
        /// The number of allowed forms of the "external value" can be increased, see the description
        /// of the "relaxed" parameter.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId FromExternalValue([CanBeNull] object externalValue, bool relaxed)
        {
            Always.Requires(IsValidExternalValue(externalValue, relaxed), nameof(externalValue));

            // When the value is null-like, the method returns a fresh null instance instead of
            // assigning it. The ExternalValue setter uses the non-relaxed check, so it would
            // reject a relaxed null such as 0 or "".
            if (IsNullExternalValue(externalValue, relaxed))
                return Null;

            return new UAPublisherId {ExternalValue = externalValue};
        }

        /// <summary>
        /// Returns an instance based on a specified internal value.
        /// </summary>
        [CLSCompliant(false)]
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId FromInternalValue([CanBeNull] object internalValue)
        {
            Always.Requires(IsValidInternalValue(internalValue), nameof(internalValue));
            return FromInternalValue(internalValue, false);
        }

        /// <summary>
        /// Returns an instance based on a specified internal value.
        /// The number of allowed forms of the "internal value" can be increased, see the description
        /// of the "relaxed" parameter.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        [NotNull]
        public static UAPublisherId FromInternalValue([CanBeNull] object internalValue, bool relaxed)
        {
            Always.Requires(IsValidInternalValue(internalValue, relaxed), nameof(internalValue));

            // When the value is null-like, the method returns a fresh null instance, because the
            // InternalValue setter would reject a relaxed null such as a numeric 0.
            if (IsNullInternalValue(internalValue, relaxed))
                return Null;

            return new UAPublisherId {InternalValue = internalValue};
        }

        /// <summary>
        /// Determines whether an internal value is of one of the types that holds a numeric publisher Id
        /// identifier.
        /// </summary>
        [CLSCompliant(false)]
        [MustUseReturnValue]
        [Pure]
        public static bool IsNumericInternalValue([CanBeNull] object value)
        {
            return value is byte || value is UInt16 || value is UInt32 || value is UInt64;
        }

        /// <summary>
        /// Determines whether a specified value is valid as an external value for the publisher Id identifier.
        /// </summary>
        [Pure]
        [MustUseReturnValue]
        public static bool IsValidExternalValue([CanBeNull] object value)
        {
            return IsValidExternalValue(value, false);
        }

        /// <summary>
        /// Determines whether a specified value is valid as an external value for the publisher Id identifier.
        /// </summary>
        /// <remarks>
        /// Parameter "relaxed" increases the number of value that returns true from this method from
        /// "only those that are valid in the current implementation" to "those that are
        /// required by the EasyOPC specification".
        /// </remarks>
        [MustUseReturnValue]
        [Pure]
        public static bool IsValidExternalValue([CanBeNull] object value, bool relaxed)
        {
            if (IsNullExternalValue(value, relaxed))
                return true;

            // Each external type has its own range matching the internal type it will become. Zero
            // is excluded, because in relaxed mode zero means the null publisher Id. For example,
            // a long 4294967296 is rejected, since it would overflow UInt32.
            if (value is byte byteValue && byteValue != 0)
                return true;
            else if (value is int intValue && intValue >= 1 && intValue <= 65535)
                return true;
            else if (value is long longValue && longValue >= 1 && longValue <= 4294967295L)
                return true;
            else if (value is decimal decimalValue && decimalValue >= 1 && decimalValue <= UInt64.MaxValue &&
                    decimalValue == Math.Floor(decimalValue))
                return true;
            else if (value is string stringValue)
                return !string.IsNullOrEmpty(stringValue);
            else
                return false; // Unsupported external type
        }

        /// <summary>
        /// Determines whether a specified value is valid as the internal value.
        /// </summary>
        [CLSCompliant(false)]
        [MustUseReturnValue]
        [Pure]
        public static bool IsValidInternalValue([CanBeNull] object value)
        {
            return IsValidInternalValue(value, false);
        }

        /// <summary>
        /// Determines whether a specified value is valid as an internal value for the publisher Id identifier.
        /// </summary>
        /// <remarks>
        /// Parameter "relaxed" increases the number of value that returns true from this method from
        /// "only those that are valid in the current implementation" to "those that are
        /// required by the EasyOPC specification".
        /// </remarks>
        [MustUseReturnValue]
        [Pure]
        public static bool IsValidInternalValue([CanBeNull] object value, bool relaxed)
        {
            if (IsNullInternalValue(value, relaxed))
                return true;

            // The value is widened to decimal so that a zero of any of the four unsigned types is
            // detected with one comparison.
            if (IsNumericInternalValue(value) && Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0)
                return true;
            else if (value is string stringValue)
                return !string.IsNullOrEmpty(stringValue);
            else
                return false; // Unsupported internal type
        }

        /// <summary>
        /// Converts the passed value to the corresponding publisher Id.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(OverflowException))]
        public static UAPublisherId Parse([NotNull] string value, bool ignoreCase)
        {
            Always.RequiresNotNull(value, nameof(value));
            // Parsing goes through the strict FromInternalValue, so a parsed zero or empty
            // identifier is rejected rather than becoming null.
            return FromInternalValue(UAPubSubUtilities.ParseInternalPublisherId(value, ignoreCase));
        }

        /// <summary>
        /// Determines whether a specified value is a representation of the null publisher Id.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsNullExternalValue([CanBeNull] object value, bool relaxed)
        {
            if (value == null)
                return true;

            // Only relaxed mode treats a zero number or an empty string as null. Without it, a
            // zero or empty value is simply not null, and the validity checks then reject it.
            if (relaxed)
            {
                if (value is byte byteValue && byteValue == 0)
                    return true;
                else if (value is int intValue && intValue == 0)
                    return true;
                else if (value is long longValue && longValue == 0)
                    return true;
                else if (value is decimal decimalValue && decimalValue == 0)
                    return true;
                else if (value is string stringValue && string.IsNullOrEmpty(stringValue))
                    return true;

                return false;
            }

            return false;
        }

        /// <summary>
        /// Determines whether a specified value is a representation of the null publisher Id.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsNullInternalValue([CanBeNull] object value, bool relaxed)
        {
            if (value == null)
                return true;

            // A numeric zero counts as null only in relaxed mode. An empty string, likewise,
            // counts as null only in relaxed mode.
            if (relaxed && IsNumericInternalValue(value) && Convert.ToDecimal(value, CultureInfo.InvariantCulture) == 0)
                return true;

            if (relaxed && value is string stringValue && string.IsNullOrEmpty(stringValue))
                return true;

            return false;
        }

        #endregion

        #region Public Instance Properties

        #region General
        /// <summary>
        /// External value of the publisher Id identifier.
        /// </summary>
        /// <remarks>
        /// Represented as the managed .NET environment uses it.
        /// </remarks>
        [Category("Advanced")]
        [DefaultValue(null)]
        [Description("External value of the publisher Id identifier.")]
        [DisplayName("External Value")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public object ExternalValue
        {
            get
            {
                object value;
                value = _internalValue;
                if (value != null)
                {
                    // Each internal type maps to one wider signed or CLS-friendly type: byte stays
                    // byte, UInt16 becomes int, UInt32 becomes long and UInt64 becomes decimal.
                    // The setter reverses this mapping exactly, so the property round-trips. For
                    // example, UInt16 65535 comes back as int 65535.
                    if (value is byte byteValue)
                        return byteValue;
                    else if (value is UInt16 ushortValue)
                        return (int)ushortValue;
                    else if (value is UInt32 uintValue)
                        return (long)uintValue;
                    else if (value is UInt64 ulongValue)
                        return (decimal)ulongValue;
                    else if (value is string stringValue)
                        return stringValue;
                    else
                    {
                        return null;
                    }
                }
                else
                    return null;
            }

            set
            {
                // Validation comes first, so the narrowing casts below cannot overflow. An int is
                // already limited to 1..65535 and a long to 1..4294967295, and a decimal must be a
                // whole number no greater than UInt64.MaxValue.
                Always.Requires(IsValidExternalValue(value), nameof(value));

                object storedValue;
                if (value != null)
                {
                    // Optimization: storing those types that do not require range checks directly
                    // as internal, so that we could do without range checks when those types
                    // are given (as opposed to using SetInternalValue())
                    if (value is byte byteValue)
                        storedValue = byteValue;
                    else if (value is int intValue)
                        storedValue = (UInt16)intValue;
                    else if (value is long longValue)
                        storedValue = (UInt32)longValue;
                    else if (value is decimal decimalValue)
                        storedValue = (UInt64)decimalValue;
                    else if (value is string stringValue)
                        storedValue = stringValue;
                    else
                    {
                        // This branch cannot be reached after the validation above. It only keeps
                        // storedValue definitely assigned.
                        storedValue = null;
                    }
                }
                else
                    storedValue = null;
                _internalValue = storedValue;
            }
        }

        /// <summary>
        /// Internal value of the publisher Id identifier.
        /// </summary>
        /// <remarks>
        /// Represented as a size-efficient .NET type.
        /// </remarks>
        [Category("Advanced")]
        [CLSCompliant(false)]
        [DefaultValue(null)]
        [Description("Internal value of the publisher Id identifier.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Internal Value")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public object InternalValue
        {
            get => _internalValue;

            set
            {
                // The non-relaxed check is used here. Null is accepted, but a numeric zero or an
                // empty string is rejected, so the field is either null or a non-zero number or
                // non-empty string.
                Always.Requires(IsValidInternalValue(value), nameof(value));
                _internalValue = value;
            }
        }

        #endregion

        #region Classification

        /// <summary>
        /// Determines whether the publisher Id is a null publisher Id.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the publisher Id is a null publisher Id.")]
        [DisplayName("Is Null")]
        [IsValueEvident(true)]
        public bool IsNull => _internalValue == null;

        /// <summary>
        /// Determines whether the publisher Id is of one of the numeric publisher Id types.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the publisher Id is of one of the numeric publisher Id types.")]
        [DisplayName("Is Numeric Type")]
        [IsValueEvident(true)]
        public bool IsNumericType => ((PublisherIdType == UAPublisherIdType.Byte) ||
            (PublisherIdType == UAPublisherIdType.UInt16) ||
            (PublisherIdType == UAPublisherIdType.UInt32) ||
            (PublisherIdType == UAPublisherIdType.UInt64));

        #endregion

        #region General
        /// <summary>
        /// Publisher Id numeric value represented using the <see cref="Decimal"/> type.
        /// </summary>
        /// <remarks>
        /// If the publisher Id is not numeric, returns 0.
        /// </remarks>
        [Category("General")]
        [DefaultValue(0)]
        [Description("Publisher Id numeric value represented using the Decimal type.")]
        [DisplayName("Numeric Identifier")]
        [IsValueEvident(true)]
        public decimal NumericIdentifier
        {
            get
            {
                // A string or null publisher Id yields 0, which is never a valid numeric
                // identifier, so 0 here means the publisher Id is not numeric.
                if (!IsNumericInternalValue(_internalValue))
                    return 0;
                else
                    return Convert.ToDecimal(_internalValue, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// A string representation of the publisher Id numeric value
        /// (if it exists, otherwise an empty string).
        /// </summary>
        [Category("General")]
        [CLSCompliant(false)]
        [DefaultValue(0UL)]
        [Description("A string representation of the publisher Id numeric value.")]
        [DisplayName("Numeric Identifier String")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IsValueEvident(true)]
        public string NumericIdentifierString => NumericIdentifier.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// An unsigned 64-bit representation of the publisher Id numeric value
        /// (if it exists, otherwise 0).
        /// </summary>
        [Category("General")]
        [CLSCompliant(false)]
        [DefaultValue(0UL)]
        [Description("An unsigned 64-bit representation of the publisher Id numeric value.")]
        [DisplayName("Numeric Identifier UInt64")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IsValueEvident(true)]
        public ulong NumericIdentifierUInt64 =>
            Convert.ToUInt64(NumericIdentifier, CultureInfo.InvariantCulture);

        /// <summary>
        /// The type of the publisher Id.
        /// </summary>
        [Category("General")]
        [DefaultValue(UAPublisherIdType.None)]
        [Description("The type of the publisher Id.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Publisher Id Type")]
        [IsValueEvident(true)]
        [PropertyBehavior(true)]
        public UAPublisherIdType PublisherIdType
        {
            [Pure]
            [ThrowsNothing]
            get
            {
                object internalValue;
                internalValue = _internalValue;
                if (internalValue != null)
                {
                    if (internalValue is byte)
                        return UAPublisherIdType.Byte;
                    else if (internalValue is UInt16)
                        return UAPublisherIdType.UInt16;
                    else if (internalValue is UInt32)
                        return UAPublisherIdType.UInt32;
                    else if (internalValue is UInt64)
                        return UAPublisherIdType.UInt64;
                    else if (internalValue is string)
                        return UAPublisherIdType.String;
                    else
                    {
                        return UAPublisherIdType.None;
                    }
                }
                else
                    return UAPublisherIdType.None;
            }

            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                // The check for a defined enum value makes the switch below exhaustive, so every
                // accepted value assigns the field.
                Always.Requires<InvalidEnumArgumentException>(EnumUtilities.IsDefined(value), nameof(value));

                // Setting the type the instance already has keeps its current value. Any other
                // type replaces the value with a placeholder of 1, or "1" for a string, because
                // zero and empty are not valid identifiers. For example, switching a UInt32 500 to
                // UInt64 gives 1, not 500.
                if (value == PublisherIdType)
                    return;

                switch (value)
                {
                    case UAPublisherIdType.None:
                        _internalValue = null;
                        break;
                    case UAPublisherIdType.Byte:
                        _internalValue = (byte)1;
                        break;
                    case UAPublisherIdType.UInt16:
                        _internalValue = (UInt16)1;
                        break;
                    case UAPublisherIdType.UInt32:
                        _internalValue = (UInt32)1;
                        break;
                    case UAPublisherIdType.UInt64:
                        _internalValue = (UInt64)1;
                        break;
                    case UAPublisherIdType.String:
                        _internalValue = "1";
                        break;
                }
            }
        }

        /// <summary>
        /// A string identifier of the publisher Id, if the publisher Id is of a string type.
        /// </summary>
        /// <remarks>
        /// Returns an empty string reference if the publisher Id is not a string type.
        /// </remarks>
        [Category("General")]
        [DefaultValue(null)]
        [Description("A string identifier of the publisher Id, if the publisher Id is of a string type.")]
        [DisplayName("String Identifier")]
        [IsValueEvident(true)]
        public string StringIdentifier => _internalValue as string;

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            UAPublisherId typedObj;
            typedObj = obj as UAPublisherId;
            return typedObj != null && Equals(typedObj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the boxed value, so instances equal under Equals hash alike. The
            // null publisher Id hashes to 0.
            if (_internalValue != null)
                return _internalValue.GetHashCode();
            else
                return 0;
        }

        /// <summary>
        /// Resets the publisher Id to a null publisher Id.
        /// </summary>
        public void Reset()
        {
            _internalValue = null;
        }

        /// <summary>
        /// Sets the byte identifier.
        /// </summary>
        public void SetByteIdentifier(byte byteIdentifier)
        {
            Always.Requires(byteIdentifier != 0, nameof(byteIdentifier));
            _internalValue = byteIdentifier;
        }

        /// <summary>
        /// Sets the external value of the publisher Id identifier.
        /// </summary>
        [Browsable(false)]
        [Description("Sets the external value of the publisher Id identifier.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetExternalValue(object externalValue)
        {
            Always.Requires(IsValidExternalValue(externalValue), nameof(externalValue));
            ExternalValue = externalValue;
        }

        /// <summary>
        /// Sets the value of the publisher Id identifier, using the specified publisher Id type and
        /// identifier that the type is representing.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        [Throws(typeof(OverflowException))]
        public void SetIdentifier(UAPublisherIdType publisherIdType, [CanBeNull] object identifier)
        {
            _internalValue = GetInternalValue(publisherIdType, identifier);
        }

        /// <summary>
        /// Sets the internal value of the publisher Id identifier.
        /// </summary>
        [Browsable(false)]
        [Description("Sets the internal value of the publisher Id identifier.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetInternalValue(object internalValue)
        {
            Always.Requires(IsValidInternalValue(internalValue), nameof(internalValue));
            InternalValue = internalValue;
        }

        /// <summary>
        /// Sets the string identifier.
        /// </summary>
        public void SetStringIdentifier(string stringIdentifier)
        {
            Always.Requires(!string.IsNullOrEmpty(stringIdentifier), nameof(stringIdentifier));
            // (No need to check for invalid characters - any string is a valid identifier)
            _internalValue = Always.PassThroughNonNull(stringIdentifier, nameof(stringIdentifier));
        }

        /// <summary>
        /// Sets the UInt16 identifier.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public void SetUInt16Identifier([ValueLimits(1, UInt16.MaxValue)] int uint16Identifier)
        {
            Always.Requires<ArgumentOutOfRangeException>(
                (uint16Identifier >= 1) && (uint16Identifier <= UInt16.MaxValue), nameof(uint16Identifier));
            _internalValue = (UInt16)uint16Identifier;
        }

        /// <summary>
        /// Sets the UInt32 identifier.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public void SetUInt32Identifier([ValueLimits(1, UInt32.MaxValue)] long uint32Identifier)
        {
            Always.Requires<ArgumentOutOfRangeException>(
                (uint32Identifier >= 1) && (uint32Identifier <= UInt32.MaxValue), nameof(uint32Identifier));
            _internalValue = (UInt32)uint32Identifier;
        }

        /// <summary>
        /// Sets the UInt64 identifier.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public void SetUInt64Identifier([ValueLimits(1, UInt64.MaxValue)] decimal uint64Identifier)
        {
            Always.Requires<ArgumentOutOfRangeException>(
                (uint64Identifier >= 1) && (uint64Identifier <= UInt64.MaxValue), nameof(uint64Identifier));
            _internalValue = (UInt64)uint64Identifier;
        }

        /// <summary>
        /// A <see cref="String"/> that represents the current <see cref="UAPublisherId"/> instance.
        /// </summary>
        /// <returns>
        /// A string representation of the publisher Id value.
        /// </returns>
        public override string ToString()
        {
            return UAPubSubUtilities.FormatInternalPublisherId(InternalValue);
        }

        /// <summary>
        /// Converts to a publisher Id that is always of the string type.
        /// </summary>
        public UAPublisherId ToStringPublisherId()
        {
            // The null and string cases return this same instance rather than a copy, so callers
            // must not assume the result is a new object.
            if (IsNull)
                return this;
            if (PublisherIdType == UAPublisherIdType.String)
                return this;
            // For a numeric type the invariant-culture decimal text is used. For example, UInt32
            // 42 becomes the string "42", which is never empty, so the string constructor accepts
            // it.
            return new UAPublisherId(NumericIdentifier.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the identifier formatted for a MQTT topic level
        /// </summary>
        public string ToTopicLevel()
        {
            // The null publisher Id formats as an empty topic level. Numbers use invariant-culture
            // digits, so the topic text does not depend on the current culture.
            if (IsNull)
                return "";
            if (PublisherIdType != UAPublisherIdType.String)
                return NumericIdentifier.ToString(CultureInfo.InvariantCulture);
            return StringIdentifier;
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // The clone copies the value into a new instance through the copy constructor.
            return DeepClone();
        }

        #endregion

        #region _UAPublisherId Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPublisherId.DisplayString => ToString();

        int _UAPublisherId.CompareTo(object other)
        {
            // A non-null argument of a different type throws InvalidCastException. A null argument
            // casts to null and makes the result 1.
            return CompareTo((UAPublisherId)other);
        }

        Type _UAPublisherId.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region IComparable<UAPublisherId> Members

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an "int32"
        /// that indicates whether the current instance precedes, follows, or occurs in the same
        /// position in the sort order as the other object.
        /// </summary>
        public int CompareTo([CanBeNull] UAPublisherId other)
        {
            if (other is null)
                return 1;

            // Ordering compares the type first, by the numeric order of the UAPublisherIdType
            // values, and the value only within one type. A byte 200 therefore sorts against a
            // UInt16 5 by type alone, never by magnitude.
            int typeCompareResult = Math.Sign(PublisherIdType - other.PublisherIdType);
            if (typeCompareResult != 0)
                return typeCompareResult;

            // Both sides have the same type at this point, so the unboxing casts below match the
            // stored type and cannot throw.
            switch (PublisherIdType)
            {
                case UAPublisherIdType.None:
                    return 0;
                case UAPublisherIdType.Byte:
                    return ((byte)InternalValue).CompareTo(((byte)other.InternalValue));
                case UAPublisherIdType.UInt16:
                    return ((UInt16)InternalValue).CompareTo(((UInt16)other.InternalValue));
                case UAPublisherIdType.UInt32:
                    return ((UInt32)InternalValue).CompareTo(((UInt32)other.InternalValue));
                case UAPublisherIdType.UInt64:
                    return ((UInt64)InternalValue).CompareTo(((UInt64)other.InternalValue));
                case UAPublisherIdType.String:
                    // Ordinal comparison keeps the order independent of culture and consistent
                    // with Equals, which compares the strings exactly.
                    return string.Compare(StringIdentifier, other.StringIdentifier, StringComparison.Ordinal);
                default:
                    return 0;
            }
        }

        #endregion

        #region IXmlSerializable Implementation

        /// <summary>
        /// This method is called to read the XML representation
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The type is assigned first, and that placeholder-setting assignment is then
            // overwritten by the matching identifier element. When the type element is absent or
            // None, no identifier element is read.
            PublisherIdType = reader.ReadElementContentAsEnumWithDefault(
                "PublisherIdType", XmlNs, UAPublisherIdType.None);
            switch (PublisherIdType)
            {
                default:
                    return;
                case UAPublisherIdType.Byte:
                    // The SetXxxIdentifier calls apply the same range checks as the public API.
                    // XML holding a zero or out-of-range identifier therefore throws instead of
                    // producing an invalid instance.
                    SetByteIdentifier(reader.ReadElementContentAsByte("ByteIdentifier", XmlNs));
                    break;
                case UAPublisherIdType.UInt16:
                    SetUInt16Identifier(reader.ReadElementContentAsInt("UInt16Identifier", XmlNs));
                    break;
                case UAPublisherIdType.UInt32:
                    SetUInt32Identifier(reader.ReadElementContentAsLong("UInt32Identifier", XmlNs));
                    break;
                case UAPublisherIdType.UInt64:
                    SetUInt64Identifier(reader.ReadElementContentAsDecimal("UInt64Identifier", XmlNs));
                    break;
                case UAPublisherIdType.String:
                    SetStringIdentifier(reader.ReadElementStringNonNull("StringIdentifier", XmlNs));
                    break;
            }
        }

        /// <summary>
        /// This method is called to write this object to the XML representation
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("PublisherIdType", XmlNs, PublisherIdType,
                UAPublisherIdType.None);
            switch (PublisherIdType)
            {
                default:
                    return;
                case UAPublisherIdType.Byte:
                    // These casts cannot lose data, because NumericIdentifier holds exactly the
                    // stored value, and that value lies within the range of the matching type.
                    writer.WriteElementStringAsByte("ByteIdentifier", XmlNs, (byte)NumericIdentifier);
                    break;
                case UAPublisherIdType.UInt16:
                    writer.WriteElementStringAsInt("UInt16Identifier", XmlNs, (int)NumericIdentifier);
                    break;
                case UAPublisherIdType.UInt32:
                    writer.WriteElementStringAsLong("UInt32Identifier", XmlNs, (long)NumericIdentifier);
                    break;
                case UAPublisherIdType.UInt64:
                    writer.WriteElementStringAsDecimal("UInt64Identifier", XmlNs, NumericIdentifier);
                    break;
                case UAPublisherIdType.String:
                    writer.WriteElementString("StringIdentifier", XmlNs, StringIdentifier);
                    break;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// The namespace comes from the type's data contract, so the element names read in
        /// ReadXmlElement and written in WriteXmlElement always share one namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAPublisherId>(this);

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a new object that is a deep copy of the current instance.
        /// </summary>
        [NotNull]
        private UAPublisherId DeepClone()
        {
            return new UAPublisherId(this);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        private bool Equals([NotNull] UAPublisherId other)
        {
            // Object.Equals on the boxed values compares the runtime type as well as the value, so
            // a byte 5 and a UInt16 5 are not equal. This agrees with CompareTo, which orders the
            // type first.
            return Equals(_internalValue, other._internalValue);
        }

        /// <summary>
        /// A method which can be used to check that instance invariants hold.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Gets the type of the publisher Id identifier, and returns its corresponding internal value.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        [Throws(typeof(OverflowException))]
        private static object GetInternalValue(UAPublisherIdType publisherIdType, [CanBeNull] object identifier)
        {
            object resultInternalValue;
            switch (publisherIdType)
            {
                default:
                    // Undefined enum values reach this branch and are rejected before any value is
                    // stored.
                    throw new InvalidEnumArgumentException(nameof(publisherIdType), (int)publisherIdType,
                        typeof(UAPublisherIdType)).SetErrorId("BriviNex.{20D52701}");
                case UAPublisherIdType.None:
                    resultInternalValue = null;
                    break;
                case UAPublisherIdType.Byte:
                    // The Convert methods do the range checks here. A value too large for the type
                    // throws OverflowException, and an unparsable string throws FormatException. A
                    // null identifier converts to 0, which the check below then rejects.
                    resultInternalValue = Convert.ToByte(identifier, CultureInfo.InvariantCulture);
                    break;
                case UAPublisherIdType.UInt16:
                    resultInternalValue = Convert.ToUInt16(identifier, CultureInfo.InvariantCulture);
                    break;
                case UAPublisherIdType.UInt32:
                    resultInternalValue = Convert.ToUInt32(identifier, CultureInfo.InvariantCulture);
                    break;
                case UAPublisherIdType.UInt64:
                    resultInternalValue = Convert.ToUInt64(identifier, CultureInfo.InvariantCulture);
                    break;
                case UAPublisherIdType.String:
                    // The string type requires an explicit null check, because Convert.ToString
                    // would turn null into an empty string.
                    Always.RequiresNotNull(identifier, nameof(identifier));
                    resultInternalValue = Convert.ToString(identifier, CultureInfo.InvariantCulture);
                    break;
            }

            // This final check rejects a numeric zero or an empty string, which pass the
            // conversions above, and keeps the rule that a stored value is either null or a
            // non-zero number or non-empty string.
            if (!IsValidInternalValue(resultInternalValue))
                throw new ArgumentException("The identifier value is not valid for the specified publisher Id type.",
                    nameof(identifier)).SetErrorId("BriviNex.{6FB973DE}");

            return resultInternalValue;
        }

        #endregion
    }

    #endregion
}
