/*
 * Holds the table from type definition ID to node type, which DefineNodeType fills during
 * construction and FindNodeType reads; the shown code never removes entries.
 */
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.InformationModel;

// Fields in UAModel.

partial class UAModel
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [global::BriviNex.BaseLib.Annotations.ElementsNotNull]
    [global::JetBrains.Annotations.NotNull]
    private readonly global::System.Collections.Generic.Dictionary<
        global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId, global::System.Type> _nodeTypeDictionary
        = new global::System.Collections.Generic.Dictionary<global::BriviNex.EasyOpc.UA.AddressSpace.UANodeId, global::System.Type>();
}
