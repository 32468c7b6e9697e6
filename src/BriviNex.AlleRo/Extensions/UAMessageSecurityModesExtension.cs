using System.Runtime.InteropServices;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Extensions;

/// <summary>
/// Provides extension methods for <see cref="T:BriviNex.EasyOpc.UA.Engine.UAMessageSecurityModes"/>.
/// </summary>
[ComVisible(false)]
public static class UAMessageSecurityModesExtension
{
    /// <summary>
    /// Determines whether the specified <see cref="T:BriviNex.EasyOpc.UA.Engine.UAMessageSecurityModes"/> are precise.
    /// </summary>
    /// <param name="messageSecurityModes">The message security modes.</param>
    /// <returns>
    ///   <c>true</c> if the specified message security modes are precise; otherwise, <c>false</c>.
    /// </returns>
    public static bool ArePrecise(this UAMessageSecurityModes messageSecurityModes)
    {
        // True only for exactly one of the three modes; combinations and the zero value give
        // false.
        return messageSecurityModes is UAMessageSecurityModes.SecurityNone
        or UAMessageSecurityModes.SecuritySign or UAMessageSecurityModes.SecuritySignAndEncrypt;
    } // ArePrecise

    /// <summary>
    /// Formats the UA message security mode value to a display name.
    /// </summary>
    /// <param name="messageSecurityModes">The message security modes.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static string FormatPreciseDisplayName(this UAMessageSecurityModes messageSecurityModes)
    {
        // Only the single modes have names here; combinations and unknown values fall through to
        // the default case.
        switch (messageSecurityModes)
        {
            case UAMessageSecurityModes.SecurityNone:
                return "None";
            case UAMessageSecurityModes.SecuritySign:
                return "Sign";
            case UAMessageSecurityModes.SecuritySignAndEncrypt:
                return "SignAndEncrypt";
            default:
                // An empty string, not an exception, marks a value that is not a single mode, in
                // keeping with ThrowsNothing.
                return "";
        } // switch
    } // FormatPreciseDisplayName

    /// <summary>
    /// Returns the message security modes with just the lowest precise security level (None, Sign, SignAndEncrypt) set.
    /// </summary>
    /// <param name="messageSecurityModes">The message security modes.</param>
    /// <returns></returns>
    public static UAMessageSecurityModes LowestLevel(this UAMessageSecurityModes messageSecurityModes)
    {
        // The checks run from least to most secure, so a set holding both None and Sign gives
        // SecurityNone.
        if (messageSecurityModes.HasFlag(UAMessageSecurityModes.SecurityNone))
            return UAMessageSecurityModes.SecurityNone;
        if (messageSecurityModes.HasFlag(UAMessageSecurityModes.SecuritySign))
            return UAMessageSecurityModes.SecuritySign;
        if (messageSecurityModes.HasFlag(UAMessageSecurityModes.SecuritySignAndEncrypt))
            return UAMessageSecurityModes.SecuritySignAndEncrypt;
        // Returned when none of the three modes is set, including for the zero value.
        return UAMessageSecurityModes.None;
    } // LowestLevel

    /// <summary>
    /// Returns the message security modes with just the first precise flag set.
    /// </summary>
    /// <param name="messageSecurityModes">The message security modes.</param>
    /// <returns></returns>
    public static UAMessageSecurityModes ToPrecise(this UAMessageSecurityModes messageSecurityModes)
    {
        // Keeps only the bit at the index the helper returns, e.g. an index of 1 gives 1 << 1 = 2.
        // The shift is done as an int, so the index must be below 32 for the result to fit.
        return (UAMessageSecurityModes) (1 <<
                                         ((long) messageSecurityModes).GetFirstFlagsBitIndex());
    } // ToPrecise

    /// <summary>
    /// Determines whether a secure channel is required to implement the security aspect.
    /// </summary>
    /// <param name="messageSecurityModes">The message security mode.</param>
    /// <returns>
    ///   <c>true</c> if a secure channel is required to implement the specified message security mode; otherwise, <c>false</c>.
    /// </returns>
    public static bool UseSecurity(this UAMessageSecurityModes messageSecurityModes)
    {
        // True if any bit is shared with Secure, so a mixed set that also holds None still counts
        // as needing a secure channel.
        return (messageSecurityModes & UAMessageSecurityModes.Secure) != 0;
    } // UseSecurity
} // UAMessageSecurityModesExtension
