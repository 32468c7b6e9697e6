namespace BriviNex.EasyOpc.UA.InformationResources;

/// <exclude/>
internal class NamespaceDoc
{
}
