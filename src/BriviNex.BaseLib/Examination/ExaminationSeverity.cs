using System.ComponentModel;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Examination;

/// <summary>
/// Describes a severity of the examination outcome.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[Designable]
[DisplayName2("Examination Severity")]
[Description("Describes a severity of the examination outcome.")]
public enum ExaminationSeverity
{
	/// <summary>
	/// Unknown severity (e.g. examination did not have the opportunity to run).
	/// </summary>
	[DisplayName2("Unknown")]
	Unknown = 0,

	/// <summary>
	/// Informational. No action is needed.
	/// </summary>
	[DisplayName2("Information")]
	Information = 1,

	/// <summary>
	/// Hint that some action might be beneficial.
	/// </summary>
	[DisplayName2("Hint")]
	Hint = 2,

	/// <summary>
	/// Suggestion that some action should be done.
	/// </summary>
	[DisplayName2("Suggestion")]
	Suggestion = 3,

	/// <summary>
	/// Warning that action will be definitely needed.
	/// </summary>
	[DisplayName2("Warning")]
	Warning = 4,

	/// <summary>
	/// An error. The operation will not fully succeed until the problem is corrected.
	/// </summary>
	[DisplayName2("Error")]
	Error = 5
}
