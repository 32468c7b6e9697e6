namespace BriviNex.EasyOpc.UA.PubSub.Extensions;

/// <exclude/>
internal class NamespaceDoc
{
} // class NamespaceDoc
