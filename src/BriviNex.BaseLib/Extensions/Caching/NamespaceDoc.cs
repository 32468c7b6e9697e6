namespace BriviNex.BaseLib.Extensions.Caching;

/// <summary/>
internal class NamespaceDoc
{
}
