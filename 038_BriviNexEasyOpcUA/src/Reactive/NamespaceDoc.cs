namespace BriviNex.EasyOpc.UA.Reactive
{
    /// <summary>
    /// Provides classes that use the Reactive API to get OPC data.
    /// </summary>
    /// <remarks><para title="Naming convention">
    /// All classes related to the Reactive API are named starting with "UA" prefix.
    /// They should not be confused with the <see href="https://msdn.microsoft.com/en-us/library/hh242985(VS.103).aspx">Microsoft's Reactive Extensions for .NET</see>,
    /// which have types named starting with a "Rx" prefix. The set of Microsoft's Reactive Extensions is often referred to with the "Rx" abbreviation.
    /// </para></remarks>
    /// <seealso href="Overview_Reactive.html">OPC API – Reactive (.NET)</seealso>
    class NamespaceDoc
    {
    }
}
