namespace BriviNex.BaseLib.Security.Subject.Extensions
{
    // This is a trivial class, but its purpose is to host a namespace-level documentation.
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc
    {
    }
}
