namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// This class exists only to provide namespace-level documentation.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    class NamespaceDoc
    {
    }
}
