namespace BriviNex.BaseLib.Communication.Udp;

#region Overview
/// <summary>
/// Overview.
/// </summary>
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
#endregion
