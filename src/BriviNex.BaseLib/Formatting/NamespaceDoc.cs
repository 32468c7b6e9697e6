namespace BriviNex.BaseLib.Formatting;

/// <summary>
///    The <b>BriviNex.BaseLib.Formatting</b> contains types supporting implementation of <see cref="System.IFormattable"/>
///    on top of .NET platform, including mechanism implementations for our custom formatter.
/// </summary>
internal class NamespaceDoc
{
}
