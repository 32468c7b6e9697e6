namespace BriviNex.BaseLib.ComponentModel.Linking
{
/// <summary>This class does not exist, it is only here to provide namespace-level documentation.</summary>
/// <remarks>
///   <para>This namespace supports linking of object members.</para>
/// </remarks>
internal class NamespaceDoc
{
}
}
