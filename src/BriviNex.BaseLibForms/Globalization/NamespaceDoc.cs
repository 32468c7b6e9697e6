namespace BriviNex.BaseLib.Forms.Globalization
{

#region Internal Class NamespaceDoc
/// <summary>
/// This class serves as a placeholder for attributes related to the namespace that apply
/// to the namespace itself rather than to the 'package-level' declarations in the namespace.
/// </summary>
internal class NamespaceDoc
{
}
#endregion

}
