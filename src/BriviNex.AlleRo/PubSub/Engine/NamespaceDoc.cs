namespace BriviNex.EasyOpc.UA.PubSub.Engine;

/// <exclude/>
internal class NamespaceDoc
{
} // class NamespaceDoc
