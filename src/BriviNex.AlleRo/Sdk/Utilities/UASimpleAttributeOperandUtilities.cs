/*
 * Converts an SDK `SimpleAttributeOperand` into a `UASimpleAttributeOperand`, replacing missing or
 * unconvertible parts with null or empty values. `CreateFrom` allocates a new instance and calls
 * `AssignFrom` on it.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for converting SDK instances of the <classish ref="Opc.Ua.SimpleAttributeOperand"/> class to/from
/// EOUA instances of the <classish ref="UASimpleAttributeOperand"/> class.
/// </summary>
internal static class UASimpleAttributeOperandUtilities
{
    public static void AssignFrom([NotNull] UASimpleAttributeOperand uaSimpleAttributeOperand, [NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand, [NotNull] UAConverter converter)
    {
        // The attribute id is cast through `int`, relying on matching numeric values.
        uaSimpleAttributeOperand.AttributeId = (UAAttributeId)(int)sdkSimpleAttributeOperand.AttributeId;
        UANodeId uaTypeId = null;
        // Conversion is skipped for a null type definition, leaving `uaTypeId` null so that the
        // next line stores `UANodeId.Null`.
        if (sdkSimpleAttributeOperand.TypeDefinitionId != null)
            converter.ConvertToNodeId(sdkSimpleAttributeOperand.TypeDefinitionId, out uaTypeId);
        uaSimpleAttributeOperand.TypeId = uaTypeId ?? UANodeId.Null;
        UAIndexRangeList uaIndexRangeList = null;
        // The index range is parsed only when it is present; a null parse result falls back to
        // `UAIndexRangeList.Empty`.
        if (sdkSimpleAttributeOperand.IndexRange != null)
            UAIndexRangeList.TryParse(sdkSimpleAttributeOperand.IndexRange, out uaIndexRangeList);
        uaSimpleAttributeOperand.IndexRangeList = uaIndexRangeList ?? UAIndexRangeList.Empty;

        // The collection is replaced on each call, so names from an earlier assignment are
        // discarded.
        uaSimpleAttributeOperand.QualifiedNames = new UAQualifiedNameCollection();
        var qualifiedNames = sdkSimpleAttributeOperand.BrowsePath;
        if (qualifiedNames != null)
        {
            foreach (var qualifiedName in qualifiedNames)
            {
                // A null element, or a non-null return from `ConvertToQualifiedName`, yields
                // `UAQualifiedName.Null`. The output therefore keeps one entry per browse path
                // element; for example, [a, null, c] becomes [a, Null, c].
                var uaQualifiedName = qualifiedName == null || converter.ConvertToQualifiedName(qualifiedName, out var uaQualifiedNameStuff) != null
                    ? UAQualifiedName.Null
                    : uaQualifiedNameStuff;
                uaSimpleAttributeOperand.QualifiedNames.Add(uaQualifiedName);
            }
        }
    }

    [NotNull]
    public static UASimpleAttributeOperand CreateFrom([NotNull] SimpleAttributeOperand sdkSimpleAttributeOperand, [NotNull] UAConverter converter)
    {
        var result = new UASimpleAttributeOperand();
        AssignFrom(result, sdkSimpleAttributeOperand, converter);
        return result;
    }
}
