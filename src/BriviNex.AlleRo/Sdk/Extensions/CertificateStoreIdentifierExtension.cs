using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// Extension methods for <see cref="CertificateStoreIdentifier"/>.
/// </summary>
static class CertificateStoreIdentifierExtension
{
    /// <summary>
    /// Updates the store-related property values of the current instance from values given by the arguments.
    /// </summary>
    /// <param name="identifier">Certificate store identifier.</param>
    /// <param name="store">Store.</param>
    /// <param name="validationOptions">Validation options.</param>
    [NotNull]
    public static TIdentifier UpdateFrom<TIdentifier>([NotNull] this TIdentifier identifier, [NotNull] string store, CertificateValidationOptions validationOptions)
        where TIdentifier : CertificateStoreIdentifier
    {
        // StoreType is cleared, not set, so it has to be determined again from the new StorePath.
        identifier.StoreType = null;
        identifier.StorePath = store;
        identifier.ValidationOptions = validationOptions;
        return identifier;
    }
}
