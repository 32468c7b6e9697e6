namespace BriviNex.BaseLib.Collections.Generic.Implementation
{
#region Doc

    /// <summary>
    /// Contains implementation classes for generic collections, for example
    /// lists and dictionaries.
    /// </summary>
    internal class NamespaceDoc    {    }

#endregion
}
