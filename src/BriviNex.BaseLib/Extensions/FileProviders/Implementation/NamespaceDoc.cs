namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

#region Using directives

#endregion

// NOTE: Not exposed.
internal class NamespaceDoc
{
}
