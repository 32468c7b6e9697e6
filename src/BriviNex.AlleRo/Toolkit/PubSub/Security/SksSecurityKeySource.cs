using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
#region Type SksSecurityKeySource

/// <summary>
/// Represents a security key source based on the OPC UA PubSub SecurityKeys service.
/// </summary>
/// <seealso cref="T:BriviNex.BaseLib.Security.KeyManagement.Internal.ISecurityKeySource" />
internal class SksSecurityKeySource: IFormattable, ISecurityKeySource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SksSecurityKeySource"/> class.
    /// </summary>
    /// <param name="securityKeyService">The security key service.</param>
    /// <param name="securityGroupId">The security group identifier.</param>
    public SksSecurityKeySource(
        [NotNull] IUAReadOnlyPubSubSecurityKeyService securityKeyService, [NotNull] string securityGroupId)
    {
        // Neither argument is checked for null here.
        SecurityGroupId = securityGroupId;
        SecurityKeyService = securityKeyService;
    }

    /// <summary>
    /// Gets the security group identifier.
    /// </summary>
    [NotNull]
    public string SecurityGroupId { get; }

    /// <summary>
    /// Gets the security key service.
    /// </summary>
    [NotNull]
    public IUAReadOnlyPubSubSecurityKeyService SecurityKeyService { get; }

    [MustUseReturnValue]
    public override string ToString()
    {
        // Both values are quoted, so an empty group id shows as "".
        return $"{GetType().Name}(\"{SecurityKeyService}\", \"{SecurityGroupId}\")";
    }

    [NotNull]
    public string ToString([CanBeNull] string format)
    {
        return ToString(format, null);
    }

    public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
    {
        // Only the "S" format gives the short form, for example SKS 'g1' on the service's own "S"
        // text; any other format, including null, falls back to ToString, and the format provider
        // is ignored.
        return format == "S" ? $"SKS '{SecurityGroupId}' on {SecurityKeyService.FormatToString(format, null)}" : ToString() ?? "";
    }

    /// <summary>
    /// Obtains security keys from the security keys source.
    /// </summary>
    /// <param name="startingTokenId">The id of the first cryptographic token.
    /// The cryptographic tokens are organized into a ring,
    /// with the first token following the last one.
    /// The id increases by one for each next token.</param>
    /// <param name="requestedKeyCount">The number of cryptographic tokens requested.</param>
    /// <returns>Security keys obtained.</returns>
    /// <remarks>
    /// The security keys obtained may not contain all the requested keys.
    /// In such a case, more requests may be needed.
    /// </remarks>
    public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId, long requestedKeyCount)
    {
        // Service exceptions are captured in the result, not thrown. A reply may hold fewer keys
        // than requested, so the caller requests again from the next token id.
        return ValueResult.PerformOperation(() =>
            SecurityKeyService.GetSecurityKeys(SecurityGroupId, startingTokenId, requestedKeyCount));
    }
}
#endregion
}
