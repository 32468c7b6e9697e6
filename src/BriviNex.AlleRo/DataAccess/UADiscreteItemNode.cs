using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess;

/// <summary>
/// Represents an OPC-UA node of type DiscreteItem.
/// </summary>
[ComVisible(false)]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once HollowTypeName
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2372")]
public abstract class UADiscreteItemNode<TValue, TAttribute> : UADataItemNode<TValue, TAttribute>
{
    /// <summary>
    /// Initializes core properties of a new instance of the <see cref="UADiscreteItemNode{TValue, TAttribute}"/>
    /// to recommended default values.
    /// </summary>
    protected UADiscreteItemNode()
    {
        // Set through the property so that the initial value matches the DefaultValue attribute on
        // it.
        SubstituteEmptyStates = DefaultSubstituteEmptyStates;
    }

    /// <summary>
    /// Gets a value indicating whether the empty strings are substituted for the purpose of CurrentState return value.
    /// </summary>
    [DefaultValue(DefaultSubstituteEmptyStates)]
    [DisplayName("Substitute Empty States")]
    [Description("Determines whether the empty strings are substituted for the purpose of CurrentState return value.")]
    public bool SubstituteEmptyStates { get; set; }

    /// <summary>
    /// Gets the current value of the variable (node), expressed as a string.
    /// </summary>
    [NotNull]
    [DisplayName("Current State")]
    [Description("The current value of the variable (node), expressed as a string.")]
    public abstract string CurrentState { get; }

    /// <summary>
    /// Determines whether the current value of the node is valid.
    /// </summary>
    [DisplayName("Is Valid")]
    [Description("Determines whether the current value of the node is valid.")]
    public abstract bool IsValid { get; }

    /// <summary>
    /// The default value of the <see cref="SubstituteEmptyStates"/> property.
    /// </summary>
    protected const bool DefaultSubstituteEmptyStates = true;

    /// <summary>
    /// Returns the value that is to be displayed by the Display Control Panel.
    /// </summary>
    /// <returns>
    /// The value to be displayed.
    /// </returns>
    public override string DisplayValue()
    {
        // An invalid node shows only its raw value and a marker, so CurrentState is not read in
        // that case.
        if (!IsValid)
            return string.Format(CultureInfo.CurrentCulture, "{0} (invalid!)", Value);
        // For example, a value of 2 whose state text is Running displays as 2 "Running".
        return string.Format(CultureInfo.CurrentCulture, "{0} \"{1}\"", Value, CurrentState);
    }
}
