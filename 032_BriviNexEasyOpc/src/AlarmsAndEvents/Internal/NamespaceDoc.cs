namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// The namespace contains internal types used to support
    /// <see cref="N:BriviNex.EasyOpc.AlarmsAndEvents" /> namespace.
    /// Unless you are developing custom class extensions to <b>EasyOPC</b>, you are not
    /// expected to need to reference types in this namespace in your code.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
