using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of <b>StatusCode</b>.
/// </summary>
internal static class StatusCodeUtilities
{
    public static StatusCode WorsePreferringFirst(StatusCode first, StatusCode second)
    {
        // Same ranking as ServiceResultUtilities.WorsePreferringFirst: Bad, then Uncertain, then
        // Good, with ties going to first.
        if (StatusCode.IsBad(first))
            return first;

        if (StatusCode.IsBad(second))
            return second;

        // At this point, first cannot be bad

        if (StatusCode.IsUncertain(first))
            return first;

        return second;
    }
}
