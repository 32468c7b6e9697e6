// This file serves as a place where to put namespace documentation.

namespace BriviNex.BaseLib.Networking
{
#pragma warning disable CS1574, CS1591

    /// <summary>
    /// The namespace BriviNex.BaseLib.Networking contains internal classes and value domains related to networking.
    /// To keep the dependencies minimal, those functionalities are replicated in various frameworks rather
    /// than moved to "base" frameworks, such as BriviNex.BaseLib.
    /// </summary>
    internal class NamespaceDoc
    {
    }

#pragma warning restore CS1574, CS1591
}
