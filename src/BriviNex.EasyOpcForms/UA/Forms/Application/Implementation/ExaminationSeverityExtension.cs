using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Examination;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Conversion of <see cref="ExaminationSeverity"/> to <see cref="StatusInfo"/>.
    /// </summary>
    internal static class ExaminationSeverityExtension
    {
        /// <summary>
        /// Unknown stays unknown; information, hints and suggestions are normal; warnings and errors stay what they are.
        /// </summary>
        public static StatusInfo ToStatusInfo(this ExaminationSeverity examinationSeverity)
        {
            switch (examinationSeverity)
            {
                case ExaminationSeverity.Unknown:
                    return StatusInfo.Unknown;
                case ExaminationSeverity.Warning:
                    return StatusInfo.Warning;
                case ExaminationSeverity.Error:
                    return StatusInfo.Error;
                default:
                    return StatusInfo.Normal;
            }
        }
    }
}
