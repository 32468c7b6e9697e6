using System.Runtime.CompilerServices;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing {
    /// <summary>
    /// Provides browsing user interface controls and classes.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
