using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess;

/// <summary>
/// Represents an OPC-UA node of type DataItem.
/// </summary>
/// <remarks>
/// <para>
/// This VariableType defines the general characteristics of a DataItem.
/// All other DataItem Types derive from it.
/// The DataItemType derives from the BaseDataVariableType.
/// </para>
/// </remarks>
[ComVisible(false)]
[DisplayName("OPC-UA Data Item Node")]
[Description("This VariableType defines the general characteristics of a DataItem. All other DataItem Types derive from it. The DataItemType derives from the BaseDataVariableType.")]
[BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once HollowTypeName
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2365")]
public class UADataItemNode<TValue, TAttribute> : UABaseDataVariable<TValue, TAttribute>
{
    #region Construction

    /// <summary>
    /// Initializes core properties of a new instance of the <see cref="UADataItemNode{TValue, TAttribute}"/>
    /// to recommended default values.
    /// </summary>
    public UADataItemNode()
    {
    }

    #endregion

    #region Data Members

    /// <summary>
    /// Gets or sets the vendor-specific, human readable string that specifies how the value
    /// of this DataItem is calculated.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [DisplayName("Definition")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [LiveMapping.UANode(BrowsePath = ".[Definition]")]
    [LiveMapping.UAData]
    [Description("Vendor-specific, human readable string that specifies how the value of this DataItem is calculated.")]
    public string Definition { get; set; }

    /// <summary>
    /// Gets or sets the maximum precision that the server can maintain for the item based on restrictions
    /// in the target environment.
    /// </summary>
    [DefaultValue(null)]
    [DisplayName("Value Precision")]
    // ReSharper disable once HollowTypeName
    [BaseLib.LiveMapping.MappingTag("BriviNex.EasyOpc.UA.InformationModel.VariableProperty")]
    [LiveMapping.UANode(BrowsePath = ".[ValuePrecision]")]
    [LiveMapping.UAData]
    [Description("The maximum precision that the server can maintain for the item based on restrictions in the target environment.")]
    public double? ValuePrecision
    {
        get => _valuePrecision;
        set
        {
            // NaN passes this first check deliberately so that the second check reports it with
            // its own message; a value of 0 is accepted.
            Always.Requires(value == null || value.Value >= 0 || double.IsNaN(value.Value), "The ValuePrecision property of OPC-UA DataItem node cannot contain a negative number.");
            // Null means no precision is given; any finite or infinite non-negative value, such as
            // 0.001, is stored.
            Always.Requires(value == null || !double.IsNaN(value.Value), "The ValuePrecision property of OPC-UA DataItem node cannot contain a NaN value (not a number).");
            _valuePrecision = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double? _valuePrecision;

    #endregion
}
