#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.NodeSpace;

/// <summary/>
internal class NamespaceDoc
{
}
