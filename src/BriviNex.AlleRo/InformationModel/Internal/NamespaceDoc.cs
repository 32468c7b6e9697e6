using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal
{

/// <summary>
/// This class exists just to provide a place for namespace documentation.
/// </summary>
class NamespaceDoc
{
}

}
