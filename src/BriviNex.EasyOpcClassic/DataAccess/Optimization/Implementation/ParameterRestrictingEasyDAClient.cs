/*
 * Limits the group parameters of each request before the delegating base passes them on. The
 * requested update rate is held between FastestUpdateRate and SlowestUpdateRate, and the percent
 * deadband between LowestPercentDeadband and HighestPercentDeadband, while the locale passes
 * through. The overridden flags declare that group parameters are transformed, that the
 * transformation cannot fail and that it is not slow.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

// ----------------------------------------------------------------------------

internal class ParameterRestrictingEasyDAClient: Internal.DelegatingEasyDAClient
{
	public ParameterRestrictingEasyDAClient([NotNull] IEasyDAClient innerClient)
		: base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private DAParameterRestrictingParameters _parameters = new();

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public DAParameterRestrictingParameters Parameters
	{
		get => this._parameters;
		set => this._parameters = value;
	}

	protected override bool DoesTransformGroupParameters => true;

	protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

	protected override bool ItemSubscriptionArgumentsTransformationIsSlow => false;

	/// <summary>
	/// Returns the original instance when neither limit changes a value, so only out-of-range
	/// requests get a new DAGroupParameters; the limits are read from the current Parameters on
	/// each call.
	/// </summary>
	protected override ValueResult<DAGroupParameters> TransformGroupParameters(DAGroupParameters groupParameters)
	{
		int restrictedUpdateRate = MathUtilities.Limit(groupParameters.RequestedUpdateRate,
			this._parameters.FastestUpdateRate, this._parameters.SlowestUpdateRate);
		float restrictedPercentDeadband = MathUtilities.Limit(groupParameters.PercentDeadband,
			this._parameters.LowestPercentDeadband, this._parameters.HighestPercentDeadband);
		// Locale is never restricted and only takes part in the equality check below.
		long restrictedLocale = groupParameters.Locale;

		if (restrictedUpdateRate == groupParameters.RequestedUpdateRate &&
		    restrictedPercentDeadband == groupParameters.PercentDeadband &&
		    restrictedLocale == groupParameters.Locale)
		{
			return ValueResult.Success(groupParameters);
		}

		groupParameters = new DAGroupParameters(restrictedUpdateRate, restrictedPercentDeadband, restrictedLocale);
		return ValueResult.Success(groupParameters);
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
