/*
 * Wraps a body into a `UAExtensionObject`, adapting SDK encodable bodies first.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of UA's ExtensionObject type.
/// </summary>
internal static class UAExtensionObjectUtilities
{
    [NotNull]
    public static UAExtensionObject CreateFrom([NotNull] UANodeId dataTypeEncodingId, [CanBeNull] object body)
    {
        // Only `IEncodeable` bodies are wrapped in `UASdkEncodable`; other objects, including
        // null, pass through unchanged.
        var encodableBody = body as IEncodeable;
        object customizedBody = encodableBody != null
            ? new UASdkEncodable(encodableBody)
            : body;

        return new UAExtensionObject(dataTypeEncodingId, customizedBody);
    }
}
