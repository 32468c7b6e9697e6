/*
 * Variable node for the property type definition, with the same two type parameters, that adds no
 * members and differs from its generic base only by its display name and type-definition
 * attribute.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.LiveMapping;

namespace BriviNex.EasyOpc.UA.InformationModel
{
[ComVisible(false)]
[DisplayName("OPC-UA Property Node")]
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=68")] // PropertyType
public class UAPropertyNode<TValue, TAttribute>: UABaseVariable<TValue, TAttribute>
{
}

}
