namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Class doc for documentation only.
/// </summary>
[SuppressMessage("CodeQuality", "IDE0040:Add accessibility modifiers")]
class NamespaceDoc
{
}
