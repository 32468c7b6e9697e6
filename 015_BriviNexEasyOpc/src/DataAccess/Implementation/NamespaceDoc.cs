namespace BriviNex.EasyOpc.DataAccess.Implementation
{
/// <summary>
/// The <see cref="BriviNex.EasyOpc.DataAccess.Implementation"/> namespace contains additional types
/// that may be useful when writing specific derived types of <see cref="IEasyDAClient"/> interface.
/// </summary>
class NamespaceDoc
{
}

} // BriviNex.EasyOpc.DataAccess.Implementation
