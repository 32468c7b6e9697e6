namespace BriviNex.EasyOpc.DataAccess.Navigation.Internal;


/// <summary>
/// A pseudoclass used to document the namespace.
/// </summary>
/// 
/// <remarks>
/// The elements contained in this namespace are not intended for direct use by applications.
/// </remarks>
/// 
internal class NamespaceDoc
{
}
