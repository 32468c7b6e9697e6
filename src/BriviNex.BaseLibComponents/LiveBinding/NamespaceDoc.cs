namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// Classes related to the WPF Live Binding mechanism.
    /// </summary>
    class NamespaceDoc
    {
    }
}
