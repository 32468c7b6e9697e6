using BriviNex.BaseLib.Navigation.Parsing;
using BriviNex.BaseLib.Navigation.Parsing.ComTypes;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes
{
/// <summary>
/// A parser for browse paths.
/// </summary>

internal class NamespaceDoc
{
}

}
