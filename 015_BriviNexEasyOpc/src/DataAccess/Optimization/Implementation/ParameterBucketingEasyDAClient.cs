using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
#pragma warning disable 1591
    /// <summary>
    /// EasyDAClient that converts a group <see cref="DAGroupParameters.RequestedUpdateRate">RequestedUpdateRate</see> and
    /// <see cref="DAGroupParameters.PercentDeadband">PercentDeadband</see> to "buckets" that can be used by other components
    /// in the client chain (typically subscription and item value cache).
    /// </summary>
    internal class ParameterBucketingEasyDAClient : DelegatingEasyDAClient
    {
        // ReSharper disable NotNullMemberIsNotInitialized

        /// <summary>
        /// Provides access to the <see cref="DAParameterBucketingParameters">DAParameterBucketingParameters</see> object
        /// of this client.
        /// </summary>
        [NotNull]
        [InvalidValue(typeof(ArgumentNullException))]
        public DAParameterBucketingParameters Parameters { get; set; } = new();

        // ReSharper restore NotNullMemberIsNotInitialized

        /// <summary>
        /// Constructor, used internally.
        /// </summary>
        public ParameterBucketingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// Returns whether the implementation does transform group parameters at all.
        /// </summary>
        protected override bool DoesTransformGroupParameters => true;

        /// <summary>
        /// Returns whether the implementation can fail.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationCanFail => false;

        /// <summary>
        /// Returns whether the implementation is "slow" and as such should be avoided for real-time processing.
        /// </summary>
        protected override bool ItemSubscriptionArgumentsTransformationIsSlow => false;

        /// <summary>
        /// Uses only the low 16 bits of the locale as its class, so locales that differ only above
        /// those bits map to the same value.
        /// </summary>
        [Pure]
        private static int ClassFromLocale(long locale)
        {
            return (int) (locale & 0xffff);
        }

        [Pure]
        private static long ClassToLocale(int @class)
        {
            return @class;
        }

        /// <summary>
        /// Transforms the supplied group parameters, using the <see cref="Parameters">Parameters</see> object.
        /// </summary>
        protected override ValueResult<DAGroupParameters> TransformGroupParameters(DAGroupParameters groupParameters)
        {
            // Get the classes
            int updateRateClass = ClassFromUpdateRate(groupParameters.RequestedUpdateRate);
            // Each value is mapped to a logarithmic bucket index and back, so nearby values
            // collapse to a single representative.
            int percentDeadbandClass = ClassFromPercentDeadband(groupParameters.PercentDeadband);
            int localeClass = ClassFromLocale(groupParameters.Locale);

            // Convert to value
            int updateRate = ClassToUpdateRate(updateRateClass);
            float percentDeadband = ClassToPercentDeadband(percentDeadbandClass);
            long locale = ClassToLocale(localeClass);

            // Check for trivial case
            if ((updateRate == groupParameters.RequestedUpdateRate)
                && (percentDeadband == groupParameters.PercentDeadband)
                && (locale == groupParameters.Locale))
            {
                // Nothing changed
                return ValueResult.Success(groupParameters);
            }

            // Replace the values
            groupParameters = new DAGroupParameters(updateRate, percentDeadband, locale);

            return ValueResult.Success(groupParameters);
        }

        [Pure]
        private int ClassFromPercentDeadband(float percentDeadband)
        {
            if (percentDeadband == 0)
                return int.MinValue;

            // Truncation goes toward zero. With 10 buckets per decade, 2.5% gives log10 ≈ 0.398,
            // which becomes class 3.
            return (int) (System.Math.Log10(percentDeadband) * Parameters.PercentDeadbandBucketsPerDecade);
        }

        [Pure]
        private int ClassFromUpdateRate(int updateRate)
        {
            // Special cases
            if (updateRate == DAGroupParameters.ReadFastestPossible)
                return int.MinValue;

            // The two special update rates are given the extreme class values so they survive the
            // round trip unchanged.
            if (updateRate == DAGroupParameters.NoAsyncUpdates)
                return int.MaxValue;

            // With 10 buckets per decade, 1000 ms gives class 30, which maps back to 1000 ms.
            return (int) (System.Math.Log10(updateRate) * Parameters.UpdateRateBucketsPerDecade);
        }

        [Pure]
        private float ClassToPercentDeadband(int @class)
        {
            // Class int.MinValue stands only for a zero deadband, so it maps straight back to no
            // deadband.
            float percentDeadband = @class == int.MinValue
                ? DAGroupParameters.DeadbandNone
                : (float) MathUtilities.Exp10((double) @class / Parameters.PercentDeadbandBucketsPerDecade);

            // ReSharper disable once InvertIf
            if (ClassFromPercentDeadband(percentDeadband) < @class)
            {
                // The conversion produced slightly lower value, this could happen due to floating point precision.
                // We compensate by slightly increasing the percent deadband. If this not done, two equal values
                // can produce an infinite loop in the caller.
                percentDeadband *= (1f + (1f / Parameters.PercentDeadbandBucketsPerDecade));
            }

            return percentDeadband;
        }

        [Pure]
        private int ClassToUpdateRate(int @class)
        {
            // Special cases
            if (@class == int.MinValue)
                return DAGroupParameters.ReadFastestPossible;

            if (@class == int.MaxValue)
                return DAGroupParameters.NoAsyncUpdates;

            // With 10 buckets per decade, class 27 gives 10^2.7 ≈ 501.19, which is truncated to
            // 501 ms.
            int updateRate = (int) MathUtilities.Exp10((double) @class / Parameters.UpdateRateBucketsPerDecade);

            // ReSharper disable once InvertIf
            if (ClassFromUpdateRate(updateRate) < @class)
            {
                // The conversion produced slightly lower value, this could happen due to floating point precision.
                // We compensate by slightly increasing the percent update rate. If this not done, two equal values
                // can produce an infinite loop in the caller.
                ++updateRate;
            }

            return updateRate;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable once UnusedMember.Local, NotNullMemberIsNotInitialized
            System.Diagnostics.Contracts.Contract.Invariant(Parameters != null);
        }
    }
#pragma warning restore 1591
}
