namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{

#region Summary

/// <summary>
/// WinForm controls for displaying and manipulating EasyOPC items
/// in a live fashion (that is, the controls are automatically synchronized with the status of corresponding OPC items).
/// </summary>

#endregion
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
}
