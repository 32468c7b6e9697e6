// This file is here so that the XML comments can be placed here.

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Not for direct use. It contains no functionality but only namespace-level documentation.
    ///
    /// This namespace provides part of SDK interface which is more "advanced" in nature; for example it provides an API into the internal
    /// parser implementation. Comply with the System Architecture to use this API in an acceptable manner.
    /// </summary>
    class NamespaceDoc { }
}
