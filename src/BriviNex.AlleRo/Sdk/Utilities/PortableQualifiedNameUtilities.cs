using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of various types, relating to <b>PortableQualifiedName</b>.
/// </summary>
internal static class PortableQualifiedNameUtilities
{
    [NotNull]
    public static PortableQualifiedName FromUAQualifiedName([NotNull] this UAQualifiedName uaQualifiedName)
    {
        // Only the name and the namespace URI string are carried over; no namespace index is
        // copied.
        var sdkPortableQualifiedName = new PortableQualifiedName();
        sdkPortableQualifiedName.Name = uaQualifiedName.Name;
        sdkPortableQualifiedName.NamespaceUri = uaQualifiedName.NamespaceUriString;
        return sdkPortableQualifiedName;
    }
}
