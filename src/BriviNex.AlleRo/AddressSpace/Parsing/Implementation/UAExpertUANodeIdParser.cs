using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.Implementation
{
    /// <summary>
    /// Parses node Ids in the format that UaExpert uses when it copies a node Id, such as "NS2|String|Demo.Static.Scalar.Int32",
    /// "NS0|Numeric|2258", "NS3|Guid|5ce9dbce-5d79-434c-9ac3-1cfba9a6e92c" or "NS1|ByteString|0x0a0b".
    /// </summary>
    /// <remarks>
    /// The parts are separated by '|': the namespace index after the "NS" prefix, the identifier type, and the identifier.
    /// When the namespace is not required, the namespace part can be left out ("Numeric|2258"), and namespace index 0 is used.
    /// </remarks>
    internal sealed class UAExpertUANodeIdParser
    {
        /// <summary>
        /// Attempts to convert the UaExpert string representation of a node Id to an OPC-UA node Id.
        /// </summary>
        /// <param name="s">The string to parse.</param>
        /// <param name="requireNamespace">Determines whether the namespace part must be present.</param>
        /// <param name="nodeId">The resulting node Id, or <c>null</c> if the conversion failed.</param>
        /// <returns>The parsing error, or <c>null</c> if there was no error.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public IStringParsingError TryParse([NotNull] string s, bool requireNamespace, [CanBeNull] out UANodeId nodeId)
        {
            Always.RequiresNotNull(s, nameof(s));

            nodeId = null;
            string[] parts = s.Split(new[] { '|' }, 3);
            if (parts.Length < (requireNamespace ? 3 : 2))
                return Error(UAExpertUANodeIdFormatErrorCode.NotEnoughParts, "The UaExpert node Id does not have enough parts.");

            int namespaceIndex = 0;
            int typeIndex = 0;
            if (parts.Length == 3)
            {
                string namespacePart = parts[0];
                if (!namespacePart.StartsWith("NS", StringComparison.Ordinal))
                    return Error(UAExpertUANodeIdFormatErrorCode.NamespacePrefixMissing, "The namespace part of the UaExpert node Id does not start with \"NS\".");
                if (!int.TryParse(namespacePart.Substring(2), NumberStyles.None, CultureInfo.InvariantCulture, out namespaceIndex) ||
                    !UAUtilities.IsValidNamespaceIndex(namespaceIndex))
                    return Error(UAExpertUANodeIdFormatErrorCode.InvalidNamespaceIndex, "The namespace index of the UaExpert node Id is invalid.");
                typeIndex = 1;
            }

            string identifierText = parts[typeIndex + 1];
            object identifier;
            switch (parts[typeIndex])
            {
                case "Numeric":
                    if (!uint.TryParse(identifierText, NumberStyles.None, CultureInfo.InvariantCulture, out uint numericIdentifier))
                        return Error(UAExpertUANodeIdFormatErrorCode.InvalidNumericIdentifier, "The numeric identifier of the UaExpert node Id is invalid.");
                    identifier = (long)numericIdentifier;
                    break;
                case "String":
                    identifier = identifierText;
                    break;
                case "Guid":
                    if (!Guid.TryParse(identifierText, out Guid guidIdentifier))
                        return Error(UAExpertUANodeIdFormatErrorCode.InvalidGuidIdentifier, "The GUID identifier of the UaExpert node Id is invalid.");
                    identifier = guidIdentifier;
                    break;
                case "ByteString":
                    if (!identifierText.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                        return Error(UAExpertUANodeIdFormatErrorCode.HexStringPrefixMissing, "The byte string identifier of the UaExpert node Id does not start with \"0x\".");
                    byte[] bytes = ParseHex(identifierText.Substring(2));
                    if (bytes == null)
                        return Error(UAExpertUANodeIdFormatErrorCode.InvalidHexString, "The byte string identifier of the UaExpert node Id is not a valid hexadecimal string.");
                    identifier = bytes;
                    break;
                default:
                    return Error(UAExpertUANodeIdFormatErrorCode.InvalidType, "The identifier type of the UaExpert node Id is invalid.");
            }

            nodeId = new UANodeId(namespaceIndex, identifier);
            return null;
        }

        [NotNull]
        private static IStringParsingError Error(UAExpertUANodeIdFormatErrorCode code, [NotNull] string message) =>
            new StringParsingError(code, message);

        [CanBeNull]
        private static byte[] ParseHex([NotNull] string hexText)
        {
            if (hexText.Length % 2 != 0)
                return null;
            var bytes = new byte[hexText.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                if (!byte.TryParse(hexText.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
            return bytes;
        }
    }
}
