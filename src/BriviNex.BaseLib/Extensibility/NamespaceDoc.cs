namespace BriviNex.BaseLib.Extensibility
{
    /// <summary>
    /// Contains support for extensibility, real-time decision making, and other usage scenarios where there is a small part of
    /// the logic needed to be written by the end user.
    /// </summary>
    internal class
        NamespaceDoc
    {
    }
}
