namespace BriviNex.BaseLib.Extensions
{
    // This class is used only for documentation comments. It is never instantiated.

    /// <summary>
    /// Extension methods, attributes, and other features for the .NET Framework
    /// <i>System.Reflection</i> namespace.
    /// </summary>
    class NamespaceDoc
    {
    }
}
