/*
 * Defines the abstract base for discrete item nodes, which turn the node's value into a state
 * string. Subclasses supply CurrentState and IsValid. The base constructor sets
 * SubstituteEmptyStates to its default of true. DisplayValue shows CurrentState alongside Value
 * only when IsValid holds. The companion contract class only declares the non-null promise for
 * CurrentState.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Modelling;


namespace BriviNex.EasyOpc.UA.DataAccess
{

/// <summary>
/// <para>
/// OPC-UA DiscreteItem node.
/// </para>
/// </summary>
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2372")]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ContractClass(typeof(UADiscreteItemNodeContract<,>))]
[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
public abstract class UADiscreteItemNode<TValue, TAttribute> : UADataItemNode<TValue, TAttribute>
{
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("The current value of the variable (node), expressed as a string.")]
    [NotNull]
    public abstract string CurrentState
    {
        get;
    }

    /// <summary>
    /// When true, the subclasses' CurrentState returns a substitute text in place of an empty state
    /// string.
    /// </summary>
    [Description("Determines whether the empty strings are substituted for the purpose of CurrentState return value.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_CurrentState")]
    [DefaultValue(DefaultSubstituteEmptyStates)]
    public bool SubstituteEmptyStates { get; set; }


    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [Description("Determines whether the current value of the node is valid.")]
    public abstract bool IsValid { get; }


    /// <summary>
    /// Default value for the SubstituteEmptyStates property.
    /// </summary>
    protected const bool DefaultSubstituteEmptyStates = true;


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected UADiscreteItemNode()
    {
        // Set explicitly because an auto-property otherwise starts as false, which would not match
        // the DefaultValue attribute of true.
        SubstituteEmptyStates = DefaultSubstituteEmptyStates;
    }


    public override string DisplayValue()
    {
        // An invalid value never reaches CurrentState. For example, value 7 gives "7 (invalid!)",
        // while a valid value 1 gives 1 "Running". Value is formatted with the current culture.
        if (!IsValid)
            return String.Format(CultureInfo.CurrentCulture, "{0} (invalid!)", Value);

        return String.Format(CultureInfo.CurrentCulture, "{0} \"{1}\"", Value, CurrentState);
    }

}


[ContractClassFor(typeof(UADiscreteItemNode<,>))]
internal abstract class UADiscreteItemNodeContract<TValue, TAttribute> : UADiscreteItemNode<TValue, TAttribute>
{
    public override string CurrentState
    {
        [DebuggerStepThrough]
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // Only the postcondition above matters. The return statement exists so the member
            // compiles, and Code Contracts does not run contract class bodies as real code.
            return default(string);
        }
    }

}

}
