namespace BriviNex.BaseLib.ComponentModel.Referencing.Implementation
{
/// <summary>This class does not exist, it is only here to provide namespace-level documentation.</summary>
/// <remarks>
///   <para>This namespace supports referencing member within objects.</para>
/// </remarks>
internal class NamespaceDoc
{
}
}
