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
    /// Clamps the requested update rate and percent deadband into the ranges set in Parameters; the
    /// locale is passed through unchanged.
    /// </summary>
    internal class ParameterRestrictingEasyDAClient : DelegatingEasyDAClient
    {
        // ReSharper disable NotNullMemberIsNotInitialized

        /// <summary>
        /// Provides access to the <see cref="DAParameterRestrictingParameters">DAParameterRestrictingParameters</see> object
        /// of this client.
        /// </summary>
        [NotNull]
        [InvalidValue(typeof(ArgumentNullException))]
        public DAParameterRestrictingParameters Parameters { get; set; } = new();

        // ReSharper restore NotNullMemberIsNotInitialized

        /// <summary>
        /// Constructor, used internally.
        /// </summary>
        public ParameterRestrictingEasyDAClient([NotNull] IEasyDAClient innerClient)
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
        /// Transforms the supplied group parameters, using the <see cref="Parameters">Parameters</see> object.
        /// </summary>
        protected override ValueResult<DAGroupParameters> TransformGroupParameters(DAGroupParameters groupParameters)
        {
            // Calculate new values
            int updateRate = MathUtilities.Limit(groupParameters.RequestedUpdateRate,
                Parameters.FastestUpdateRate, Parameters.SlowestUpdateRate);
            // The special update-rate and deadband values are clamped like any other number, so
            // they can be replaced when they fall outside the configured limits.
            float percentDeadband = MathUtilities.Limit(groupParameters.PercentDeadband,
                Parameters.LowestPercentDeadband, Parameters.HighestPercentDeadband);

            long locale = groupParameters.Locale;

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

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable once UnusedMember.Local, NotNullMemberIsNotInitialized
            System.Diagnostics.Contracts.Contract.Invariant(Parameters != null);
        }
    }
#pragma warning restore 1591
}
