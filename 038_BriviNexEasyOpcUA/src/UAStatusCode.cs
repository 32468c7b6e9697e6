#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace BriviNex.EasyOpc.UA
{
    #region using directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Runtime.Serialization.Formatters;
    using System.Security;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Security.Permissions;
    using System.Reflection;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Data;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Formatting;

    #endregion

    /// <summary>
    /// A status code that describes the result of a service or operation.
    /// </summary>
    [Serializable]
    [Guid("7E377F45-8FD7-4193-A3BD-090E04864AE5")]
    [ComDefaultInterface(typeof(ComTypes._UAStatusCode))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Description("A status code that describes the result of a service or operation.")]
    [TypeConverter(typeof(UAStatusCodeTypeConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [SecuritySafeCritical]
    [Instances(typeof(UAStatusCode))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "ISerializable non-sealed class.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class UAStatusCode: BriviNex.BaseLib.Info, ComTypes._UAStatusCode, IFormattable
    {
        // A single formatter instance is shared by all instances and every ToString overload.
        [NotNull]
        private static readonly BriviNex.EasyOpc.UA.Formatting.UAStatusCodeFormatter Formatter = new BriviNex.EasyOpc.UA.Formatting.UAStatusCodeFormatter();

        // The explicit COM member forwards to the object's own runtime type.
        Type ComTypes._UAStatusCode.GetType()
        {
            return base.GetType();
        }

        #region Private Constants

        // Bit layout of the low half: bit 7 is overflow, bits 8 and 9 are limit, bit 14 is
        // semantics changed, and bit 15 is structure changed.
        private const uint OverflowBit = 0x0080;
        private const uint LimitBits = 0x0300;
        private const uint SemanticsChangedBit = 0x4000;
        private const uint StructureChangedBit = 0x8000;

        #endregion

        #region Private Fields

        // All properties are views over this one 32-bit field, so setting one must not disturb the
        // bits of the others.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _code;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <remarks>
        /// The severity will initially be <see cref="UASeverity.GoodOrSuccess"/>, and the other properties with their default values.
        /// Note that if an instance is already <see cref="UASeverity.GoodOrSuccess"/> then it is usually better to
        /// use <see cref="UAStatusCodes.Good"/> or <see cref="UAStatusCodes.Success"/> instead.
        /// </remarks>
        public UAStatusCode()
        {
            // Starting from zero gives Good severity with all other bits clear.
            this.Code = 0;
        }

        /// <summary>
        /// Constructs a new instance with the specified severity.
        /// </summary>
        /// <param name="severity">Severity of the new instance.</param>
        public UAStatusCode(UASeverity severity)
        {
            // The code is cleared first so that only the severity bits end up set.
            this.Code = 0;

            // Set the value of a property of this instance
            this.Severity = severity;
        }

        /// <summary>
        /// Constructs a new instance copying the property values from the specified instance.
        /// </summary>
        /// <param name="statusCode">UAStatusCode instance to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAStatusCode([NotNull] UAStatusCode statusCode)
            : this(statusCode.InternalValue)
        {
            // The copy takes the whole 32-bit value, so every field and flag of the source is
            // reproduced.
            Contract.Requires<System.ArgumentNullException>(statusCode != null, "statusCode");
        }

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="internalValue">Internal Int64 representation.</param>
        /// <remarks>
        /// Use of this constructor should be limited to interoperability situations only.
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public UAStatusCode(long internalValue)
        {
            // A long carries the whole unsigned 32-bit range in a signed type. Anything outside 0
            // to UInt32.MaxValue is rejected before the cast.
            Contract.Requires<System.ArgumentOutOfRangeException>(0 <= internalValue && internalValue <= UInt32.MaxValue);
            this.Code = (uint)internalValue;
        }

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="codeBits">Code bits.</param>
        /// <param name="flagBits">Flag bits.</param>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public UAStatusCode(int codeBits, int flagBits)
        {
            Contract.Requires<System.ArgumentOutOfRangeException>(codeBits >= 0 && codeBits <= 0xFFFF, "value");
            Contract.Requires<System.ArgumentOutOfRangeException>(flagBits >= 0 && flagBits <= 0xFFFF, "value");
            // Code bits go in the upper half and flag bits in the lower half. For example,
            // (0x8034, 0x0480) gives 0x80340480.
            this.Code = ((uint)codeBits << 16) | (uint)flagBits;
        }

        internal UAStatusCode([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Contract.Requires<System.ArgumentNullException>(info != null, "info");
            // The key "Code" must match the one written in GetObjectData, or deserialization
            // fails.
            this.Code = info.GetUInt32("Code");
        }

        #endregion

        #region Equality Operators

        /// <summary>
        /// Tests two <see cref="UAStatusCode"/> instances for value equality.
        /// </summary>
        /// <param name="first">First <see cref="UAStatusCode"/> to be used in tests.</param>
        /// <param name="second">Second <see cref="UAStatusCode"/> to be used in tests.</param>
        /// <returns>
        /// true if both values are equal, false if they are not.
        /// </returns>
        public static bool operator ==([CanBeNull] UAStatusCode first, [CanBeNull] UAStatusCode second)
        {
            // If both are the same instance, return true
            if ((object)first == (object)second)
                return true;
            // If one is null, return false (because the other is not null)
            if ((((object)first == null)) || ((object)second == null))
                return false;
            // This is reached only when both operands are non-null and distinct. The object casts
            // above keep the checks from calling this operator again.
            return first.Equals(second);
        }

        /// <summary>
        /// Tests two <see cref="UAStatusCode"/> instances for non-equality.
        /// </summary>
        /// <param name="first">First <see cref="UAStatusCode"/> instance to be used in tests.</param>
        /// <param name="second">Second <see cref="UAStatusCode"/> instance to be used in tests.</param>
        /// <returns>
        /// true if both values are different, false if they are the same.
        /// </returns>
        public static bool operator !=([CanBeNull] UAStatusCode first, [CanBeNull] UAStatusCode second)
        {
            // Defined through == so that null handling is the same for both operators.
            return !(first == second);
        }

        #endregion

        #region Conversion Operators

        /// <summary>
        /// Converts <see cref="UAStatusCode"/> instance from/to compatible value.
        /// </summary>
        /// <param name="internalValue"><see cref="UAStatusCode"/> instance to convert.</param>
        /// <returns>
        /// Converted value.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        public static implicit operator UAStatusCode(long internalValue)
        {
            Contract.Requires<System.ArgumentOutOfRangeException>(0 <= internalValue && internalValue <= UInt32.MaxValue);
            Contract.Ensures(Contract.Result<UAStatusCode>() != null);

            return new UAStatusCode(internalValue);
        }

        /// <summary>
        /// Converts <see cref="UAStatusCode"/> instance from/to compatible value.
        /// </summary>
        /// <param name="severity">Value to convert.</param>
        /// <returns>
        /// Converted value.
        /// </returns>
        [NotNull]
        public static implicit operator UAStatusCode(UASeverity severity)
        {
            Contract.Ensures(Contract.Result<UAStatusCode>() != null);

            return new UAStatusCode(severity);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Constructs a new instance of <see cref="UAStatusCode"/> from the specified Int64 representation.
        /// </summary>
        /// <param name="internalValue">Int64 representation.</param>
        /// <returns>
        /// The constructed instance.
        /// </returns>
        /// <remarks>
        /// Use of this method should be limited to interoperability situations only.
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UAStatusCode FromInt64(long internalValue)
        {
            Contract.Requires<System.ArgumentOutOfRangeException>(0 <= internalValue && internalValue <= UInt32.MaxValue);
            Contract.Ensures(Contract.Result<UAStatusCode>() != null);

            return new UAStatusCode(internalValue);
        }

        /// <summary>
        /// Constructs a new instance of <see cref="UAStatusCode"/> from the specified <see cref="UASeverity"/>.
        /// </summary>
        /// <param name="severity">Value to convert.</param>
        /// <returns>
        /// The constructed instance.
        /// </returns>
        /// <remarks>
        /// Use of this method should be limited to interoperability situations only.
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UAStatusCode FromUASeverity(UASeverity severity)
        {
            Contract.Ensures(Contract.Result<UAStatusCode>() != null);

            return new UAStatusCode(severity);
        }

        #endregion

        /// <summary>
        /// Contract invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Every ToString call goes through Formatter, so it must never be null.
            Contract.Invariant(Formatter != null);
        }

        #region Public Properties

        /// <summary>
        /// The code bits of the status code.
        /// </summary>
        [DefaultValue(0)]
        [Description("The code bits of the status code.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue(0)]  // UInt16 Min
        [ValidValue(1)]  // UInt16 just above Min
        [ValidValue(2000)]  // UInt16 typical
        [ValidValue((Int32)(uint)UInt16.MaxValue)]  // UInt16 Max
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]  // Int32 just below Min
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]  // Negative
        [InvalidValue((Int32)int.MinValue, typeof(ArgumentOutOfRangeException))]  // Int32 Min
        [InvalidValue((Int32)UInt16.MaxValue + 1, typeof(ArgumentOutOfRangeException))]  // UInt16 just above Max
        [InvalidValue((Int32)int.MaxValue, typeof(ArgumentOutOfRangeException))]  // Int32 Max
        public int CodeBits
        {
            get
            {
                // Code bits are the upper 16 bits of the code. For example, 0x80340480 gives
                // 0x8034.
                return (int)((uint)(_code & 0xFFFF0000) >> (16));
            }
            set
            {
                // The lower 16 bits (flag bits) are kept and the upper half is replaced by the
                // value shifted left 16. For example, value 0x8034 over 0x00000480 gives
                // 0x80340480.
                _code = (this.Code & 0x0000FFFF) | ((uint)(value) << 16);
            }
        }

        /// <summary>
        /// The condition code contained in the status code.
        /// </summary>
        [DefaultValue((short)0)]
        [Description("The condition code contained in the status code.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue((short)0)]  // UInt16 Min
        [ValidValue((short)1)]  // UInt16 just above Min
        [ValidValue((short)2000)]  // Typical
        [ValidValue((short)0xFFF)]  // Max
        [InvalidValue((short)-1, typeof(ArgumentOutOfRangeException))]  // Just below Min
        [InvalidValue((short)-2000, typeof(ArgumentOutOfRangeException))]  // Negative
        [InvalidValue((Int16)Int16.MinValue, typeof(ArgumentOutOfRangeException))]  // Int16 Min
        [InvalidValue((short)0x1000, typeof(ArgumentOutOfRangeException))]  // Just above Max
        public short Condition
        {
            get
            {
                // The condition is bits 16 to 27, so the top four (severity) bits are masked out
                // before shifting. For example, 0x8FFF0000 gives 0x0FFF.
                return (short)((_code & (0x0FFF << 16)) >> 16);
            }
            set
            {
                Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0 && value <= 0xFFF, "value");
                // The top four bits and the lower 16 flag bits are kept, and the value is shifted
                // into bits 16 and up.
                _code = (this.Code & 0xF000FFFF) | ((uint)(value) << 16);
            }
        }

        /// <summary>
        /// The flag bits of the status code.
        /// </summary>
        [DefaultValue(0)]
        [Description("The flag bits of the status code.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue(0)]  // UInt16 Min
        [ValidValue(1)]  // UInt16 just above Min
        [ValidValue(2000)]  // UInt16 typical
        [ValidValue((Int32)(uint)UInt16.MaxValue)]  // UInt16 Max
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]  // Int32 just below Min
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]  // Negative
        [InvalidValue((Int32)int.MinValue, typeof(ArgumentOutOfRangeException))]  // Int32 Min
        [InvalidValue((Int32)UInt16.MaxValue + 1, typeof(ArgumentOutOfRangeException))]  // UInt16 just above Max
        [InvalidValue((Int32)int.MaxValue, typeof(ArgumentOutOfRangeException))]  // Int32 Max
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms")]
        public int FlagBits
        {
            get
            {
                // Flag bits are the lower 16 bits. For example, 0x80340480 gives 0x0480.
                return (int)(Code) & 0xFFFF;
            }
            set
            {
                Contract.Requires<System.ArgumentOutOfRangeException>(value >= 0 && value <= 0xFFFF, "value");
                // The upper 16 bits (code bits) are kept and the value is ORed into the lower
                // half.
                _code = (this.Code & 0xFFFF0000) | (uint)(value);
            }
        }

        /// <summary>
        /// Indicates that the status code contains info bits are associated with a data value returned from the Server.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Indicates that the status code contains info bits are associated with a data value returned from the Server.")]
        public bool HasDataValueInfo
        {
            get
            {
                return (this.InfoType == UAInfoType.DataValue);
            }
        }

        /// <summary>
        /// The type of information contained in the info bits.
        /// </summary>
        [DefaultValue(UAInfoType.NotUsed)]
        [Description("The type of information contained in the info bits.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAInfoType))]
        public UAInfoType InfoType
        {
            get
            {
                // The info type is bits 10 and 11. For example, 0x0400 gives 1 and 0x0C00 gives 3.
                return (UAInfoType)((Code & 0x0C00) >> 10);
            }
            set
            {
                // 0xFFFFF3FF clears only bits 10 and 11 before the new info type is shifted in.
                _code = (this.Code & 0xFFFFF3FF) | ((uint)(value) << 10);
            }
        }

        /// <summary>
        /// The numerical (integer) value of the status code.
        /// </summary>
        /// <remarks>
        /// When using in interoperability situations, <b>InternalValue</b> may be read as a <b>Double</b>. If the value is greater than
        /// the maximal Double floating-point value integer-exactly representable, an exception will be thrown.
        /// You can specify this parameter as an Int64, using it. That will cause the value to be transferred numerically correctly.
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [DefaultValue(0L)]
        [Description("The numerical (integer) value of the status code.")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValidValue(0L)]  // UInt32 Min
        [ValidValue(0L + 1)]  // UInt32 just above Min
        [ValidValue(2000L)]  // UInt32 typical
        [ValidValue((long)(uint)UInt32.MaxValue)]  // UInt32 Max
        [InvalidValue(0L - 1, typeof(ArgumentOutOfRangeException))]  // Int64 just below Min
        [InvalidValue(-2000L, typeof(ArgumentOutOfRangeException))]  // Negative
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]  // Int64 Min
        [InvalidValue((long)(uint)UInt32.MaxValue + 1, typeof(ArgumentOutOfRangeException))]  // UInt32 just above Max
        public long InternalValue
        {
            get
            {
                // Widening to long keeps the value between 0 and UInt32.MaxValue, never negative.
                return this.Code;
            }
            set
            {
                // Only values that fit in 32 unsigned bits are accepted. Both -1 and 0x100000000
                // are rejected.
                Contract.Requires<System.ArgumentOutOfRangeException>(0 <= value && value <= UInt32.MaxValue);
                this.Code = (uint)value;
            }
        }

        /// <summary>
        /// Determines whether the status code is bad.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the status code is bad.")]
        public bool IsBad
        {
            get
            {
                // Bit 31 alone decides "bad", whatever bit 30 holds.
                return ((_code & 0x80000000u) != 0);
            }
        }

        /// <summary>
        /// Determines whether the status code is good.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the status code is good.")]
        public bool IsGood
        {
            get
            {
                // "Good" holds only when both top bits are clear.
                return ((_code & 3 << 30) == 0);
            }
        }

        /// <summary>
        /// Determines whether the status code is uncertain.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the status code is uncertain.")]
        public bool IsUncertain
        {
            get
            {
                // Only bit 30 is tested, so a code with both top bits set also reports uncertain.
                return ((_code & 1 << 30) == 1 << 30);
            }
        }

        /// <summary>
        /// The limit bits associated with the data value.
        /// </summary>
        [DefaultValue(UALimitInfo.None)]
        [Description("The limit bits associated with the data value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UALimitInfo))]
        public UALimitInfo LimitInfo
        {
            get
            {
                // Limit info is bits 8 and 9, the same bits as LimitBits. For example, 0x0100
                // gives 1 and 0x0300 gives 3.
                return (UALimitInfo)((Code & 0x300) >> 8);
            }
            set
            {
                // 0xFFFFFCFF clears only bits 8 and 9 before the new limit value is shifted in.
                _code = (this.Code & 0xFFFFFCFF) | ((uint)(value) << 8);
            }
        }

        /// <summary>
        /// Indicates that not every detected change has been returned since the Server’s queue buffer for the MonitoredItem reached its limit and had to purge out data.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItem")]
        [DefaultValue(false)]
        [Description("Indicates that not every detected change has been returned since the Server’s queue buffer for the MonitoredItem reached its limit and had to purge out data.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Overflow
        {
            get
            {
                return ((this.Code & OverflowBit) != 0);
            }
            set
            {
                // Shifting 1 left 7 places gives the same bit as OverflowBit (0x0080), so clearing
                // and setting act on one bit.
                _code = (this.Code & ~OverflowBit) | ((uint)((value ? 1 : 0)) << 7);
            }
        }

        /// <summary>
        /// Indicates whether the StatusCode represents a good, bad or uncertain condition.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_StatusCode")]
        [DefaultValue(UASeverity.GoodOrSuccess)]
        [Description("Indicates whether the StatusCode represents a good, bad or uncertain condition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public UASeverity Severity
        {
            get
            {
                // Severity is the top two bits, taken as the enum value. For example, 0x80000000
                // gives 2 and 0x40000000 gives 1. The mask is unchecked because bit 31 does not
                // fit a signed int.
                return unchecked((UASeverity)((_code & 3 << 30) >> 30));
            }
            set
            {
                // 0x3FFFFFFF keeps the lower 30 bits, so changing severity leaves condition, info
                // and flag bits intact.
                _code = (this.Code & 0x3FFFFFFFu) | (unchecked((uint)(value)) << 30);
            }
        }

        /// <summary>
        /// Indicates that the semantics of the associated data value have changed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates that the semantics of the associated data value have changed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool SemanticsChanged
        {
            get
            {
                return ((_code & SemanticsChangedBit) != 0);
            }
            set
            {
                if (value)
                {
                    // Only the semantics-changed bit is touched, and all other bits keep their
                    // value.
                    _code |= SemanticsChangedBit;
                }
                else
                {
                    _code &= ~SemanticsChangedBit;
                }
            }
        }

        /// <summary>
        /// Status information.
        /// </summary>
        [DefaultValue(StatusInfo.OkOrGood)]
        [Description("Status information.")]
        [XmlIgnore]
        public StatusInfo StatusInfo
        {
            get
            {
                // Bad is checked before uncertain because IsUncertain looks only at bit 30. This
                // order makes a code with both top bits set report Bad.
                if (this.IsBad)
                    return StatusInfo.Bad;
                else if (this.IsUncertain)
                    return StatusInfo.Uncertain;
                else
                    return StatusInfo.OkOrGood;
            }
        }

        /// <summary>
        /// Indicates that the structure of the associated data value has changed since the last Notification.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates that the structure of the associated data value has changed since the last Notification.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool StructureChanged
        {
            get
            {
                return ((_code & StructureChangedBit) != 0);
            }
            set
            {
                if (value)
                {
                    // Only the structure-changed bit is touched, and all other bits keep their
                    // value.
                    _code |= StructureChangedBit;
                }
                else
                {
                    _code &= ~StructureChangedBit;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// See <see cref="Object.Equals(object, object)"/>.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or one of another type yields false rather than throwing.
            UAStatusCode objectAsStatusCode = obj as UAStatusCode;
            if (objectAsStatusCode == null)
                return false;
            return this.Equals(objectAsStatusCode);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the same 32-bit value that Equals compares, so equal instances
            // hash alike.
            return this.Code.GetHashCode();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base class data is added before this type's own value.
            base.GetObjectData(info, context);
            // The key must stay "Code" to match the deserialization constructor. The base data is
            // written first, in the same order as the base constructor reads it.
            info.AddValue("Code", this.Code);
        }

        /// <summary>
        /// Converts the status code to an Int64 value.
        /// </summary>
        /// <returns>
        /// The value of the status code represented as an Int64.
        /// </returns>
        public long ToInt64()
        {
            return this.InternalValue;
        }

        /// <summary>
        /// Creates a <see cref="UAStatusCode"/> value as a string
        /// using the current platform-specific instance format (see <see cref="M:BriviNex.EasyOpc.UA.UAStatusCode.ToString(System.String)"/>).
        /// </summary>
        /// <returns>
        /// A <see cref="UAStatusCode"/> value as a string using platform-specific instance format.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "BriviNex.EasyOpc.UA.UAStatusCode.ToString(System.String)")]
        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // This is the same as calling with a null format and a null provider.
            return this.ToString(null);
        }

        /// <summary>
        /// Creates a <see cref="UAStatusCode"/> value as a string using the specified instance format.
        /// </summary>
        /// <param name="format">
        /// Format string to use.
        /// </param>
        /// <returns>
        /// A <see cref="UAStatusCode"/> value as a string using the specified instance format.
        /// </returns>
        [NotNull]
        public string ToString([CanBeNull] string format)
        {
            Contract.Ensures(Contract.Result<string>() != null);
            return this.ToString(format, null);
        }
        /// <summary>
        /// Clone the value.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy is made through the copy constructor, so it holds the same 32-bit value as
            // a separate instance.
            return this.DeepClone();
        }

        /// <summary>
        /// Creates a <see cref="UAStatusCode"/> value as a string using the specified instance format
        /// and globalization information.
        /// </summary>
        /// <param name="format">
        /// Format string to use.
        /// </param>
        /// <param name="formatProvider">
        /// Globalization to be used.
        /// </param>
        /// <returns>
        /// A <see cref="UAStatusCode"/> value as a string using the specified instance format.
        /// </returns>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // A null format or provider is passed on unchanged to the shared formatter.
            return Formatter.Format(format, this, formatProvider);
        }

        #endregion

        #region ComTypes._UAStatusCode

        /// <summary>
        /// A user-friendly string of the value of the object.
        /// </summary>
        string BriviNex.EasyOpc.UA.ComTypes._UAStatusCode.DisplayString
        {
            // COM clients get the same text as the parameterless ToString.
            get { return this.ToString(); }
        }

        /// <summary>
        /// The numerical (integer) value of the status code.
        /// </summary>
        /// <remarks>
        /// When using in interoperability situations, <b>InternalValue</b> may be read as a <b>Double</b>. If the value is greater than
        /// the maximal Double floating-point value integer-exactly representable, an exception will be thrown.
        /// You can read this parameter as an Int64 using <see cref="ToInt64"/>. Reading it in such a manner will cause the value
        /// to be transferred numerically correctly.
        /// </remarks>
        [DefaultValue(0)]
        [Description("The numerical (integer) value of the status code.")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValidValue(0L)]  // UInt32 Min
        [ValidValue(0L + 1)]  // UInt32 just above Min
        [ValidValue(2000L)]  // UInt32 typical
        [ValidValue((long)(uint)UInt32.MaxValue)]  // UInt32 Max
        int ComTypes._UAStatusCode.InternalValue  // VBScript and JScript compatibility
        {
            get
            {
                // The COM view reinterprets the 32 bits as a signed int. For example, 0x80000000
                // reads as int.MinValue.
                return (int)(Code);
            }
            set
            {
                // The unchecked cast turns a negative int back into the same 32 bits, so this COM
                // setter takes the full range without a range check.
                Code = unchecked((uint)value);
            }
        }

        #endregion

        #region Internal Properties

        internal uint Code
        {
            get
            {
                return _code;
            }
            // The setter is private, so outside this class the value changes only through the
            // range-checked or bit-masked properties.
            private set
            {
                _code = value;
            }
        }

        #endregion

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                // The same namespace is used for both reading and writing the InternalValue
                // element.
                return AliasXmlSchemata.NsOpcBinarySchema_2008_02_15;
            }
        }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Reads the elements of this instance from XML.
        /// </summary>
        /// <param name="reader">The XML reader to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element yields 0, the same value a default-constructed instance holds. The
            // value passes through the InternalValue setter and its range check.
            this.InternalValue = XmlReaderExtension.ReadElementContentAsLongWithDefault(reader,
                "InternalValue", this.XmlNs, 0x0);
        }

        /// <summary>
        /// Writes the elements of this instance to XML.
        /// </summary>
        /// <param name="writer">The XML writer to write to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element name, namespace and default must stay the same as in ReadXmlElement, or
            // a written value will not round-trip.
            XmlWriterExtension.WriteElementStringAsLongWithDefault(writer,
                "InternalValue", this.XmlNs, this.InternalValue, 0x0);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a deep copy (well, as this type is a value type, it is as deep as it gets for a reference type).
        /// </summary>
        /// <returns></returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAStatusCode DeepClone()
        {
            Contract.Ensures(Contract.Result<UAStatusCode>() != null);
            // Copies through the copy constructor, which takes over the full 32-bit code.
            return new UAStatusCode(this);
        }

        private bool Equals([NotNull] UAStatusCode other)
        {
            Contract.Requires<System.ArgumentNullException>(other != null, "other");

            // Equality compares only the 32-bit code. State held by the base class is not
            // compared.
            return this.Code == other.Code;
        }
        #endregion
    }
}
