/*
 * Models an analog data item node that adds an optional instrument range, a mandatory
 * engineering-unit range and optional engineering units to the data item node it derives from.
 * Both range setters check a value before storing it in its backing field. The EU range field
 * starts at the 0 to 100 range built by DefaultEURange, so the invariant that it is never null
 * holds from construction. IsDefaultEURange, ResetEURange and ShouldSerializeEURange all compare
 * against or assign that same default, so designer and serialization tooling can treat an
 * untouched range as the default. ToString adds the units and ranges to the base text only when no
 * exception is present.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.Modelling;


namespace BriviNex.EasyOpc.UA.DataAccess
{
/// <summary>
/// OPC-UA AnalogItem node.
/// </summary>
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2368")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UAAnalogItemNode<TValue, TAttribute> : UADataItemNode<TValue, TAttribute>
{

    #region Public Properties

    /// <summary>
    /// Defines the value range that can be returned by the instrument.
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [UANode(BrowsePath = ".[InstrumentRange]")]
    [UAData]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Defines the value range that can be returned by the instrument.")]
    public UARange InstrumentRange
    {
        [DebuggerStepThrough]
        get { return _instrumentRange; }
        [DebuggerStepThrough]
        set
        {
            // Null is accepted and means there is no instrument range. A non-null range is
            // rejected when its Low and High are equal, for example Low 5 and High 5.
            Contract.Requires<ArgumentException>(value == null || !value.IsSingleValue, "The InstrumentRange property of OPC-UA AnalogItem node cannot contain an empty range (a range with the same High and Low values).");
            // Each bound is checked on its own, so a range whose Low is valid but whose High is
            // NaN still fails on the next check.
            Contract.Requires<ArgumentException>(value == null || !Double.IsNaN(value.Low), "The InstrumentRange.Low property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            Contract.Requires<ArgumentException>(value == null || !Double.IsNaN(value.High), "The InstrumentRange.High property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            _instrumentRange = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private UARange _instrumentRange;


    /// <summary>
    /// Defines the value range likely to be obtained in normal operation.
    /// It is intended for such use as automatically scaling a bar graph display.
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [UANode(BrowsePath = ".[EURange]")]
    [UAData]
    [NotNull]
    [Description("Defines the value range likely to be obtained in normal operation. It is intended for such use as automatically scaling a bar graph display.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.MandatoryProperty")]
    public UARange EURange
    {
        [DebuggerStepThrough]
        get
        {
            // The getter promises a non-null result. This holds because the field is seeded with
            // DefaultEURange and the setter refuses null.
            Contract.Ensures(Contract.Result<UARange>() != null);
            return _euRange;
        }
        [DebuggerStepThrough]
        set
        {
            // Unlike InstrumentRange, null is refused here because EURange is marked as a
            // mandatory property. The checks that follow apply the same equal-bounds and NaN rules
            // as InstrumentRange.
            ContractUtils.RequiresNotNull(value, "value");
            Contract.Requires<ArgumentException>(value == null || !value.IsSingleValue, "The EURange property of OPC-UA AnalogItem node cannot contain an empty range (a range with the same High and Low values).");
            Contract.Requires<ArgumentException>(value == null || !Double.IsNaN(value.Low), "The EURange.Low property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            Contract.Requires<ArgumentException>(value == null || !Double.IsNaN(value.High), "The EURange.High property of OPC-UA AnalogItem node cannot contain a NaN value (not a number).");
            _euRange = value;
        }
    }

    /// <summary>
    /// Seeded from DefaultEURange when the object is created, so the EURange getter's postcondition
    /// and ObjectInvariant hold before any value is assigned.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UARange _euRange = DefaultEURange;


    /// <summary>
    /// Specifies the units for the DataItem’s value (e.g., DEGC, hertz, seconds).
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [UANode(BrowsePath = ".[EngineeringUnits]")]
    [UAData]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataItem’s")]
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Specifies the units for the DataItem’s value (e.g., DEGC, hertz, seconds).")]
    public UAEUInformation EngineeringUnits { get; set; }


    /// <summary>
    /// Determines whether the EURange property is set to its default value.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EURange")]
    [Description("Determines whether the EURange property is set to its default value.")]
    public bool IsDefaultEURange
    {
        // Compares against a range freshly built by DefaultEURange, so the result depends on how
        // UARange defines the == operator.
        [DebuggerStepThrough]
        get { return EURange == DefaultEURange; }
    }


    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a textual description of this object's value.
    /// </summary>
    /// <returns>
    /// The textual description.
    /// </returns>
    public override string ToString()
    {
        StringBuilder result = new StringBuilder();
        result.Append(base.ToString());
        // When the node carries an exception, only the base text is returned and the units and
        // ranges are left out.
        if (Exception == null)
        {
            if (EngineeringUnits != null)
                result.AppendFormat(CultureInfo.InvariantCulture, " {0}", EngineeringUnits);
            // EURange is appended every time because it is never null, while the units and
            // InstrumentRange are added only when set. Invariant culture keeps the text the same
            // on every locale.
            result.AppendFormat(CultureInfo.InvariantCulture, "; EURange: {0}", EURange);
            if (InstrumentRange != null)
                result.AppendFormat(CultureInfo.InvariantCulture, "; InstrumentRange: {0}", InstrumentRange);
        }
        return result.ToString();
    }

    #endregion

    #region Table-Driven Code

    /// <summary>
    /// Default implementation for the EURange property.
    /// </summary>
    [NotNull]
    private static UARange DefaultEURange
    {
        [DebuggerStepThrough]
        get
        {
            Contract.Ensures(Contract.Result<UARange>() != null);
            // Low 0.0 and High 100.0 pass both the equal-bounds and NaN checks of the EURange
            // setter, so ResetEURange can assign this value through the setter without failing.
            return UARange.Create(0.0, 100.0);
        }
    }

    #endregion

    #region Private Methods

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // The EU range backing field must stay non-null after every public member runs. The field
        // initializer and the setter's null check together keep this rule.
        Contract.Invariant(_euRange != null);
    }

    #endregion

    #region Private Methods for Visual Studio Designer Support

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    private void ResetEURange()
    {
        // Assigns through the property setter, so the default goes through the same checks as any
        // other range.
        EURange = DefaultEURange;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    private bool ShouldSerializeEURange()
    {
        // Asks for serialization only when the range differs from the 0 to 100 default, using the
        // same comparison as IsDefaultEURange.
        return EURange != DefaultEURange;
    }

    #endregion

}

}
