/*
 * Tells whether a `NodeClass` value is one of the eight concrete node classes.
 */
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of the <b>NodeClass</b> class.
/// </summary>
internal static class NodeClassUtilities
{
    public static bool IsValid(NodeClass nodeClass)
    {
        // `Unspecified`, and any value cast from an integer outside the listed members, falls to
        // the default and returns false.
        switch (nodeClass)
        {
            case NodeClass.Object:
            case NodeClass.Variable:
            case NodeClass.Method:
            case NodeClass.ObjectType:
            case NodeClass.VariableType:
            case NodeClass.ReferenceType:
            case NodeClass.DataType:
            case NodeClass.View:
                return true;
            default:
                return false;
        }
    }
}
