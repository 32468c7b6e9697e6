namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// <para>
/// The namespace contains common Windows Forms controls and classes.
/// </para>
/// </summary>
internal class NamespaceDoc
{
}
}
