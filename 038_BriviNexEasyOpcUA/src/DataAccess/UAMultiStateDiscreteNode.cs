/*
 * Maps a numeric node value to a state string by using it as an index into EnumStrings. IsValid
 * converts Value to decimal and accepts it only from 0 up to, but not including, the table length.
 * CurrentState repeats that conversion, rounds to an index and looks up the string. When that
 * entry is empty, it returns SubstituteStateFormat filled with the index instead. The constructor
 * seeds an empty table and the "{0}" format, and ResetEnumStrings and ShouldSerializeEnumStrings
 * treat an empty table as the default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.Modelling;


namespace BriviNex.EasyOpc.UA.DataAccess
{

/// <summary>
/// OPC-UA MultiStateDiscrete node.
/// </summary>
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2376")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "MultiState")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UAMultiStateDiscreteNode<TValue, TAttribute> : UADiscreteItemNode<TValue, TAttribute>
{

    #region Public Properties

    /// <summary>
    /// A string lookup table corresponding to sequential numeric values (0, 1, 2, etc.).
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.MandatoryProperty")]
    [UANode(BrowsePath = ".[EnumString]")]
    [UAData]
    [NotNull]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_etc")]
	[Description("A string lookup table corresponding to sequential numeric values (0, 1, 2, etc.).")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string[] EnumStrings { get; set; }


    /// <summary>
    /// The format string used for substituting empty states.
    /// </summary>
    [NotNull]
    [DefaultValue(DefaultSubstituteStateFormat)]
	[Description("The format string used for substituting empty states.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string SubstituteStateFormat { get; set; }

    #endregion

    #region Public Methods

    private bool isFilled(int index)
    {
        return EnumStrings[index] != null;
    }


    #endregion

    #region Protected Constants

    /// <summary>
    /// Default value for the SubstituteStateFormat property.
    /// </summary>
    protected const string DefaultSubstituteStateFormat = "{0}";

    #endregion

    #region Private Methods

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    private void ResetEnumStrings()
    {
        // Resets to an empty table, which ShouldSerializeEnumStrings then reports as not needing
        // serialization.
        EnumStrings = new string[] {};
    }


    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    private bool ShouldSerializeEnumStrings()
    {
        // Reads Length directly, so it relies on EnumStrings being non-null, as its NotNull
        // annotation requires.
        return EnumStrings.Length > 0;
    }

    #endregion

    #region MultiStateDiscrete-specific Methods

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UAMultiStateDiscreteNode()
    {
        // With an empty table every value is invalid until strings are assigned, because IsValid
        // needs the value to be below Length.
        EnumStrings = new string[0];
        // With "{0}", the substitute for an empty entry is just its index, so index 2 yields "2".
        SubstituteStateFormat = DefaultSubstituteStateFormat;
    }

    #endregion

    #region Overridden Methods

    [Description("The current value of the variable (node), expressed as a string.")]
    [DefaultValue("")]
    public override string CurrentState
    {
        [DebuggerStepThrough]
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // Value is converted with the invariant culture. A TValue that Convert cannot turn
            // into a decimal throws here and in IsValid.
            decimal decimalValue = Convert.ToDecimal(Value, CultureInfo.InvariantCulture);
            // IsValid only checks 0 <= v < Length before rounding, and Decimal.Round uses banker's
            // rounding. For example, 2.7 with Length 3 passes the check but rounds to 3, so the
            // index is limited to the last entry. A null entry counts as empty, and an empty one
            // is replaced using SubstituteStateFormat when SubstituteEmptyStates is set.
            if (!IsValid) return "";
            int index = Math.Min((int)Decimal.Round(decimalValue), EnumStrings.Length - 1);
            string state = EnumStrings[index] ?? "";
            // For example, EnumStrings {"Off", null, "On"} and value 1 give index 1 and an empty
            // state. The result is "1" with the default format, or "" when SubstituteEmptyStates
            // is false.
            return (state.Length == 0) && SubstituteEmptyStates
                ? String.Format(CultureInfo.InvariantCulture, SubstituteStateFormat, index)
                : state;
        }
    }


    [Description("Determines whether the current value of the node is valid.")]
    [DefaultValue(false)]
    public override bool IsValid
    {
        [DebuggerStepThrough]
        get
        {
            decimal decimalValue = Convert.ToDecimal(Value, CultureInfo.InvariantCulture);
            // The range is half-open against the table length. With 3 entries, 0 and 2.9 are valid
            // while 3 and -0.1 are not, and an empty table rejects every value.
            return Decimal.Zero <= decimalValue && decimalValue < EnumStrings.Length;
        }
    }

    #endregion

}

}
