using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.Modelling;


namespace BriviNex.EasyOpc.UA.DataAccess
{
/// <summary>
/// OPC-UA TwoStateDiscrete node.
/// </summary>
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2373")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UATwoStateDiscreteNode : UADiscreteItemNode<Boolean, Boolean>
{

    #region Public Properties

    /// <summary>
    /// Contains a string to be associated with this DataItem when it is FALSE.
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.MandatoryProperty")]
    [UANode(BrowsePath = ".[FalseState]")]
    [UAData]
    [NotNull]
    [DefaultValue("")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataItem")]
	[Description("Contains a string to be associated with this DataItem when it is FALSE.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string FalseState { get; set; }


    /// <summary>
    /// The substitute string for an empty false state.
    /// </summary>
    [NotNull]
    [DefaultValue(DefaultFalseStateSubstitute)]
	[Description("The substitute string for an empty true state.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string FalseStateSubstitute { get; set; }


    /// <summary>
    /// Every Boolean maps to one of the two states, so the value is always valid.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the current value of the node is valid.")]
    public override bool IsValid
    {
        [DebuggerStepThrough]
        get { return true; }
    }


    /// <summary>
    /// Contains a string to be associated with this DataItem when it is TRUE.
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.MandatoryProperty")]
    [UANode(BrowsePath = ".[TrueState]")]
    [UAData]
    [NotNull]
    [DefaultValue("")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataItem")]
	[Description("Contains a string to be associated with this DataItem when it is TRUE.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string TrueState { get; set; }


    /// <summary>
    /// The substitute string for an empty true state.
    /// </summary>
    [NotNull]
    [DefaultValue(DefaultTrueStateSubstitute)]
	[Description("The substitute string for an empty false state.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string TrueStateSubstitute { get; set; }

    #endregion

    #region TwoStateDiscrete-specific Methods

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UATwoStateDiscreteNode()
    {
        // The mandatory state strings start empty rather than null, which satisfies the invariant
        // below.
        FalseState = "";
        // The substitutes default to "False" and "True". CurrentState returns them in place of
        // empty state strings when SubstituteEmptyStates is set.
        FalseStateSubstitute = DefaultFalseStateSubstitute;
        TrueState = "";
        TrueStateSubstitute = DefaultTrueStateSubstitute;
    }


    /// <summary>
    /// All four strings must stay non-null, so CurrentState can meet its non-null postcondition.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(FalseState != null);
        Contract.Invariant(FalseStateSubstitute != null);
        Contract.Invariant(TrueState != null);
        Contract.Invariant(TrueStateSubstitute != null);
    }

    #endregion

    #region Overridden Methods

    [Description("The current value of the variable (node), expressed as a string.")]
    [DefaultValue("False")]
    public override string CurrentState
    {
        [DebuggerStepThrough]
        get
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // This returns the configured string, or its substitute when that string is
            // empty and SubstituteEmptyStates is set.
            return Value
                ? (String.IsNullOrEmpty(TrueState) && SubstituteEmptyStates ? TrueStateSubstitute : TrueState)
                : (String.IsNullOrEmpty(FalseState) && SubstituteEmptyStates ? FalseStateSubstitute : FalseState);
        }
    }

    #endregion

    #region Table-Driven Code

    /// <summary>
    /// Default value for the FalseStateSubstitute property.
    /// </summary>
    protected const string DefaultFalseStateSubstitute = "False";

    /// <summary>
    /// Default value for the TrueStateSubstitute property.
    /// </summary>
    protected const string DefaultTrueStateSubstitute = "True";

    #endregion
}

}
