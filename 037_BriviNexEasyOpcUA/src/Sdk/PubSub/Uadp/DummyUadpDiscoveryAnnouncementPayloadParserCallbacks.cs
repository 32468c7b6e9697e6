/*
 * Parser callbacks that refuse unknown UADP discovery announcement message types and ask the
 * parser not to parse message bodies.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    #region Type 'DummyUadpDiscoveryAnnouncementPayloadParserCallbacks'

    internal class DummyUadpDiscoveryAnnouncementPayloadParserCallbacks : IUadpDiscoveryAnnouncementPayloadParserCallbacks
    {
        #region Constructor

        /// <summary>
        /// Protected, so only derived classes can create instances.
        /// </summary>
        protected DummyUadpDiscoveryAnnouncementPayloadParserCallbacks()
        {
            // intentionally empty
        }


        #endregion

        #region IUadpDiscoveryAnnouncementPayloadParserCallbacks Members

        public bool AllowUnknownMessageTypes { get { return false; } }
        public bool ShouldParseBodies { get { return false; } }

        #endregion
    }

    #endregion
}
