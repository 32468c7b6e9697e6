#region Summary summary

/// <summary>
/// Provides UI components that serve as <strong>browsing</strong> objects.
/// </summary>

#endregion

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
/// <summary>
/// This type has no members and carries only the namespace summary above.
/// </summary>
[System.Runtime.CompilerServices.CompilerGenerated]
class NamespaceDoc
{
}
}
