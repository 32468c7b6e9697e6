namespace BriviNex.BaseLib.Design
{
/// <summary>
///     Contains base classes and interfaces supporting custom designers, custom UI editors, custom type converters,
///     and custom serializers for use at design time.
/// </summary>
internal class NamespaceDoc
{
}
}
