/*
 * Turns the `UAMessageSecurityModes` flag combination into a set of SDK `MessageSecurityMode`
 * values, one per set flag. The strict variant requires exactly one flag to be set.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of <b>MessageSecurityMode</b>.
/// </summary>
internal static class MessageSecurityModeUtilities
{
    [NotNull, ItemNotNull]
    public static HashSet<MessageSecurityMode> FromUAMessageSecurityModes(UAMessageSecurityModes messageSecurityModes)
    {
        /*
         Matching descriptors:
         Opc.Ua.MessageSecurityMode:
         1 - None
         2 - Sign
         3 - SignAndEncrypt
         */

        var result = new HashSet<MessageSecurityMode>();
        // Each flag is tested on its own, so `SecurityNone | SecuritySign` yields a set of two
        // modes; an input of 0 yields an empty set.
        if ((messageSecurityModes & UAMessageSecurityModes.SecurityNone) != 0)
            result.AddNew(MessageSecurityMode.None);
        if ((messageSecurityModes & UAMessageSecurityModes.SecuritySign) != 0)
            result.AddNew(MessageSecurityMode.Sign);
        if ((messageSecurityModes & UAMessageSecurityModes.SecuritySignAndEncrypt) != 0)
            result.AddNew(MessageSecurityMode.SignAndEncrypt);

        return result;
    }

    public static MessageSecurityMode FromPreciseUAMessageSecurityModes(UAMessageSecurityModes messageSecurityModes)
    {
        // `Single` throws unless exactly one mode results; for example, `SecuritySign |
        // SecuritySignAndEncrypt` gives two modes and throws `InvalidOperationException`.
        return FromUAMessageSecurityModes(messageSecurityModes).Single();
    }
}
