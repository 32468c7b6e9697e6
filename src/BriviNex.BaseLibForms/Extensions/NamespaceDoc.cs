namespace BriviNex.BaseLib.Forms.Extensions
{

/// <summary>
/// Namespace providing extension methods for Windows Forms types.
/// </summary>
internal class NamespaceDoc
{
}

}
