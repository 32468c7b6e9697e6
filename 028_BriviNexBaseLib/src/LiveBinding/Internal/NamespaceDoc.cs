namespace BriviNex.BaseLib.LiveBinding.Internal;

/// <summary>
/// Contains classes that support the inner workings of the <see cref="N:BriviNex.BaseLib.LiveBinding"/> namespace.
/// </summary>
/// <remarks>
/// <para>
/// It is safe to ignore this namespace.
/// </para>
/// </remarks>
class NamespaceDoc
{
}
