using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Drawing
{
    /// <summary><include file='SummaryDoc.xml' path='doc/summary/class[@name="NamespaceDoc"]/node()' /></summary>
    internal class NamespaceDoc
    {
    }
}
