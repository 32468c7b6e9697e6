using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Analysis
{
    #region GenericDiagnosticSeverity

    /// <summary>
    /// The severity of a message, which may show in a user interface.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public enum GenericDiagnosticSeverity
    {
        // Do not change constant values

        /// <summary>
        /// No indication of severity.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "none")]
        None = 0,

        /// <summary>
        /// Hide the message.
        /// </summary>
        Hidden = 0x01,

        /// <summary>
        /// Informational message.
        /// </summary>
        Info = 0x02,

        /// <summary>
        /// Warning message.
        /// </summary>
        Warning = Info | Hidden,

        /// <summary>
        /// Error message.
        /// </summary>
        Error = 0x04,

        /// <summary>
        /// A hint; treated like <see cref="Hidden"/>.
        /// </summary>
        Hint = Hidden,
    }

    #endregion
}
