using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess;

/// <summary>
/// Represents an OPC-UA node of type TwoStateDiscreteType.
/// </summary>
/// <remarks>
/// <para>
/// This VariableType defines the general characteristics of a DiscreteItem that can have two states.
/// The TwoStateDiscreteType derives from the DiscreteItemType.
/// </para>
/// </remarks>
[ComVisible(false)]
[DisplayName("OPC-UA Two-State Discrete Node")]
[Description("This VariableType defines the general characteristics of a DiscreteItem that can have two states. The TwoStateDiscreteType derives from the DiscreteItemType.")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once HollowTypeName
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2373")]
public class UATwoStateDiscreteNode : UADiscreteItemNode<bool, bool>
{
    #region Construction

    /// <summary>
    /// Initializes core properties of a new instance of the <see cref="UATwoStateDiscreteNode"/>
    /// to recommended default values.
    /// </summary>
    public UATwoStateDiscreteNode()
    {
        // The state texts start out empty, so by default CurrentState returns the substitutes True
        // and False.
        _falseState = "";
        _falseStateSubstitute = DefaultFalseStateSubstitute;
        _trueState = "";
        _trueStateSubstitute = DefaultTrueStateSubstitute;
    }

    /// <summary>
    /// The default value of the <see cref="FalseStateSubstitute"/> property.
    /// </summary>
    protected const string DefaultFalseStateSubstitute = "False";

    /// <summary>
    /// The default value of the <see cref="TrueStateSubstitute"/> property.
    /// </summary>
    protected const string DefaultTrueStateSubstitute = "True";

    #endregion

    #region Public and Internal Methods

    /// <summary>
    /// Gets the current value of the variable (node), expressed as a string.
    /// </summary>
    [DefaultValue("False")]
    [DisplayName("Current State")]
    [Description("The current value of the variable (node), expressed as a string.")]
    public override string CurrentState
    {
        get
        {
            // The boolean value selects which text is returned; IsValid is always true for this
            // node, so no range check is needed.
            if (!Value)
            {
                // If FalseState is empty and SubstituteEmptyStates == true, return FalseStateSubstitute.
                if (FalseState.IsEmpty() && SubstituteEmptyStates)
                    return FalseStateSubstitute;
                // Otherwise (either FalseState is not empty, or SubstituteEmptyStates == false), return FalseState.
                return FalseState;
            }
            // If TrueState is empty and SubstituteEmptyStates == true, return TrueStateSubstitute.
            if (TrueState.IsEmpty() && SubstituteEmptyStates)
                return TrueStateSubstitute;
            // Otherwise (either TrueState is not empty, or SubstituteEmptyStates == false), return TrueState.
            return TrueState;
        }
    }

    /// <summary>
    /// Gets or sets the string to be associated with this DataItem when it is FALSE.
    /// </summary>
    [NotNull]
    [DefaultValue("")]
    [DisplayName("False State")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.MandatoryProperty")]
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [LiveMapping.UANode(BrowsePath = ".[FalseState]")]
    [LiveMapping.UAData]
    [Description("Contains a string to be associated with this DataItem when it is FALSE.")]
    public string FalseState
    {
        get => _falseState;
        // Null is rejected, so an empty string is the only way to mark the text as absent and
        // trigger the substitute.
        set => _falseState = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// Gets or sets the substitute string for an empty false state.
    /// </summary>
    [DefaultValue("False")]
    [DisplayName("False State Substitute")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("The substitute string for an empty true state.")]
    public string FalseStateSubstitute
    {
        get => _falseStateSubstitute;
        // Kept non-null because CurrentState can return it directly when FalseState is empty.
        set => _falseStateSubstitute = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// Determines whether the current value of the node is valid.
    /// </summary>
    [DefaultValue(true)]
    [DisplayName("Is Valid")]
    [Description("Determines whether the current value of the node is valid.")]
    public override bool IsValid => true;

    /// <summary>
    /// Gets or sets the string to be associated with this DataItem when it is TRUE.
    /// </summary>
    [NotNull]
    [DefaultValue("")]
    [DisplayName("True State")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.MandatoryProperty")]
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [LiveMapping.UANode(BrowsePath = ".[TrueState]")]
    [LiveMapping.UAData]
    [Description("Contains a string to be associated with this DataItem when it is TRUE.")]
    public string TrueState
    {
        get => _trueState;
        // Null is rejected, so an empty string is the only way to mark the text as absent and
        // trigger the substitute.
        set => _trueState = Always.PassThroughNonNull(value, "value");
    }

    /// <summary>
    /// Gets or sets the substitute string for an empty true state.
    /// </summary>
    [DefaultValue("True")]
    [DisplayName("True State Substitute")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("The substitute string for an empty false state.")]
    public string TrueStateSubstitute
    {
        get => _trueStateSubstitute;
        // Kept non-null because CurrentState can return it directly when TrueState is empty.
        set => _trueStateSubstitute = Always.PassThroughNonNull(value, "value");
    }

    #endregion

    #region Private and Protected Methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(FalseState != null);
        Debug.Assert(FalseStateSubstitute != null);
        Debug.Assert(TrueState != null);
        Debug.Assert(TrueStateSubstitute != null);
    }

    #endregion

    #region Data Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _trueStateSubstitute;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _trueState;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _falseStateSubstitute;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _falseState;

    #endregion
}
