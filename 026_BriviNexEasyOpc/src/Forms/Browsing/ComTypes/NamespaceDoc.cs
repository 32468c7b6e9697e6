#if CODE_ANALYSIS 
using System.Diagnostics.Contracts;
#endif

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
