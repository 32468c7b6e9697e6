namespace BriviNex.BaseLib.Forms.Utilities
{
    /// <summary>
    /// Utilities for forms and controls.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
