namespace BriviNex.BaseLib.Threading.Extensions
{
    // This class is here only to provide namespace documentation (using NDoc)
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    class NamespaceDoc
    {
    }
}
