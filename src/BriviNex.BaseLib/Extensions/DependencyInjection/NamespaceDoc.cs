namespace BriviNex.BaseLib.Extensions.DependencyInjection;

/// <summary/>
internal class NamespaceDoc
{
}
