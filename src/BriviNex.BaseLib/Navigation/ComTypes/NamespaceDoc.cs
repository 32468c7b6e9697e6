namespace BriviNex.BaseLib.Navigation.ComTypes
{
/// <summary>
/// Namespace documentation stub.
/// </summary>
// This class is needed because of bugs in the SandcastleVisualBuilder
// ReSharper disable once UnusedMember.Local
class NamespaceDoc
{
}

}
