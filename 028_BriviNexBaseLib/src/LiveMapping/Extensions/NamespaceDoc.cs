using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping.Extensions
{
#region NamespaceDoc Class

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// The <see cref="NamespaceDoc"/> class only exists so that we can add namespace comments...
/// </summary>
internal class NamespaceDoc
{
}

/////////////////////////////////////////////////////////////////////////////

#endregion // NamespaceDoc Class

} // namespace BriviNex.BaseLib.LiveMapping.Extensions

////////////////////////////

namespace BriviNex.BaseLib.Generic
{

#region NamespaceDoc Class

/////////////////////////////////////////////////////////////////////////////

/// <summary>
/// The <see cref="NamespaceDoc"/> class only exists so that we can add namespace comments...
/// </summary>
internal class NamespaceDoc
{
}

/////////////////////////////////////////////////////////////////////////////

#endregion // NamespaceDoc Class

} // namespace BriviNex.BaseLib.Generic
