namespace BriviNex.BaseLib.ComInterop.ComTypes
{
    /// <summary>
    /// <p>
    /// The <b>BriviNex.BaseLib.ComInterop.ComTypes</b> namespace contains definitions of almost all
    /// data types used in COM (Component Object Model).
    /// </p>
    /// <p>
    /// Some data types, for example VARIANT, are also implemented in Non-COM variant, under
    /// BriviNex.BaseLib.ComInterop namespace.
    /// </p>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
