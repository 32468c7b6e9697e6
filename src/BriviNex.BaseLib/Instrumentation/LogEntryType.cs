using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <summary>
    /// Specifies the type of log entry.
    /// </summary>
    /// <remarks>
    /// This is an analogue of <see cref="System.Diagnostics.EventLogEntryType"/> enumeration, because
    /// we do not want a dependency of the sole <c>BaseLibPrimitives</c> assembly on the
    /// <see cref="System.Diagnostics"/> namespace. The entries have the same numeric values,
    /// with an additional <see cref="None"/> entry.
    /// </remarks>
    [Guid("2A8CCD3B-A4E7-4B00-84BA-70A01B5F6085")]
    [ComVisible(true)]
    [Description("Specifies the type of log entry.")]
    public enum LogEntryType
    {
        /// <summary>
        /// None.
        /// </summary>
        [Description("None.")]
        None = 0,

        /// <summary>
        /// An error. This indicates a significant problem the user should know about;
        /// usually a loss of functionality or data.
        /// </summary>
        [Description("An error. This indicates a significant problem the user should know about; usually a loss of functionality or data.")]
        Error = 1,

        /// <summary>
        /// A warning. This indicates a problem that is not immediately significant,
        /// but that may signify conditions that could cause future problems.
        /// </summary>
        [Description("A warning. This indicates a problem that is not immediately significant, "
            + "but that may signify conditions that could cause future problems.")]
        Warning = 2,

        /// <summary>
        /// An information. This indicates a significant, successful operation.
        /// </summary>
        [Description("An information. This indicates a significant, successful operation.")]
        Information = 4,

        /// <summary>
        /// A success audit. Security: An indication that occurs when an audited access attempt is
        /// successful; for example, logging on successfully.
        /// </summary>
        [Description("A success audit. Security: An indication that occurs when an audited access attempt is "
            + "successful; for example, logging on successfully.")]
        SuccessAudit = 8,

        /// <summary>
        /// A failure audit. Security: An indication that occurs when an audited access attempt fails;
        /// for example, a failed attempt to open a file.
        /// </summary>
        [Description(@"A failure audit. Security: An indication that occurs when an audited access attempt fails; "
            + "for example, a failed attempt to open a file.")]
        FailureAudit = 16,

        [Description("A verbose entry. This indicates a detail that is of interest mainly when tracing.")]
        Verbose = 32,

        [Description("An information (the same as Information).")]
        Informational = Information,
    }
}
