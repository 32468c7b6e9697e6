namespace BriviNex.BaseLib.Navigation.Internal
{
/// <summary>
/// Internal definitions and utilities (NOT SUPPORTED).
/// </summary>
/// <remarks>
/// This namespace (and all subnamespaces)
/// contains internal definitions and utilities and should not be used by the client applications.
/// A client application should make no direct use of the items in this namespace or any subnamespace.
/// At any time, the production shipment of this product may be different just in this namespace.
/// </remarks>
internal class NamespaceDoc
{
}

}
