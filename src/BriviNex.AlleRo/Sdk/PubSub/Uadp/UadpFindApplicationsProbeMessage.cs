namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpFindApplicationsProbeMessage : UadpDiscoveryProbeMessage
    {
        #region Construction
        /// <summary>
        /// The probe type is fixed at 2, and this probe carries no other fields.
        /// </summary>
        public UadpFindApplicationsProbeMessage() : base(2) { }
        #endregion
    }
}
