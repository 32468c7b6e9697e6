using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Formatting;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Utilities;

namespace BriviNex.EasyOpc.UA
{
    ///////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A status code that describes the result of a service or operation.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Refer also to IEC 62541 Part 4, clause 7.35 <i>StatusCode</i>
    /// and IEC 62541 Part 4, clause 7.33 <i>Status</i>.
    /// </para>
    /// </remarks>
    [ComVisible(true)]
    [Guid("7E377F45-8FD7-4193-A3BD-090E04864AE5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAStatusCode))]
    [TypeConverter(typeof(UAStatusCodeTypeConverter))]
    [DisplayName("OPC-UA Status Code")]
    [Description("A status code that describes the result of a service or operation.")]
    [Designable]
    [ExceptionContractAnnotation(true)]
    [Instances(typeof(UAStatusCode))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    public sealed class UAStatusCode : Info, IFormattable, _UAStatusCode
    {
        private const uint OverflowBit = 128;
        private const uint LimitBits = 768;
        private const uint SemanticsChangedBit = 16384; // = (1 << 14)
        private const uint StructureChangedBit = 32768; // = (1 << 15)

        /// <summary>
        /// The internal 32-bit unsigned integer representation of the status code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _internalCode;

        #region Static ClassInvariant

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Class invariant check.
        /// </summary>
        /// <returns>
        /// No value.
        /// </returns>
        [ThrowsNothing]
        [UsedImplicitly]
        static void ClassInvariant()
        {
        }

        #endregion

        #region Private & Internal Static Fields

        /// <summary>
        /// Object that handles formatting of the instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly UAStatusCodeFormatter Formatter = new UAStatusCodeFormatter();

        #endregion

        #region Private Static Fields & Properties

        /// <summary>
        /// Internal lazy initializer of the dictionary of the status code descriptions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Initialize<Dictionary<uint, string>> InitializeDescriptionDictionary = new Initialize<Dictionary<uint, string>>(CreateDescriptionDictionary);

        /// <summary>
        /// Dictionary of status code descriptions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        [ThrowsNothing]
        private static Dictionary<uint, string> StatusCodeDescriptionDictionary => InitializeDescriptionDictionary.Value;

        #endregion

        #region Private & Internal Static Methods

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates the status code description dictionary.
        /// </summary>
        /// <returns>
        /// Dictionary.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Technical filename")]
        [NotNull, ElementsNotNull]
        [ThrowsNothing]
        private static Dictionary<uint, string> CreateDescriptionDictionary()
        {
            // The table is an embedded resource located relative to the namespace of
            // UAServiceResult, so renaming or moving either the file or that type changes the
            // lookup.
            const string physicalName = "Opc.Ua.StatusCodes.csv";

            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(UAServiceResult), physicalName);
            var dictionary = new Dictionary<uint, string>();

            using (var streamReader = new StreamReader(stream))
            {
                // Each line is parsed on its own, so an unreadable line is skipped without
                // stopping the rest of the table from loading.
                while (!streamReader.EndOfStream)
                {
                    string line = streamReader.ReadLine();
                    List<string> fields;
                    // A non-null result from the parser means the record could not be read with 3
                    // fields; such lines are left out rather than failing the whole table.
                    if (CsvFileUtilities.TryParseRecord(line, 3, out fields) != null)
                        continue; // Not a line we can read.

                    // Field 1 holds the numeric code and field 2 the description; field 0 is not
                    // used here.
                    string codeString = fields[1];

                    // Codes may be written in hex with a "0x" or "0X" prefix, matched
                    // case-insensitively, or in decimal. For example, "0x80010000" and
                    // "2147549184" give the same key.
                    uint code =
                        codeString.StartsWith("0x", true, CultureInfo.InvariantCulture) ?
                        Convert.ToUInt32(codeString.Mid(2), fromBase: 16) :
                        Convert.ToUInt32(codeString, provider: CultureInfo.InvariantCulture);

                    string description = fields[2];
                    // One leading quote and, only if present, one trailing quote are removed, so
                    // "\"Bad value\"" is stored as "Bad value".
                    if (description.StartsWith("\"", StringComparison.InvariantCulture))
                    {
                        description = description.Mid(1);
                        if (description.EndsWith("\"", StringComparison.InvariantCulture))
                            description = description.LeftExcept(1);
                    }

                    // The key is the full 32-bit code as written in the table, so lookups must use
                    // the same full value, including any flag bits.
                    dictionary.AddNew(code, description);
                }
                return dictionary;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Finds a textual description when a 32-bit unsigned integer (as used internally by an UA status code) is given.
        /// </summary>
        /// <param name="statusCode"> A 32-bit unsigned integer which represents a value of the underlying type
        /// of an UA status code. </param>
        /// <returns> Description corresponding to the given status code. </returns>
        [CanBeNull]
        [ThrowsNothing]
        private static string FindDescription(uint statusCode)
        {
            // Codes that are not in the table give null, and the TCP prefix is never applied to
            // them.
            string description;
            if (!StatusCodeDescriptionDictionary.TryGetValue(statusCode, out description))
                return null;

            // A status that is specific to TCP is prefixed with (TCP).
            switch (statusCode)
            {
                // This switch only decorates the text. The dictionary entry itself stays
                // unprefixed, so every call adds the prefix again to a fresh string.
                case 0x807D0000:
                case 0x807E0000:
                case 0x807F0000:
                case 0x80800000:
                case 0x80810000:
                case 0x80820000:
                case 0x80830000:
                    description = "(TCP) " + description;
                    break;
            }

            return description;
        }

        #endregion

        #region Class-wide Properties

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The code bits of the status code.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from <see cref="UACodeBits.Good"/>
        /// to 0xFFFF. </exception>
        [DisplayName("Code Bits")]
        [Description("The code bits of the status code.")]
        [ValueLimits(UACodeBits.Good, (UACodeBits) 0xFFFF)]
        [DefaultValue(0)]
        [ValidValue(UACodeBits.Good)]
        [ValidValue((UACodeBits) 1)]
        [ValidValue((UACodeBits) 2000)]
        [ValidValue((UACodeBits) 0xFFFF)]
        [InvalidValue((UACodeBits) ~0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((UACodeBits) (-2000), typeof(ArgumentOutOfRangeException))]
        [InvalidValue((UACodeBits) Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((UACodeBits) (UInt16.MaxValue + 1), typeof(ArgumentOutOfRangeException))]
        [InvalidValue((UACodeBits) Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UACodeBits CodeBits
        {
            // This returns the whole upper 16 bits, including the severity bits. For example,
            // 0x80AB0000 gives 0x80AB, not 0x00AB.
            [ThrowsNothing]
            get => (UACodeBits)((InternalCode & 0xFFFF0000) >> 16);
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= UACodeBits.Good && value <= (UACodeBits) 0xFFFF, "value");
                // Only the upper 16 bits are replaced. The flag bits (low 16) are kept, and
                // severity is overwritten together with the code bits.
                _internalCode = (InternalCode & 0XFFFF) | ((uint)value << 16);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Symbolic string for the code bits of the status code.
        /// </summary>
        /// <exception cref="ArgumentException"> <paramref name="value"/>
        /// does not represent a well-defined value of OPC-UA status code bits. </exception>
        [DisplayName("Code Bits Symbol")]
        [Description("Symbolic string for the code bits of the status code.")]
        [DefaultValue("Good")]
        [ValidValue("")]
        [ValidValue("Good")]
        [ValidValue("Uncertain")]
        [ValidValue("Bad")]
        [ValidValue("BadMaxConnectionsReached")]
        [InvalidValue((string) null, typeof(ArgumentNullException))]
        [InvalidValue("SomeUnknownSymbol", typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public string CodeBitsSymbol
        {
            [ThrowsNothing]
            get
            {
                string symbolName;
                // An unknown combination of code bits reads back as an empty string, not null, so
                // callers can compare the result without a null check.
                if (!UACodeBitsExtension.FindSymbolName(CodeBits, out symbolName))
                    return String.Empty;
                return symbolName;
            }
            [Throws(typeof(ArgumentException))]
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");

                // This compares with the current symbol first, so setting the same text again is a
                // no-op and never reaches the lookup, which could throw.
                if (value == CodeBitsSymbol) // Using the getter to avoid creating exceptions needlessly
                    return;

                // An empty symbol is the one way to clear to an unnamed value; it stores code bits
                // 0xFFFF rather than Good, which has its own symbol.
                if (String.IsNullOrEmpty(value))
                {
                    CodeBits = (UACodeBits) 0xFFFF;
                    return;
                }

                UACodeBits codeBits;
                if (!UACodeBitsUtilities.FindCodeBits(value, out codeBits))
                    throw new ArgumentException
                    (
                        "Symbol name \"" + value + "\" does not represent a well-known OPC UA status code bits combination."
                    ).SetErrorId("BriviNex.{B127F38D}");

                // The flag bits survive, because the CodeBits setter keeps the low 16 bits.
                CodeBits = codeBits;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The condition code contained in the status code.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from 0 to 0xFFF. </exception>
        [DisplayName("Condition")]
        [Description("The condition code contained in the status code.")]
        [ValueLimits(0, 0xFFF)]
        [DefaultValue((Int16)0)]
        [ValidValue((Int16)0)]
        [ValidValue((Int16)1)]
        [ValidValue((Int16)2000)]
        [ValidValue((Int16)0xFFF)]
        [InvalidValue((Int16)~0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((Int16)(-2000), typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int16.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue((Int16)0x1000, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int16 Condition
        {
            [ThrowsNothing]
            get => (Int16) ((InternalCode & 0x0FFF0000) >> 16);
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 0xFFF, "value");
                // Only the 12 condition bits are replaced, so severity and the flag bits are kept.
                // The range check keeps the shifted value inside the mask.
                _internalCode = (InternalCode & ~0x0FFF0000U) | ((uint) value << 16);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Textual description of the status code. An empty string if the description is not available.
        /// </summary>
        [DisplayName("Description")]
        [Description("Textual description of the status code. An empty string if the description is not available.")]
        [DefaultValue("")]
        [ThrowsNothing]
        public string Description
        {
            get
            {
                // The full code is looked up first, so a table entry that carries specific flag
                // bits wins over the generic entry for its code bits.
                string description = FindDescription((uint)InternalValue);
                if (!String.IsNullOrEmpty(description))
                    return description;

                // This falls back to the code bits alone, with flags cleared. For example,
                // 0x80AB0400 falls back to the entry for 0x80AB0000, and an empty string is
                // returned if neither exists.
                return FindDescription((uint)CodeBits << 16) ?? "";
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The flag bits of the status code.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from 0 to 0xFFFF. </exception>
        [DisplayName("Flag Bits")]
        [Description("The flag bits of the status code.")]
        [ValueLimits(0, 0xFFFF)]
        [DefaultValue(0)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(0xFFFF)]
        [InvalidValue(~0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x10000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MaxValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 FlagBits
        {
            [ThrowsNothing]
            get => (int)InternalCode & 0xFFFF;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 0xFFFF, "value");
                // The upper 16 bits are kept, so the code bits and severity do not change.
                _internalCode = (InternalCode & 0XFFFF0000) | (uint)value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates that the status code contains info bits are associated with a data value returned from the Server.
        /// </summary>
        [Category("Classification")]
        [DisplayName("Has Data Value Info")]
        [Description("Indicates that the status code contains info bits are associated with a data value returned from the Server.")]
        [DefaultValue(false)]
        [ThrowsNothing]
        public Boolean HasDataValueInfo
        {
            get => (InfoType == UAInfoType.DataValue);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The type of information contained in the info bits.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from <see cref="UAInfoType.NotUsed"/>
        /// to 3. </exception>
        [DisplayName("Info Type")]
        [Description("The type of information contained in the info bits.")]
        [ValueLimits(UAInfoType.NotUsed, (UAInfoType) 3)]
        [DefaultValue(UAInfoType.NotUsed)]
        [ValidValues(typeof(UAInfoType))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UAInfoType InfoType
        {
            [ThrowsNothing]
            get => (UAInfoType)((InternalCode & 0x00000C00) >> 10);
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= UAInfoType.NotUsed && value <= (UAInfoType) 3, "value");
                // Only bits 10 and 11 change. The range 0 to 3 keeps the shifted value inside that
                // mask.
                _internalCode = (InternalCode & ~0x00000C00U) | ((uint)value << 10);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The numerical (integer) value of the status code.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from 0 to 0xFFFFFFFF. </exception>
        [DisplayName("Internal Value")]
        [Description("The numerical (integer) value of the status code.")]
        [ValueLimits(0L, 0xFFFFFFFFL)]
        [DefaultValue(0L)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(2000L)]
        [ValidValue(0xFFFFFFFFL)]
        [InvalidValue(-1L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0x100000000, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public Int64 InternalValue
        {
            [ThrowsNothing]
            get => InternalCode;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 0xFFFFFFFF, "value");
                InternalCode = (uint)value;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the status code is bad.
        /// </summary>
        [DisplayName("Is Bad")]
        [Description("Determines whether the status code is bad.")]
        [Category("Classification")]
        [DefaultValue(true)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public Boolean IsBad
        {
            // The top bit alone decides this, so severity values 2 and 3 both count as bad.
            get => ((_internalCode & 0x80000000) != 0);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the status code is good.
        /// </summary>
        [DisplayName("Is Good")]
        [Description("Determines whether the status code is good.")]
        [Category("Classification")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public Boolean IsGood
        {
            // Good means both severity bits are 0. Severity 3 sets the top bit, so it counts as
            // bad, not uncertain.
            get => ((_internalCode & 0xC0000000) == 0);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the status code is uncertain.
        /// </summary>
        [DisplayName("Is Uncertain")]
        [Description("Determines whether the status code is uncertain.")]
        [Category("Classification")]
        [DefaultValue(false)]
        [IsValueEvident(true)]
        [ThrowsNothing]
        public Boolean IsUncertain
        {
            // This tests only bit 30, so severity 3 (0xC0000000) reads as both bad and uncertain.
            // StatusInfo checks bad first to resolve that.
            get => ((_internalCode & 0x40000000) == 0x40000000);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The limit bits associated with the data value.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from <see cref="UALimitInfo.None"/>
        /// to <see cref="UALimitInfo.Constant"/>. </exception>
        [DisplayName("Limit Info")]
        [Description("The limit bits associated with the data value.")]
        [ValueLimits(UALimitInfo.None, UALimitInfo.Constant)]
        [DefaultValue(UALimitInfo.None)]
        [ValidValues(typeof(UALimitInfo))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UALimitInfo LimitInfo
        {
            [ThrowsNothing]
            get => (UALimitInfo)((InternalCode & LimitBits) >> 8);
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= UALimitInfo.None && value <= UALimitInfo.Constant, "value");
                // The value is shifted into bits 8 and 9 only. The range check up to Constant
                // keeps it within the 2-bit field.
                _internalCode = (InternalCode & ~LimitBits) | ((uint)value << 8);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates that not every detected change has been returned since the Server’s queue buffer for the <strong>MonitoredItem</strong> reached its limit and had to purge out data.
        /// </summary>
        [DisplayName("Overflow")]
        [Description("Indicates that not every detected change has been returned since the Server’s queue buffer for the MonitoredItem reached its limit and had to purge out data.")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean Overflow
        {
            get => ((InternalCode & OverflowBit) != 0);
            // Bit 7 (OverflowBit, 128) is cleared and then set from the boolean; all other bits
            // are kept.
            set => _internalCode = ((InternalCode & ~OverflowBit) | ((value != false ? 1U:0U) << 7));
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates whether the StatusCode represents a good, bad or uncertain condition.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="value"/> is out of range.
        /// Valid values are found in a closed range from <see cref="UASeverity.GoodOrSuccess"/>
        /// to 3. </exception>
        [DisplayName("Severity")]
        [Description("Indicates whether the StatusCode represents a good, bad or uncertain condition.")]
        [ValueLimits(UASeverity.GoodOrSuccess, (UASeverity) 3)]
        [DefaultValue(UASeverity.GoodOrSuccess)]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UASeverity Severity
        {
            [ThrowsNothing]
            get => (UASeverity)((InternalCode & 0xC0000000) >> 30);
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= UASeverity.GoodOrSuccess && value <= (UASeverity) 3, "value");
                // The top two bits are replaced and the rest of the code is kept, including the
                // code bits under them.
                _internalCode = (InternalCode & ~0xC0000000) | ((uint)value << 30);
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates that the semantics of the associated data value have changed.
        /// </summary>
        [DisplayName("Semantics Changed")]
        [Description("Indicates that the semantics of the associated data value have changed.")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean SemanticsChanged
        {
            get => ((_internalCode & SemanticsChangedBit) != 0);
            set
            {
                // Only bit 14 is touched, so the other flag bits are kept.
                if (value)
                    _internalCode |= SemanticsChangedBit;
                else
                    _internalCode &= ~SemanticsChangedBit;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Status information.
        /// </summary>
        [XmlIgnore]
        [DisplayName("Status Info")]
        [Description("Status information.")]
        [DefaultValue(StatusInfo.Good)]
        [ThrowsNothing]
        [IsValueEvident(true)]
        public StatusInfo StatusInfo
        {
            get
            {
                // The order matters: bad is tested before uncertain, so a code with both bits set
                // (severity 3) is reported as Bad.
                if (IsBad)
                    return StatusInfo.Bad;

                if (IsUncertain)
                    return StatusInfo.Uncertain;

                return StatusInfo.Good;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indicates that the structure of the associated data value has changed since the last Notification.
        /// </summary>
        [DisplayName("Structure Changed")]
        [Description("Indicates that the structure of the associated data value has changed since the last Notification.")]
        [DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Boolean StructureChanged
        {
            get => ((_internalCode & StructureChangedBit) != 0);
            set
            {
                // Only bit 15 is touched, so the other flag bits are kept.
                if (value)
                    _internalCode |= StructureChangedBit;
                else
                    _internalCode &= ~StructureChangedBit;
            }
        }

        #endregion

        #region Public & Internal Class-wide Methods

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor that specifies the severity.
        /// </summary>
        /// <param name="severity"> An instance of <see cref="UASeverity"/> enumeration which determines
        /// whether the status code represents a good, bad or uncertain condition. </param>
        [ThrowsNothing]
        public UAStatusCode(UASeverity severity)
        {
            // The code starts at 0 so that every bit other than severity is clear. For example,
            // severity 2 gives 0x80000000.
            InternalCode = 0;
            Severity = severity;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <overloads>
        /// Constructs a default instance of this class
        /// or (as a copy constructor) an instance that is an exact copy of a given instance.
        /// </overloads>
        /// <summary>
        /// Default constructor
        /// or (as a copy constructor) an instance that is an exact copy of a given instance.
        /// </summary>
        [ThrowsNothing]
        public UAStatusCode() // ctor
        {
            // Zero is good with no condition and no flags. This matches the DefaultValue
            // attributes, apart from IsBad, whose attribute is true.
            InternalCode = 0;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Copy constructor (creates an exact copy of a given instance).
        /// </summary>
        /// <exception cref="ArgumentNullException"> <paramref name="statusCode"/> is a <b>null</b>
        /// reference (<b>Nothing</b> in Visual Basic). </exception>
        /// <param name="statusCode"> The instance to make the copy from. </param>
        [Throws(typeof(ArgumentNullException))]
        public UAStatusCode([NotNull] UAStatusCode statusCode) // copy ctor
            : this(Always.PassThroughNonNull(statusCode, nameof(statusCode)).InternalValue)
        {
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor that specifies the <see cref="InternalValue"/>.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="internalValue"/> is out of range.
        /// Valid values are found in a closed range from 0 to 0xFFFFFFFF. </exception>
        /// <param name="internalValue"> The underlying code, as Int64. </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAStatusCode([ValueLimits(0L, 0xFFFFFFFF)] Int64 internalValue)
        {
            // This rejects values that do not fit in 32 bits before anything is stored. For
            // example, 0x100000000 throws.
            Always.Requires<ArgumentOutOfRangeException>(internalValue >= 0 && internalValue <= 0xFFFFFFFF, "internalValue");
            InternalValue = internalValue;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor that specifies the bits for the underlying code as two parameters.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"> <paramref name="codeBits"/> is out of range.
        /// Valid values are found in a closed range from <see cref="UACodeBits.Good"/>
        /// to 0xFFFF
        /// <br/>
        /// or
        /// <br/>
        /// <paramref name="flagBits"/> is out of range.
        /// Valid values are found in a closed range from 0 to 0xFFFF. </exception>
        /// <param name="codeBits"> The code bits. </param>
        /// <param name="flagBits"> The flag bits. </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAStatusCode([ValueLimits(UACodeBits.Good, (UACodeBits) 0xFFFF)] UACodeBits codeBits, [ValueLimits(0, 0xFFFF)] Int32 flagBits)
        {
            // Both arguments are checked before any field is written, so a bad flagBits leaves no
            // half-built value behind.
            Always.Requires<ArgumentOutOfRangeException>(codeBits >= UACodeBits.Good && codeBits <= (UACodeBits) 0xFFFF, "codeBits");
            Always.Requires<ArgumentOutOfRangeException>(flagBits >= 0 && flagBits <= 0xFFFF, "flagBits");

            // Zeroing first makes the result depend only on the two arguments. Code bits fill bits
            // 16 to 31 and flag bits fill bits 0 to 15.
            InternalCode = 0;
            CodeBits = codeBits;
            FlagBits = flagBits;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"> The serialization information object to read the data from. </param>
        /// <param name="context"> The source of this serialization. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="info"/> is a <b>null</b>
        /// reference (<b>Nothing</b> in Visual Basic). </exception>
        /// <exception cref="SerializationException"> An error has occurred during deserialization. </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        internal UAStatusCode([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key "Code" must match the one written in GetObjectData. A missing key throws
            // during deserialization.
            InternalCode = info.GetUInt32("Code");
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The equality operator ("==") that uses the <see cref="UAStatusCode.Equals(UAStatusCode)"/> method
        /// to compare instances for equality.
        /// </summary>
        /// <param name="first"> The first instance to compare. If <b>null</b>, you will get <b>true</b> in return only
        /// if <paramref name="second"/> is <b>null</b> as well. </param>
        /// <param name="second"> The second instance to compare. If <b>null</b>, you will get <b>true</b> in return only
        /// if <paramref name="first"/> is <b>null</b> as well. </param>
        /// <returns> True if instances are equal. </returns>
        [ThrowsNothing]
        public static Boolean operator ==([CanBeNull] UAStatusCode first, [CanBeNull] UAStatusCode second)
        {
            // Catches the both-null and one-of-them-null cases, too.
            if (ReferenceEquals(first, second))
                return true;

            // By this point at most one of them is null, because reference equality already
            // covered the case where both are.
            if (first is null || second is null)
                return false;

            return first.Equals(second);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The inequality operator ("!=") that uses the <see cref="UAStatusCode.Equals(UAStatusCode)"/> method
        /// to compare instances for equality.
        /// </summary>
        /// <param name="first"> The first instance to compare. If <b>null</b>, you will get <b>true</b> in return only
        /// if <paramref name="second"/> is <b>non-null</b>. </param>
        /// <param name="second"> The second instance to compare. If <b>null</b>, you will get <b>true</b> in return only
        /// if <paramref name="first"/> is <b>non-null</b>. </param>
        /// <returns> True if instances are not equal. </returns>
        [ThrowsNothing]
        public static Boolean operator !=([CanBeNull] UAStatusCode first, [CanBeNull] UAStatusCode second)
        {
            // This is defined through == so the null rules of both operators stay the same.
            return !(first == second);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// An implicit conversion operator to the extent that the class can handle it.
        /// </summary>
        /// <returns>
        /// Converted value.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator UAStatusCode(UACodeBits codeBits)
        {
            // Code bits become the upper 16 bits with flags cleared.
            return FromUACodeBits(codeBits);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// An implicit conversion operator to the extent that the class can handle it.
        /// </summary>
        /// <returns>
        /// Converted value.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator UAStatusCode(UASeverity severity)
        {
            return FromUASeverity(severity);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <overloads>
        /// Constructs a new instance of <see cref="UAStatusCode"/> object, specifying how to construct it.
        /// </overloads>
        /// <summary>
        /// Returns a new instance of the <see cref="UAStatusCode"/>, created from
        /// a given <see cref="Int64"/> value.
        /// </summary>
        /// <param name="internalValue"> A value of type <see cref="Int64"/> from which
        /// to construct the instance. </param>
        /// <returns>
        /// Instance constructed from the specified <see cref="Int64"/> value.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static UAStatusCode FromInt64([ValueLimits(0L, 0xFFFFFFFF)] Int64 internalValue)
        {
            Always.Requires<ArgumentOutOfRangeException>(internalValue >= 0 && internalValue <= 0xFFFFFFFF, "internalValue");
            // The range check repeats the constructor's own check, so an out-of-range value throws
            // before construction.
            return new UAStatusCode(internalValue);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns a new instance of the <see cref="UAStatusCode"/>, created from
        /// a given <see cref="UACodeBits"/> value.
        /// </summary>
        /// <param name="codeBits"> An instance of <see cref="UACodeBits"/> enumeration
        /// from which to construct the instance. </param>
        /// <returns>
        /// Instance constructed from the specified <see cref="UACodeBits"/> value.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static UAStatusCode FromUACodeBits([ValueLimits(UACodeBits.Good, (UACodeBits) 0xFFFF)] UACodeBits codeBits)
        {
            Always.Requires<ArgumentOutOfRangeException>(codeBits >= UACodeBits.Good && codeBits <= (UACodeBits) 0xFFFF, "codeBits");
            // The flag bits are zero, so only the upper half of the code is set.
            return new UAStatusCode(codeBits, 0);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns a new instance of the <see cref="UAStatusCode"/>, created from
        /// a given <see cref="UASeverity"/> value.
        /// </summary>
        /// <param name="severity"> An instance of <see cref="UASeverity"/> enumeration
        /// from which to construct the instance. </param>
        /// <returns>
        /// Instance constructed from the specified <see cref="UASeverity"/> value.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        public static UAStatusCode FromUASeverity(UASeverity severity)
        {
            return new UAStatusCode(severity);
        }

        #endregion

        #region Object Overrides

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="object.Equals(object)"/>
        [ThrowsNothing]
        public override Boolean Equals([CanBeNull] Object obj)
        {
            // A null or another type compares unequal, and no exception is thrown.
            var other = obj as UAStatusCode;
            if (other is null)
                return false;

            return Equals(other);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="object.GetHashCode"/>
        [ThrowsNothing]
        public override Int32 GetHashCode()
        {
            // The hash depends only on InternalCode, in line with Equals. The XOR only shifts the
            // values, so equal codes still hash alike.
            return InternalCode.GetHashCode() ^ 1412567294;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Populates a serialization information object with the data needed to serialize the instance.
        /// </summary>
        /// <param name="info"> The serialization information object to populate with da1ta. </param>
        /// <param name="context"> The destination for this serialization. </param>
        /// <exception cref="ArgumentNullException"> <paramref name="info"/> is a <b>null</b>
        /// reference (<b>Nothing</b> in Visual Basic). </exception>
        /// <exception cref="SerializationException"> An error has occurred during serialization. </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written first and the code is added under "Code", which the
            // deserialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("Code", InternalCode);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The internal 32-bit unsigned integer representation of the status code.
        /// </summary>
        [CLSCompliant(false)]
        [DisplayName("Internal Code")]
        [Description("The internal 32-bit unsigned integer representation of the status code.")]
        [DefaultValue((uint)0)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public uint InternalCode
        {
            get => _internalCode;
            // The private setter writes the raw 32 bits with no checks; the public paths validate
            // before they call it.
            private set => _internalCode = value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Converts the status code to its numerical (integer) value.
        /// </summary>
        /// <returns>
        /// The numerical (integer) value of the status code.
        /// </returns>
        [ThrowsNothing]
        public Int64 ToInt64()
        {
            return InternalValue;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="object.ToString()"/>
        [NotNull]
        [ThrowsNothing]
        public override String ToString()
        {
            // A null format leaves the choice of layout to the formatter, with a null provider.
            return ToString(null);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="object.ToString()"/>
        [ThrowsNothing]
        public String ToString(string format)
        {
            return ToString(format, null);
        }

        #endregion

        #region ICloneable Implementation

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="ICloneable.Clone"/>
        [ThrowsNothing]
        public override Object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region IFormattable implementation

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="IFormattable.ToString(String, IFormatProvider)"/>
        /// <overrides>
        /// Provides a formatted string representation of this instance.
        /// </overrides>
        [Throws(typeof(FormatException))]
        public String ToString(string format, IFormatProvider formatProvider)
        {
            return Formatter.Format(format, this, formatProvider);
        }

        #endregion

        #region _UAStatusCode Members

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="_UAStatusCode.DisplayString" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Formatted string representation of this instance
        [ThrowsNothing]
        string _UAStatusCode.DisplayString => ToString();

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="_UAStatusCode.CodeBitsSymbol" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Symbolic string for the code bits of the status code.
        [Description("Symbolic string for the code bits of the status code.")]
        [ThrowsNothing]
        string _UAStatusCode.CodeBitsSymbol
        {
            get => CodeBitsSymbol;
            // For COM callers, null becomes an empty string, which clears the code bits to 0xFFFF
            // instead of throwing ArgumentNullException.
            set => CodeBitsSymbol = value ?? "";
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="_UAStatusCode.InternalValue" />
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(0)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(2000L)]
        [ValidValue(0xFFFFFFFFL)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [Description("The numerical (integer) value of the status code.")]
        Int32 _UAStatusCode.InternalValue
        {
            [ThrowsNothing]
            get => (Int32)InternalCode;
            [ThrowsNothing]
            set => InternalCode = (uint)value;
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        Type _UAStatusCode.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region XML serialization

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="Info.ReadXmlElement"/>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement([System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods", Justification = "Business assumption")] XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element reads as 0. The value goes through the InternalValue setter, so
            // values outside the 32-bit range throw.
            InternalValue = reader.ReadElementContentAsLongWithDefault("InternalValue", XmlNs, 0);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc cref="Info.WriteXmlElement"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement([System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods", Justification = "Business assumption")] XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The 0 given here is the default that pairs with the reader's default of 0 for the
            // same element.
            writer.WriteElementStringAsLongWithDefault("InternalValue", XmlNs, InternalValue, 0);
        }

        #endregion

        #region Private Instance Properties

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The XML namespace for the XML serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private string XmlNs
        {
            get => ObjectUtilities.DataContractStaticNamespace<UAStatusCode>(this);
        }

        #endregion

        #region Private Instance Methods

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Provides a deep copy of the object.
        /// </summary>
        /// <returns>
        /// Object that deep copy was made to.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private UAStatusCode DeepClone()
        {
            // A copy needs only the 32-bit code, so the copy constructor is enough for a deep
            // clone.
            return new UAStatusCode(this);
        }

        /////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the specified instance is equal to another instance.
        /// </summary>
        /// <param name="other"> Instance to compare with. </param>
        /// <returns> True if instances are equal. </returns>
        [ThrowsNothing]
        private Boolean Equals([NotNull] UAStatusCode other)
        {
            // Equality compares all 32 bits, so codes that differ only in flag bits are not equal.
            return InternalCode == other.InternalCode;
        }

        #endregion
    }
}
