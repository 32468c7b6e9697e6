using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess;

/// <summary>
/// Represents an OPC-UA node of type AnalogItem.
/// </summary>
/// <remarks>
/// <para>
/// This VariableType defines the general characteristics of an AnalogItem.
/// All other AnalogItem Types derive from it.
/// The AnalogItemType derives from the DataItemType.
/// </para>
/// </remarks>
[ComVisible(false)]
[DisplayName("OPC-UA Analog Item Node")]
[Description("This VariableType defines the general characteristics of an AnalogItem. All other AnalogItem Types derive from it. The AnalogItemType derives from the DataItemType.")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once HollowTypeName
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2368")]
public class UAAnalogItemNode<TValue, TAttribute> : UADataItemNode<TValue, TAttribute>
{
    #region Construction

    /// <summary>
    /// Initializes core properties of a new instance of the <see cref="UAAnalogItemNode{TValue, TAttribute}"/>
    /// to recommended default values.
    /// </summary>
    public UAAnalogItemNode()
    {
        // The constructor goes through the EURange setter, so the default range is checked like
        // any assigned value and the non-null rule on the backing field holds from construction
        // on.
        EURange = DefaultEURange;
    }

    #endregion

    #region Private and Protected Methods

    /// <summary>
    /// Each read builds a new range object, so callers can never alter a shared default instance;
    /// equality checks against it depend on how UARange compares.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static UARange DefaultEURange => new(-100d, 100d);

    #endregion

    #region Data Members

    /// <summary>
    /// Gets or sets the value range that can be returned by the instrument.
    /// </summary>
    /// <remarks>
    /// Argument-checking Design-by-Contract&#8482; Postconditions and Invariants of setter:
    /// Postcondition: (value == null || !value.IsSingleValue);
    /// Postcondition: (value == null || !double.IsNaN(value.Low));
    /// Postcondition: (value == null || !double.IsNaN(value.High));
    /// Invariant: InstrumentRange == old(InstrumentRange);
    /// </remarks>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Instrument Range")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [LiveMapping.UANode(BrowsePath = ".[InstrumentRange]")]
    [LiveMapping.UAData]
    [Description("Defines the value range that can be returned by the instrument.")]
    public UARange InstrumentRange
    {
        get => _instrumentRange;
        set
        {
            // A null InstrumentRange is allowed and means the property is absent; a non-null range
            // must have distinct, non-NaN bounds, for example -50 to 150.
            Always.Requires(value == null ||
                            !value.IsSingleValue, "The InstrumentRange property of OPC-UA AnalogItem node cannot contain an empty range (a range with the same High and Low values).");
            Always.Requires(value == null ||
                            !double.IsNaN(value.Low), "The InstrumentRange.Low property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            Always.Requires(value == null ||
                            !double.IsNaN(value.High), "The InstrumentRange.High property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            // Assignment happens only after all three checks pass, so a rejected value leaves the
            // previous range in place.
            _instrumentRange = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UARange _euRange;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UARange _instrumentRange;

    /// <summary>
    /// Gets or sets the value range likely to be obtained in normal operation.
    /// </summary>
    /// <remarks>
    /// <para>
    /// It is intended for such use as automatically scaling a bar graph display.
    /// </para>
    /// <para>
    /// Argument-checking Design-by-Contract&#8482; Postconditions and Invariants of setter:
    /// Postcondition: value != null;
    /// Postcondition: !value.IsSingleValue;
    /// Postcondition: !double.IsNaN(value.Low);
    /// Postcondition: !double.IsNaN(value.High);
    /// Invariant: EURange == old(EURange);
    /// </para>
    /// </remarks>
    [NotNull]
    [DisplayName("EU Range")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.MandatoryProperty")]
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [LiveMapping.UANode(BrowsePath = ".[EURange]")]
    [LiveMapping.UAData]
    [Description("Defines the value range likely to be obtained in normal operation. It is intended for such use as automatically scaling a bar graph display.")]
    public UARange EURange
    {
        get => _euRange;
        set
        {
            // EURange is mandatory, unlike InstrumentRange, so null is rejected here before any
            // member of the value is read.
            Always.RequiresNotNull(value, "value");
            // A range whose Low equals High, such as 5 to 5, is rejected because it gives no span
            // to scale a display over.
            Always.Requires(!value.IsSingleValue, "The EURange property of OPC-UA AnalogItem node cannot contain an empty range (a range with the same High and Low values).");
            Always.Requires(!double.IsNaN(value.Low), "The EURange.Low property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            Always.Requires(!double.IsNaN(value.High), "The EURange.High property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            // Reached only when every check has passed, so a failing value never replaces the
            // stored range.
            _euRange = value;
        }
    }

    /// <summary>
    /// Gets or sets the units for the DataItem’s value (e.g., DEGC, hertz, seconds).
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Engineering Units")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [LiveMapping.UANode(BrowsePath = ".[EngineeringUnits]")]
    [LiveMapping.UAData]
    [Description("Specifies the units for the DataItem’s value (e.g., DEGC, hertz, seconds).")]
    public UAEUInformation EngineeringUnits { get; set; }

    /// <summary>
    /// Determines whether the EURange property is set to its default value.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [DisplayName("Is Default EU Range")]
    [Description("Determines whether the EURange property is set to its default value.")]
    public bool IsDefaultEURange => EURange == DefaultEURange;

    #endregion

    #region ObjectBase Methods

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append(base.ToString());
        // Range and unit details are appended only when no exception is recorded, so an error
        // result shows just the base text.
        if (Exception == null)
        {
            if (EngineeringUnits != null)
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, " {0}", EngineeringUnits);
            // EURange is printed without a null check because its setter never stores null.
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "; EURange: {0}", EURange);
            if (InstrumentRange != null)
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "; InstrumentRange: {0}", InstrumentRange);
        }

        return stringBuilder.ToString();
    }

    #endregion

    #region Private and Protected Methods

    /// <summary>
    /// Invoked by name rather than called directly here; it restates the non-null rule the EURange
    /// setter enforces.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(EURange != null);
    }

    /// <summary>
    /// Resets the EURange property to its default value.
    /// Intended for use by PropertyDescriptor objects attached to the design-time properties.
    /// </summary>
    private void ResetEURange()
    {
        // Uses the setter, so the reset value passes through the same checks as any other
        // assignment.
        EURange = DefaultEURange;
    }

    /// <summary>
    /// Determines whether the EURange property should be serialized.
    /// </summary>
    private bool ShouldSerializeEURange()
    {
        // Pairs with ResetEURange by naming convention; the default range of -100 to 100 is left
        // out of serialization.
        return EURange != DefaultEURange;
    }

    #endregion
}
