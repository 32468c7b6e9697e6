namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// Contains COM compatible structures similar to the ones in the .NET framework. When using these structures, the user is strongly encouraged
/// to obtain their counterparts from the <see cref="N:System"/> namespace using the "ToImplementation" method.
/// </summary>
/// <remarks>
/// <para>
/// If your application however exposes methods of its interfaces with parameters of COM compatible structures, you may encounter
/// import errors in client environments that are not compatible with .NET framework. In such case, you may decide to use the COM
/// compatible types. Be advised that this decision make your application fundamentally less efficient because it causes unnecessary
/// type copy operations. Therefore, this should be a last-resort option only.
/// </para>
/// </remarks>
class NamespaceDoc
{
}
