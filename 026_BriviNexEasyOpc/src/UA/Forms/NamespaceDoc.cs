namespace BriviNex.EasyOpc.UA.Forms
{

#region Summary

/// <summary>
/// Windows Forms components for OPC UA.
/// </summary>

#endregion
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
}
