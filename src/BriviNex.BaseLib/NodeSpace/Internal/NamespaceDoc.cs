using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;


namespace BriviNex.BaseLib.NodeSpace.Internal
{
/// <exclude />
internal class NamespaceDoc
{
}

}
