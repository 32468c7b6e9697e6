namespace BriviNex.EasyOpc.DataAccess.Engine;

/// <exclude/>
// ReSharper disable once UnusedMember.Global
internal class NamespaceDoc
{
}
