using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Analysis.Extensions
{

/// <summary>
/// Extensions for conversion from <see cref="GenericDiagnosticSeverity"/> to other similar types.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class GenericDiagnosticSeverityExtension
{
    /// <summary>
    /// Converts the analyzer diagnostic severity to examination severity.
    /// </summary>
    /// <param name="genericDiagnosticSeverity">The generic diagnostic severity.</param>
    /// <returns>The resulting <see cref="ExaminationSeverity"/> value.</returns>
    public static ExaminationSeverity ToExaminationSeverity(this GenericDiagnosticSeverity genericDiagnosticSeverity)
    {
        // Each severity is mapped to exactly one examination severity. Values outside the enum
        // throw rather than falling back to a default.
        switch (genericDiagnosticSeverity)
        {
            // None and Hidden have no examination counterpart, so both become Unknown.
            case GenericDiagnosticSeverity.None:
            case GenericDiagnosticSeverity.Hidden:
                return ExaminationSeverity.Unknown;
            case GenericDiagnosticSeverity.Info:
                return ExaminationSeverity.Information;
            case GenericDiagnosticSeverity.Warning:
                return ExaminationSeverity.Warning;
            case GenericDiagnosticSeverity.Error:
                return ExaminationSeverity.Error;
            default:
                // The error id makes this failure separate from the one raised by ToStatusInfo.
                throw new ArgumentException("Generic diagnostic severity not convertible to examination severity.",
                        nameof(genericDiagnosticSeverity)).SetErrorId("BriviNex.{0D7DAA92}");
        }
    }

    /// <summary>
    /// Converts the analyzer diagnostic severity to status info.
    /// </summary>
    /// <param name="genericDiagnosticSeverity">The generic diagnostic severity.</param>
    /// <returns>The resulting <see cref="StatusInfo"/> value.</returns>
    public static StatusInfo ToStatusInfo(this GenericDiagnosticSeverity genericDiagnosticSeverity)
    {
        // Unlike ToExaminationSeverity, Info counts as Normal here, so only Warning and Error
        // raise the status level.
        switch (genericDiagnosticSeverity)
        {
            case GenericDiagnosticSeverity.None:
            case GenericDiagnosticSeverity.Hidden:
            case GenericDiagnosticSeverity.Info:
                return StatusInfo.Normal;
            case GenericDiagnosticSeverity.Warning:
                return StatusInfo.Warning;
            case GenericDiagnosticSeverity.Error:
                return StatusInfo.Error;
            // Undefined enum values throw instead of being treated as Normal.
            default:
                throw new ArgumentException("Generic diagnostic severity not convertible to status info.",
                    nameof(genericDiagnosticSeverity)).SetErrorId("BriviNex.{286F1F85}");
        }
    }
}

}
