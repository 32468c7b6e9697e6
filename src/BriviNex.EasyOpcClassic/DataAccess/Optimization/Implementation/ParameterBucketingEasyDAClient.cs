/*
 * Coarsens the group parameters of each request before the delegating base passes them on. Update
 * rate and percent deadband become an integer class on a logarithmic scale, truncated toward zero,
 * and are then turned back into one representative value, so all values in one class come out
 * equal. Locale keeps only its low 16 bits. The bucket densities are read from Parameters on every
 * conversion, so replacing Parameters changes later transformations. The overridden flags declare
 * that group parameters are transformed, that the transformation cannot fail and that it is not
 * slow.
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

internal class ParameterBucketingEasyDAClient: Internal.DelegatingEasyDAClient
{
	public ParameterBucketingEasyDAClient([NotNull] IEasyDAClient innerClient)
		: base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private DAParameterBucketingParameters _parameters = new();

	/// <summary>
	/// Masks off all but the low 16 bits, so locales that differ only in the high word fall into
	/// one class; the unchecked cast cannot overflow because the result fits in 16 bits.
	/// </summary>
	[MustUseReturnValue]
	[Pure]
	private static int ClassFromLocale(long locale)
	{
		// OPC specification says locale ID is a 32-bit integer where the low word is LCID (see MS-LCID reference)
		return unchecked((int)(locale & 0xffff));
	}

	[MustUseReturnValue]
	[Pure]
	private static long ClassToLocale(int @class)
	{
		return @class;
	}

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public DAParameterBucketingParameters Parameters
	{
		get => this._parameters;
		set => this._parameters = value;
	}

	protected override bool DoesTransformGroupParameters => true;

	protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

	protected override bool ItemSubscriptionArgumentsTransformationIsSlow => false;

	/// <summary>
	/// Returns the original instance when bucketing changes none of the three values, otherwise a
	/// new one; it always succeeds.
	/// </summary>
	protected override ValueResult<DAGroupParameters> TransformGroupParameters(DAGroupParameters groupParameters)
	{
		int updateRateClass = this.ClassFromUpdateRate(groupParameters.RequestedUpdateRate);
		int percentDeadbandClass = this.ClassFromPercentDeadband(groupParameters.PercentDeadband);
		int localeClass = ClassFromLocale(groupParameters.Locale);

		int bucketedUpdateRate = this.ClassToUpdateRate(updateRateClass);
		float bucketedPercentDeadband = this.ClassToPercentDeadband(percentDeadbandClass);
		long bucketedLocale = ClassToLocale(localeClass);

		if (bucketedUpdateRate == groupParameters.RequestedUpdateRate &&
		    bucketedPercentDeadband == groupParameters.PercentDeadband && bucketedLocale == groupParameters.Locale)
		{
			return ValueResult.Success(groupParameters);
		}

		groupParameters = new DAGroupParameters(bucketedUpdateRate, bucketedPercentDeadband, bucketedLocale);
		return ValueResult.Success(groupParameters);
	}

	[MustUseReturnValue]
	[Pure]
	private int ClassFromPercentDeadband(float percentDeadband)
	{
		// Zero deadband gets the lowest class so it maps back to exactly 0; e.g. 2.5 percent at 10
		// buckets per decade gives log10(2.5)*10 = 3.98, truncated to class 3.
		return percentDeadband == 0
			? int.MinValue
			: (int)(Math.Log10(percentDeadband) * this.Parameters.PercentDeadbandBucketsPerDecade);
	}

	[MustUseReturnValue]
	[Pure]
	private int ClassFromUpdateRate(int updateRate)
	{
		// 0 and -1 are kept off the log scale as the two extreme classes, so they come back
		// unchanged from ClassToUpdateRate.
		switch (updateRate)
		{
			case 0:
				return int.MinValue;

			case -1:
				return int.MaxValue;

			default:
				return (int)(Math.Log10(updateRate) * this.Parameters.UpdateRateBucketsPerDecade);
		}
	}

	[MustUseReturnValue]
	[Pure]
	private float ClassToPercentDeadband(int @class)
	{
		float percentDeadband = @class == int.MinValue
			? 0
			: (float)MathUtilities.Exp10(@class / this.Parameters.PercentDeadbandBucketsPerDecade);

		// Adjust so that our percentDeadband is higher or equal to the given class
		if (this.ClassFromPercentDeadband(percentDeadband) < @class)
			percentDeadband *= 1f + 1f / this.Parameters.PercentDeadbandBucketsPerDecade;

		return percentDeadband;
	}

	[MustUseReturnValue]
	[Pure]
	private int ClassToUpdateRate(int @class)
	{
		int updateRate;
		switch (@class)
		{
			case int.MinValue:
				updateRate = 0;
				break;

			case int.MaxValue:
				updateRate = -1;
				break;

			default:
				updateRate = (int)MathUtilities.Exp10(@class / this.Parameters.UpdateRateBucketsPerDecade);
				break;
		}

		// Adjust so that our rate is higher or equal to the given class (-1 does not need adjusting)
		if (this.ClassFromUpdateRate(updateRate) < @class)
			updateRate++;
		return updateRate;
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
