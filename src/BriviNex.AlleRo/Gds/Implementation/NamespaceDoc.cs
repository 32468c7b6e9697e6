namespace BriviNex.EasyOpc.UA.Gds.Implementation;

/// <summary>This namespace, currently internal, will contain clients for various UA-based Pull Model services.</summary>
class NamespaceDoc
{
    // This file is not necessary, but useful for generating a namespace documentation comment.
}
