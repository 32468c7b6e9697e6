using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.InformationModel
{

/// <summary>
/// This class exists just to provide a place for namespace documentation.
/// </summary>
class NamespaceDoc
{
}

}
