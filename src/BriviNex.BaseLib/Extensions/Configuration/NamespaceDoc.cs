namespace BriviNex.BaseLib.Extensions.Configuration;

/// <summary/>
internal class NamespaceDoc
{
}
