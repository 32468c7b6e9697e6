namespace BriviNex.BaseLib.Forms.Common.Utilities
{
    /// <summary>
    /// Contains data structures and utilities that serve as a support for miscellaneous
    /// functions in the forms library.
    /// </summary>
    /// <remarks>
    /// This is not meant to be a host of re-usable components or utilities.
    /// For that kind of functionality, consider the <see cref="Common" /> namespace.
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
