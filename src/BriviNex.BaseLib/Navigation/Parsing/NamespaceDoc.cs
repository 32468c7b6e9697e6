namespace BriviNex.BaseLib.Navigation.Parsing
{
/// <summary>
/// Namespace documentation stub.
/// </summary>
// This class is needed because of bugs in the SandcastleVisualBuilder
class NamespaceDoc
{
}

}
