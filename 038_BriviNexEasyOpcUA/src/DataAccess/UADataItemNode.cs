using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.EasyOpc.UA.LiveMapping;
using BriviNex.EasyOpc.UA.Modelling;

using JetBrains.Annotations;


namespace BriviNex.EasyOpc.UA.DataAccess
{

/// <summary>
/// OPC-UA DataItem node.
/// </summary>
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=2365")]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class UADataItemNode<TValue, TAttribute> : UABaseDataVariable<TValue, TAttribute>
{

    #region Public Properties

    /// <summary>
    /// Vendor-specific, human readable string that specifies how the value of this DataItem is calculated.
    /// </summary>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [UANode(BrowsePath = ".[Definition]")]
    [UAData]
    [CanBeNull]
    [DefaultValue(null)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataItem")]
	[Description("Vendor-specific, human readable string that specifies how the value of this DataItem is calculated.")]
    public string Definition { get; set; }


    /// <summary>
    /// The maximum precision that the server can maintain for the item based on restrictions in the target environment.
    /// </summary>
    /// <remarks>
    /// <para>If the ValuePrecision is 0, then the valuePrecision is not limited except by the ability of the server to represent the number.</para>
    /// </remarks>
    [MappingTag("BriviNex.EasyOpc.UA.Modelling.VariableProperty")]
    [UANode(BrowsePath = ".[ValuePrecision]")]
    [UAData]
    [DefaultValue(null)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Description("The maximum precision that the server can maintain for the item based on restrictions in the target environment.")]
    public double? ValuePrecision
    {
        [DebuggerStepThrough]
        get { return _valuePrecision; }
        [DebuggerStepThrough]
        set
        {
            // NaN passes this first clause on purpose, so that the second clause is the one that
            // rejects it with its own message. Zero is allowed and means precision is unlimited.
            // Null means no precision is reported.
            Contract.Requires<ArgumentException>(!value.HasValue || value.Value >= 0.0 || Double.IsNaN(value.Value),
                "The ValuePrecision property of OPC-UA DataItem node cannot contain a negative number.");
            // This is evaluated after the sign check, so a NaN value always fails here.
            Contract.Requires<ArgumentException>(!value.HasValue || !Double.IsNaN(value.Value),
                "The ValuePrecision property of OPC-UA DataItem node cannot contain a NaN value (not a number).");
            _valuePrecision = value;
        }

    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double? _valuePrecision;

    #endregion

}

}
