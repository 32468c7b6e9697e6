/*
 * Holds a PubSub namespace URI; as a const, its text is compiled into each caller.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
static class PubSubUriStrings
{
    ///////////////////////////////////////////////////////////////////////
    #region Constants

    public const string PubSubNamespace = @"http://brivinex.com/OpcUA/PubSub";

    #endregion
}

}
