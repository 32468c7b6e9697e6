namespace BriviNex.EasyOpc.UA.Forms.Connectivity
{

#region Summary

/// <summary>
/// Provides <strong>browse nodes and node presentation</strong>
/// for OPC UA Connectivity objects (browse point services, binding instances and live mappings).
/// </summary>

#endregion
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
}
