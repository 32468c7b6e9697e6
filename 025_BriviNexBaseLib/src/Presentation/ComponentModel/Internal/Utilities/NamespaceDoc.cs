namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{

    /// <summary>
    /// Presentation-related utilities for the component model.
    /// </summary>
    /// <remarks>
    /// <note type="implementnotes">
    /// None of the classes in this namespace are intended for public consumption.
    /// </note>
    /// </remarks>
    internal class NamespaceDoc
    {
    }

}
