using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess;

/// <summary>
/// Represents an OPC-UA node of type MultiStateDiscreteType.
/// </summary>
/// <remarks>
/// <para>
/// This VariableType defines the general characteristics of a DiscreteItem that can have more than two states.
/// The MultiStateDiscreteType derives from the DiscreteItemType.
/// </para>
/// </remarks>
[ComVisible(false)]
[DisplayName("OPC-UA Multi-State Discrete Node")]
[Description("This VariableType defines the general characteristics of a DiscreteItem that can have more than two states. The MultiStateDiscreteType derives from the DiscreteItemType.")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once HollowTypeName
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2376")]
public class UAMultiStateDiscreteNode<TValue, TAttribute> : UADiscreteItemNode<TValue, TAttribute>
{
    /// <summary>
    /// Initializes core properties of a new instance of the <see cref="UAMultiStateDiscreteNode{TValue, TAttribute}"/>
    /// to recommended default values.
    /// </summary>
    public UAMultiStateDiscreteNode()
    {
        // EnumStrings starts as an empty array, so IsValid is false for every value until state
        // texts are assigned.
        _enumStrings = Array.Empty<string>();
        _substituteStateFormat = DefaultSubstituteStateFormat;
    }

    /// <summary>
    /// Gets the current value of the variable (node), expressed as a string.
    /// </summary>
    [DefaultValue("")]
    [DisplayName("Current State")]
    [Description("The current value of the variable (node), expressed as a string.")]
    public override string CurrentState
    {
        get
        {
            // An invalid value falls back to its own text, which keeps the array lookup below from
            // going out of range.
            if (!IsValid)
            {
                if (Value == null)
                    return "";
                return Value.ToString() ?? "";
            }

            // Runs only after IsValid has checked that the value lies from 0 up to, but not
            // including, the array length; a fractional value such as 1.5 passes that check and is
            // converted to an index here. Rounding may reach the length (2.7 with three texts), so
            // the index is limited to the last entry.
            var state = EnumStrings[Math.Min(Convert.ToInt64(Value, CultureInfo.InvariantCulture), EnumStrings.Length - 1)];
            // An empty state text is replaced by formatting the raw value, so with the default
            // format "{0}", a value of 3 displays as 3.
            if (state.IsEmpty() && SubstituteEmptyStates)
                return string.Format(CultureInfo.CurrentCulture, SubstituteStateFormat, Value);
            return state;
        }
    }

    /// <summary>
    /// A string lookup table corresponding to sequential numeric values (0, 1, 2, etc.).
    /// </summary>
    /// <remarks>
    /// Argument-checking Design-by-Contract&#8482; Postconditions and Invariants of setter:
    /// <c>Postcondition: value != null;</c>
    /// </remarks>
    [NotNull, ItemNotNull]
    [DisplayName("Enum Strings")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.MandatoryProperty")]
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [LiveMapping.UANode(BrowsePath = ".[EnumString]")]
    [LiveMapping.UAData]
    [Description("A string lookup table corresponding to sequential numeric values (0, 1, 2, etc.).")]
    public string[] EnumStrings
    {
        get => _enumStrings;
        // Both the array and each of its items must be non-null, which CurrentState relies on when
        // it reads a state text.
        set => _enumStrings = Always.PassThroughAllNonNull(value, "value");
    }

    /// <summary>
    /// Determines whether the current value of the node is valid.
    /// </summary>
    [DefaultValue(false)]
    [DisplayName("Is Valid")]
    [Description("Determines whether the current value of the node is valid.")]
    public override bool IsValid
    {
        get
        {
            // Decimal is used so that any numeric value type can be compared against the array
            // length; a value that cannot be converted makes this getter throw.
            var numericValue = Convert.ToDecimal(Value, CultureInfo.InvariantCulture);
            // With three state texts, the values 0, 1 and 2 are valid, while -1 and 3 are not.
            return (decimal.Zero <= numericValue) && (numericValue < EnumStrings.Length);
        }
    }

    /// <summary>
    /// Gets or sets the format string used for substituting empty states.
    /// </summary>
    /// <remarks>
    /// Argument-checking Design-by-Contract&#8482; Postconditions and Invariants of setter:
    /// <c>Postcondition: value != null;</c>
    /// Invariant: SubstituteStateFormat == old(SubstituteStateFormat);
    /// </remarks>
    [DefaultValue("{0}")]
    [DisplayName("Substitute State Format")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("The format string used for substituting empty states.")]
    public string SubstituteStateFormat
    {
        get => _substituteStateFormat;
        // Null is rejected because CurrentState passes this string straight to string.Format.
        set => _substituteStateFormat = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// The default value of the <see cref="SubstituteStateFormat"/> property.
    /// </summary>
    protected const string DefaultSubstituteStateFormat = "{0}";

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(SubstituteStateFormat != null);
    }

    /// <summary>
    /// Resets the EnumStrings properly to its default value.
    /// Intended for use by PropertyDescriptor objects attached to the design-time properties.
    /// </summary>
    private void ResetEnumStrings()
    {
        // Goes through the setter, leaving the same empty array that the constructor sets.
        EnumStrings = Array.Empty<string>();
    }

    /// <summary>
    /// Determines whether the EnumStrings property should be serialized properly.
    /// </summary>
    private bool ShouldSerializeEnumStrings()
    {
        // An empty array is the default, so only a non-empty list of state texts is serialized.
        return (EnumStrings.Length != 0);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _substituteStateFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private string[] _enumStrings;
}
