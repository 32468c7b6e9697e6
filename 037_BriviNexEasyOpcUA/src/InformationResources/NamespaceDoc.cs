namespace BriviNex.EasyOpc.UA.InformationResources;

/// <summary>
/// Namespace BriviNex.EasyOpc.UA.InformationResources contains classes that define the respective information resources.
/// </summary>
internal class NamespaceDoc;
