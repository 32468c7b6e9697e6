/*
 * Holds a scalar custom data value of any object type, or null, along with the type metadata kept
 * by CustomData. Clone calls the copy constructor: the base copies the type id and namespace
 * table, and the value is passed through ObjectUtilities.WeakClone.
 */
namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// BriviNex.EasyOpc.UA.Sdk.SimpleCustomData.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
internal sealed class SimpleCustomData : CustomData
{
    /// <summary>
    /// Only typeId and namespaceTable are checked for null. Both the value and the schema header
    /// may be null.
    /// </summary>
    public SimpleCustomData(
        [JetBrains.Annotations.NotNull] Opc.Ua.ExpandedNodeId typeId,
        [JetBrains.Annotations.CanBeNull] Opc.Ua.DataTypeSchemaHeader dataTypeSchemaHeader,
        [JetBrains.Annotations.NotNull] Opc.Ua.NamespaceTable namespaceTable,
        [JetBrains.Annotations.CanBeNull] object value
        )
        : base(
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(typeId, nameof(typeId)),
            dataTypeSchemaHeader,
            BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(namespaceTable, nameof(namespaceTable))
            )
    {
        this.Value = value;
    }

    public SimpleCustomData(
        [JetBrains.Annotations.NotNull] SimpleCustomData simpleCustomData
        )
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(simpleCustomData, nameof(simpleCustomData)))
    {
        // The source value, which may be null, is handed to WeakClone, and how deep the copy goes
        // is decided inside that helper.
        this.Value = BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.WeakClone(simpleCustomData.Value);
    }

    [JetBrains.Annotations.CanBeNull]
    public object Value { get; }

    public override object Clone()
    {
        return new SimpleCustomData(this);
    }
}
