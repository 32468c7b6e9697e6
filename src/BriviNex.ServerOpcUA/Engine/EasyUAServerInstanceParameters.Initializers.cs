using System;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Engine;

partial class EasyUAServerInstanceParameters
{
	/// <summary>
	/// Determines whether the monitored items should be polled in parallel.
	/// </summary>
	/// <remarks>
	/// Inspired by OPC UA Sample Server.
	/// </remarks>
	[DefaultValue(DefaultParallelPolling)]
	[Description("Determines whether the server is allowed to poll for the monitored items in parallel.")]
	[DisplayName("Parallel Polling")]
	[PropertyBehavior(true)] // BL0020 "Add extended attribute PropertyBehavior for user properties"
	[ThrowsNothing]
	public bool ParallelPolling { get; set; } = DefaultParallelPolling;

	/// <summary>
	/// Gets or sets the minimum sampling interval value.
	/// </summary>
	[DefaultValue(DefaultMinimumSamplingInterval)]
	[Description("The minimum sampling interval that the sever will use with its variables. In milliseconds.")]
	[DisplayName("Minimum Sampling Interval")]
	[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
	[PropertyBehavior(true)] // BL0020 "Add extended attribute PropertyBehavior for user properties"
	[RefreshProperties(RefreshProperties.All)]
	[UnitOfMeasure("ms")]
	[ValidValue(-1)]
	[ValidValue(0)]
	[ValidValue(1)]
	[ValidValue(2000)]
	[ValidValue(int.MaxValue)]
	[ValueLimits(1, int.MaxValue)]
	public int MinimumSamplingInterval
	{
		[Pure]
		[ThrowsNothing]
		get => _minimumSamplingInterval;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set
		{
			// The setter accepts -1 and 0 even though ValueLimits declares a lower limit of 1. The
			// ValidValue attributes list -1 and 0 as accepted.
			Always.Requires<ArgumentOutOfRangeException>(value >= -1, nameof(value));
			_minimumSamplingInterval = value;
		}
	}
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int _minimumSamplingInterval = DefaultMinimumSamplingInterval;

	/// <summary>
	/// Instructs the OPC UA Server component to restrict the visibility of its diagnostic nodes to limit the sensitive information
	/// provided to Clients. This property returns whether this behavior is requested.
	/// </summary>
	/// <remarks>
	/// Currently (2022-01-30), <see href="https://reference.opcfoundation.org/Core/Part13/v104/docs/8.1">OPC UA Specification Part 13</see> 
	/// indicates that server diagnostics should be available only for privileged users, but does not define what is really a privileged user. 
	/// Therefore some OPC UA Clients, such as UaExpert, may have difficulties to access server diagnostics after automatic zero-configuration authentication 
	/// with a non-privileged user (these user tokens are provided by the OPC UA Client unconditionally). 
	/// Set this property to <c>false</c> (the default) to ignore privileges and make server diagnostics visible to everyone or set it to <c>true</c> in high-security
	/// environments to restrict the visibility to privileged users only. Note that the OPC UA Specification may change in this area in future. 
	/// </remarks>
	[DefaultValue(false)]
	[Description("Determines whether nodes providing information about the server state for diagnostic purposes are restricted in visibility.")]
	[DisplayName("Restrict Diagnostics Visibility")]
	[PropertyBehavior(true)] // BL0020 "Add extended attribute PropertyBehavior for user properties"
	[ThrowsNothing]
	public bool RestrictDiagnosticsVisibility { get; set; }
}
