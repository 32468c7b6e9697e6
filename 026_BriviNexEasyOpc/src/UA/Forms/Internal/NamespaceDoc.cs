namespace BriviNex.EasyOpc.UA.Forms.Internal
{

#region Internal summary

/// <summary>
/// Internal handling of browsing support in OPC UA Easy components.
/// </summary>

#endregion

[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
}
