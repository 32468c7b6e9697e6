using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Interaction;

/// <summary>
///   Contains system independent types for various user interaction technologies.
/// </summary>
[UsedImplicitly]
class NamespaceDoc
{
}
