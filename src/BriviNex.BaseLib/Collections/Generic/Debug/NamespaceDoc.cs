namespace BriviNex.BaseLib.Collections.Generic.Debug
{
#region Doc

    /// <summary>
    /// Contains proxy classes to assist debugging of generic collections, for example
    /// lists and dictionaries.
    /// </summary>
    internal class NamespaceDoc {    }

#endregion
}
