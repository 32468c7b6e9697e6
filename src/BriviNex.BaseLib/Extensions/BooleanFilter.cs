using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions;

/// <summary>
/// Specifies which values of a Boolean condition pass a filter.
/// </summary>
/// <remarks>
/// The default value (<see cref="Always"/>) lets everything pass. See BooleanFilterExtension.Pass.
/// </remarks>
[ComVisible(false)]
[CLSCompliant(true)]
public enum BooleanFilter
{
	/// <summary>
	/// Passes regardless of the value.
	/// </summary>
	[Description("Passes regardless of the value.")]
	Always = 0,

	/// <summary>
	/// Never passes.
	/// </summary>
	[Description("Never passes.")]
	Never = 1,

	/// <summary>
	/// Passes when the value is true.
	/// </summary>
	[Description("Passes when the value is true.")]
	WhenTrue = 2,

	/// <summary>
	/// Passes when the value is false.
	/// </summary>
	[Description("Passes when the value is false.")]
	WhenFalse = 3,
}
