using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Contracts
{
    /// <summary><include file='SummaryDoc.xml' path='doc/summary/class[@name="NamespaceDoc"]/node()' /></summary>
    internal class NamespaceDoc
    {
    }
}
