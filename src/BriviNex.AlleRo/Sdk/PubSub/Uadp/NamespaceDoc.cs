using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// NamespaceDoc.
/// </summary>
[InternalOnlyNamespace(true, true)]
class NamespaceDoc;
