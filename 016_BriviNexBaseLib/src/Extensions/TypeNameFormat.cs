using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Type name format.
    /// </summary>
    [ComVisible(false)]
    [PublicAPI, Designable]
    public enum TypeNameFormat
    {
        /// <summary>
        /// None.
        /// </summary>
        None = 0,

        /// <summary>
        /// Fully qualified.
        /// </summary>
        FullyQualified = 1,

        /// <summary>
        /// Unqualified.
        /// </summary>
        Unqualified = 2,

        /// <summary>
        /// Qualified as needed.
        /// </summary>
        QualifiedAsNeeded = 3
    }
}
