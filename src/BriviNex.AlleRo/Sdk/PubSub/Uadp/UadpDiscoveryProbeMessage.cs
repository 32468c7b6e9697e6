namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal abstract class UadpDiscoveryProbeMessage
    {
        #region Construction
        /// <summary>
        /// Each derived class passes in its own fixed probe type code. For example, the
        /// find-applications probe passes 2 and the publisher-information probe passes 1.
        /// </summary>
        protected UadpDiscoveryProbeMessage(byte probeType)
        {
            ProbeType = probeType;
        }
        #endregion

        // ----------------------------------------------------------------------------------------

        #region Object properties

        /// <summary>
        /// Determines the type of the probe message.
        /// </summary>
        public byte ProbeType { get; }

        #endregion
    }
}
