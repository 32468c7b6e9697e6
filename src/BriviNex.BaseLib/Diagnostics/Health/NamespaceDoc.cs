namespace BriviNex.BaseLib.Diagnostics.Health
{
    /// <summary>
    /// Provides interface and class types related to component health.
    /// </summary>
    class NamespaceDoc
    {
    }
}
